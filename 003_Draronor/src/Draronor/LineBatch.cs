/*
 * Draws Lines as thick segments: a 1x1 white texture stretched to the segment's length and width
 * and turned to its angle, tinted with the line's colour. It has its own SpriteBatch, begun with
 * the draw mode's transform that OnResize hands over, so lines are given in draw-mode coordinates
 * whatever context the game's batch is in.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public class LineBatch
    {
        private readonly JalviNo _game;
        private SpriteBatch _spriteBatch;
        private Texture2D _pixel;
        private Matrix _transform = Matrix.Identity;

        public LineBatch(JalviNo game)
        {
            _game = game;
        }

        public void Initialize()
        {
            _spriteBatch = new SpriteBatch(_game.GraphicsDevice);
            _pixel = new Texture2D(_game.GraphicsDevice, 1, 1);
            _pixel.SetData(new[] { Color.White });
        }

        /// <summary>
        /// The draw mode's transform, followed by a further one (Identity when there is none).
        /// </summary>
        public void OnResize(Matrix transform, Matrix other)
        {
            _transform = transform * other;
        }

        public void Begin()
        {
            _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, _transform);
        }

        public void Draw(List<Line> lines)
        {
            foreach (Line line in lines)
            {
                if (line != null)
                    DrawLine(line);
            }
        }

        public void End()
        {
            _spriteBatch.End();
        }

        /// <summary>
        /// Draws one line in a batch of its own.
        /// </summary>
        public void DrawSingleLine(Line line)
        {
            Begin();
            DrawLine(line);
            End();
        }

        /// <summary>
        /// The texture's left-middle sits on Start and is stretched to the segment's length and the
        /// line's Width, so the bar is centred on the segment across its width.
        /// </summary>
        private void DrawLine(Line line)
        {
            Vector2 delta = line.End - line.Start;
            float angle = (float)Math.Atan2(delta.Y, delta.X);

            _spriteBatch.Draw(_pixel, line.Start, null, line.Color, angle, new Vector2(0f, 0.5f),
                              new Vector2(delta.Length(), line.Width), SpriteEffects.None, 0f);
        }
    }
}
