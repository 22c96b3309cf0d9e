/*
 * One slot of the Tweener pool: the node it animates, the action and easing, the timing
 * (Time, Passed, Delay, Direction), looping and the values it moves between. Tweener fills it
 * through the factory methods and advances it in Update; the Set* methods return the tween so a
 * caller can chain them, e.g. Tweener.Scale(node, to, 1f).SetDelay(1f).SetLoopPingPong().
 */
using System;
using Microsoft.Xna.Framework;
using MonoStrap.UI.View;

namespace MonoStrap.UI
{
	public class Tween
	{
		/// <summary>
		/// Index of the slot in the pool, for RemoveTween.
		/// </summary>
		public int ID;

		public bool IsUsing;
		public bool Initialized;
		public bool Paused;

		public SceneNode Parent;

		public TweenAction TweenAction;

		/// <summary>
		/// Easing curve: Linear, EaseInQuad or EaseOutQuad.
		/// </summary>
		public TweenType TweenType;

		/// <summary>
		/// Once, PinPong or another repeating type; Update treats anything but Once as a loop.
		/// </summary>
		public TweenType LoopType;

		/// <summary>
		/// Runs left, counted down by Update at each end; 1 means the next end completes the tween.
		/// </summary>
		public int LoopCount;

		/// <summary>
		/// Duration of one run, in seconds.
		/// </summary>
		public float Time;

		/// <summary>
		/// Seconds run so far; goes back down while a ping-pong tween runs backwards.
		/// </summary>
		public float Passed;

		/// <summary>
		/// Seconds still to wait before the tween starts.
		/// </summary>
		public float Delay;

		/// <summary>
		/// 1 forwards, -1 backwards (ping-pong).
		/// </summary>
		public int Direction;

		/// <summary>
		/// Single-value actions keep their value in X: Alpha, Rotate (degrees), MoveX, MoveY,
		/// ScaleX, ScaleY and the path actions (0 to 1).
		/// </summary>
		public Vector2 From;
		public Vector2 To;
		public Vector2 Delta;

		public Rectangle[] AnimationFrames;

		public SplineLine SplineLine;
		public BezierPath BezierPath;
		public CirclePath CirclePath;

		/// <summary>
		/// A field, not an event, because Tweener invokes it when the tween ends.
		/// </summary>
		public Action OnComplete;

		public Tween()
		{
		}

		/// <summary>
		/// Takes the start value from the node, so a tween that waited for its delay starts from
		/// where the node is by then. A sprite animation keeps the From its factory set.
		/// </summary>
		public void Init()
		{
			switch (TweenAction)
			{
				case TweenAction.Move:
					From = Parent.Position;
					break;

				case TweenAction.MoveX:
					From = new Vector2(Parent.Position.X, 0);
					break;

				case TweenAction.MoveY:
					From = new Vector2(Parent.Position.Y, 0);
					break;

				case TweenAction.Scale:
					From = Parent.Scale;
					break;

				case TweenAction.ScaleX:
					From = new Vector2(Parent.Scale.X, 0);
					break;

				case TweenAction.ScaleY:
					From = new Vector2(Parent.Scale.Y, 0);
					break;

				case TweenAction.Rotate:
					From = new Vector2(MathHelper.ToDegrees(Parent.Rotation), 0);
					break;

				case TweenAction.Alpha:
					From = new Vector2(Parent.Opacity, 0);
					break;

				case TweenAction.MoveSpline:
				case TweenAction.MoveBezier:
				case TweenAction.MoveCircle:
				case TweenAction.Callback:
					From = Vector2.Zero;
					break;
			}

			if (TweenAction != TweenAction.SpriteAnimation)
			{
				Delta = To - From;
			}

			Initialized = true;
		}

		/// <summary>
		/// Readies a pooled slot for a new use: in use, not started, forwards, one run, linear,
		/// with no delay, callback, path or frames left from the previous use.
		/// </summary>
		public void Reset()
		{
			IsUsing = true;
			Initialized = false;
			Paused = false;

			Parent = null;
			TweenType = TweenType.Linear;
			LoopType = TweenType.Once;
			LoopCount = 1;

			Time = 0;
			Passed = 0;
			Delay = 0;
			Direction = 1;

			From = Vector2.Zero;
			To = Vector2.Zero;
			Delta = Vector2.Zero;

			AnimationFrames = null;
			SplineLine = null;
			BezierPath = null;
			CirclePath = null;

			OnComplete = null;
		}

		public void Pause()
		{
			Paused = true;
		}

		public void Resume()
		{
			Paused = false;
		}

		public Tween SetOnComplete(Action onComplete)
		{
			OnComplete = onComplete;
			return this;
		}

		public Tween SetDelay(float delay)
		{
			Delay = delay;
			return this;
		}

		public Tween SetTweenType(TweenType tweenType)
		{
			TweenType = tweenType;
			return this;
		}

		/// <summary>
		/// Runs forwards, then backwards; with LoopCount 2 the tween goes out, comes back and stops.
		/// </summary>
		public Tween SetLoopPingPong()
		{
			LoopType = TweenType.PinPong;
			return this;
		}
	}
}
