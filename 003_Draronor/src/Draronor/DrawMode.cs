using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Draronor
{
    /// <summary>
    /// A DrawMode describes a downsampling used to preserve some amount of aspect ratio and keep a certain
    /// base resolution for drawing during the game.
    /// </summary>
    public class DrawMode
    {
        /// <summary>
        /// The widht the game thinks it's working with
        /// </summary>
        public int BaseWidth;
        /// <summary>
        /// The height the game thinks it's working with
        /// </summary>
        public int BaseHeight;
        /// <summary>
        /// The translation (in screen space) the game has to do before rendering in game space
        /// </summary>
        public Vector2 Translate = new Vector2(0, 0);
        /// <summary>
        /// The scaling the game has to do before rendering in game space
        /// </summary>
        public Vector2 Scale;
        /// <summary>
        /// A list of buttons attached to this draw mode
        /// </summary>
        public GameButton[] Buttons;
        /// <summary>
        /// Used internally to map buttons against button groups
        /// </summary>
        public Dictionary<int, List<GameButton>> ButtonGroupMapping;
        /// <summary>
        /// Get the top left of the screen in game space
        /// </summary>
        public Vector2 ScreenTopLeft
        {
            get
            {
                // The screen origin lies at minus the padding in game space, because content is
                // drawn offset by Translate.
                return -this.Translate / this.Scale;
            }
        }
        /// <summary>
        /// Get the (approximate) bottom right of the screen in game space
        /// </summary>
        public Vector2 ScreenBottomRight
        {
            get
            {
                // Adds the game-space padding to the base size. Example: base 800x480 on a
                // 1000x480 window gives scale 1 and Translate.X 100, so the right edge is 800 +
                // 100 = 900, matching the screen span of -100 to 900.
                return new Vector2(BaseWidth, BaseHeight) + this.Translate / this.Scale;
            }
        }
        /// <summary>
        /// Get the width of the padding in game space
        /// </summary>
        public float PaddingWidth
        {
            get
            {
                // Padding on one side only, since the SetupDrawMode code centres content by
                // splitting the spare space in half.
                return Translate.X / Scale.X;
            }
        }
        /// <summary>
        /// Get the height of the padding in game space
        /// </summary>
        public float PaddingHeight
        {
            get
            {
                return Translate.Y / Scale.Y;
            }
        }
        /// <summary>
        /// Build a new draw mode
        /// </summary>
        /// <param name="baseWidth">The base width the game will use to draw in</param>
        /// <param name="baseHeight">The base height the game will use to draw in</param>
        public DrawMode(int baseWidth, int baseHeight)
        {
            BaseWidth = baseWidth;
            BaseHeight = baseHeight;
        }
        /// <summary>
        /// Get the transformation matrix that transfers from game space to screen space
        /// </summary>
        public Matrix Transform
        {
            get
            {
                // Scale is applied before the translation, so the translation stays in screen
                // pixels and is not multiplied by Scale.
                return Matrix.CreateScale(Scale.X, Scale.Y, 1f) * Matrix.CreateTranslation(Translate.X, Translate.Y, 0);
            }
        }

        /// <summary>
        /// Set by JalviNo.Draw each frame: identity when no transition is running, otherwise the
        /// horizontal slide matrix, so components can undo or match the slide.
        /// </summary>
        public Matrix TransitionTransform { get; internal set; }
    }
}
