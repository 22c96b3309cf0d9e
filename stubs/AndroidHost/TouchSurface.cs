/*
 * Stands in for the touch screen under Android's GL surface, for gestures: on a phone MonoGame's
 * view hands every touch to TouchPanel, which makes gestures (a swipe's flick) of them; the
 * desktop build hands it nothing. So while the left mouse button is held, its press, moves and
 * release go to TouchPanel as mouse events, which MonoGame turns into gestures only while the
 * game has TouchPanel.EnableMouseGestures set, and keeps out of TouchPanel.GetState (the game
 * reads taps from the mouse itself).
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace AndroidHost
{
    class TouchSurface : GameComponent
    {
        // TouchPanel.AddEvent(id, state, position, isMouse) is internal to MonoGame; its platform
        // views call it with each touch.
        static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        bool wasDown;

        public TouchSurface(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Must run ahead of the game's screens (first in Game.Components), so that the flick of a
        /// swipe is there in the frame whose release would otherwise count as a tap.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down || wasDown)
            {
                TouchLocationState state = !wasDown ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released;
                AddEvent.Invoke(null, new object[] { 0, state, new Vector2(mouse.X, mouse.Y), true });
            }
            wasDown = down;
        }
    }
}
