/*
 * Animates scene nodes through a fixed pool of reusable Tween objects that Init allocates once and
 * the factory methods hand out through GetPooledTween. Each factory fills a pooled tween with its
 * node, end value, duration and action, and the game calls Update every frame to advance all
 * active tweens and write position, scale, rotation, opacity, path placement or sprite frame into
 * their nodes. Update also handles delays, looping, ping-pong and completion callbacks. All state
 * is static, so Init must run before Update or any factory.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Draronor;
using MonoStrap.UI;
using MonoStrap.UI.View;

namespace MonoStrap.UI
{
	public class Tweener
	{
		private const int MAX_TWEENS = 200;
		/// <summary>
		/// Slots are never taken out of the list; IsUsing marks the active ones, and Update,
		/// PauseAll, ResumeAll and RemoveAll walk only the first MAX_TWEENS entries.
		/// </summary>
		private static List<Tween> Tweens;

		#region Update data
		/// <summary>
		/// Target for DelayCall, because AddNewTween rejects a null node; the Callback action never
		/// writes to it.
		/// </summary>
		private static SceneNode empty;
		/// <summary>
		/// Scratch values overwritten for each tween in Update; i and j serve GetPooledTween, since
		/// Update's loop declares its own i.
		/// </summary>
		private static float timeTotal;
		private static float dt;
		private static float dtActual;

		private static float ratioPassed;


		private static float from;
		private static float to;
		private static float val;

		private static bool isTweenFinished;
		private static int i;
		private static int j;
		#endregion

		#region AddTween
		public static void Init()
		{
			Tweens = new List<Tween>(MAX_TWEENS);

			for (int i = 0; i < MAX_TWEENS; i++)
			{	
				Tweens.Add(new Tween());
			}

			empty = new SceneNode();
		}

		/// <summary>
		/// Per tween, the order is: initialize after any delay, detect and clamp the finish,
		/// compute ratioPassed, write the node, then loop, complete, or advance Passed or Delay.
		/// </summary>
		public static void Update(GameTime gameTime)
		{
			dtActual = (float) gameTime.ElapsedGameTime.TotalSeconds;

			for (int i = 0; i < MAX_TWEENS; i++) {

				Tween tween = Tweens[i];

				if (tween.Paused)
					continue;

				if (!tween.IsUsing)
					continue;
				
				SceneNode gameNode = tween.Parent;

				TweenAction type = tween.TweenAction;
				TweenType tweenType = tween.TweenType;

				timeTotal = tween.Time;
				dt = dtActual;

				if (!tween.Initialized) {

					// Init runs once per use: at once for an undelayed tween, or on the frame
					// after the delay countdown zeroes Passed and Delay.
					if ((tween.Passed == 0 && tween.Delay == 0) || (tween.Passed > 0)) {

						tween.Init();

					}
				}


				isTweenFinished = false;

				if (tween.Delay <= 0) {
					// Finish is detected before the node is written, and Passed is clamped, so the
					// last frame writes the exact end value: Time 1, Passed 0.95 and dt 0.1 give
					// Passed 1 and ratio 1. A ping-pong tween running backwards finishes when it
					// would cross 0.
					if (tween.Passed + dt > tween.Time && tween.Direction > 0) {

						isTweenFinished = true;

						tween.Passed = tween.Time;

					} else if (tween.Direction < 0 && tween.Passed - dt < 0) {

						isTweenFinished = true;

						tween.Passed = 0;
					}
				}

				if (!tween.Initialized)
				{

					if ((tween.Passed == 0 && tween.Delay == 0) || (tween.Passed > 0))
					{

						tween.Init();

					}
				}




				if (tween.Delay <= 0)
				{
					// A zero or negative Time gives ratio 0 instead of a division by zero.
					if (timeTotal <= 0)
						ratioPassed = 0;
					else
						ratioPassed = tween.Passed / timeTotal;

					if (ratioPassed > 1)
						ratioPassed = 1;
					else if (ratioPassed < 0)
						ratioPassed = 0;

					// val carries the X channel for the single-value actions; Move and Scale
					// compute both axes themselves.
					switch (tweenType) {
					case TweenType.Linear:


						val = tween.From.X + tween.Delta.X * ratioPassed;

						break;

					case TweenType.EaseInQuad:

						val = EaseInQuadOpt(tween.From.X, tween.Delta.X, ratioPassed);

						break;

					case TweenType.EaseOutQuad:

						val = EaseOutQuadOpt(tween.From.X, tween.Delta.X, ratioPassed);

						break;
					}


					if (type == TweenAction.Move)
					{

						switch (tweenType)
						{
							case TweenType.Linear:
								gameNode.Position = new Vector2(tween.From.X + tween.Delta.X * ratioPassed, tween.From.Y + tween.Delta.Y * ratioPassed);
								break;

							case TweenType.EaseInQuad:
								gameNode.Position = new Vector2(EaseInQuadOpt(tween.From.X, tween.Delta.X, ratioPassed), EaseInQuadOpt(tween.From.Y, tween.Delta.Y, ratioPassed));
								break;

							case TweenType.EaseOutQuad:
								gameNode.Position = new Vector2(EaseOutQuadOpt(tween.From.X, tween.Delta.X, ratioPassed), EaseOutQuadOpt(tween.From.Y, tween.Delta.Y, ratioPassed));
								break;
						}

					}
					else if (type == TweenAction.MoveX)
					{


						gameNode.Position = new Vector2(val, gameNode.Position.Y);


					}
					else if (type == TweenAction.MoveY)
					{


						gameNode.Position = new Vector2(gameNode.Position.X, val);


					}
					else if (type == TweenAction.MoveSpline)
					{


						tween.SplineLine.Place(tween.Parent, val);


					}
					else if (type == TweenAction.MoveBezier)
					{
						tween.BezierPath.Place(tween.Parent, val);

					}
					else if (type == TweenAction.Scale)
					{


						gameNode.Scale = new Vector2(tween.From.X + tween.Delta.X * ratioPassed, tween.From.Y + tween.Delta.Y * ratioPassed);


					}
					else if (type == TweenAction.ScaleX)
					{


						gameNode.Scale = new Vector2(val, gameNode.Scale.Y);


					}
					else if (type == TweenAction.ScaleY)
					{


						gameNode.Scale = new Vector2(gameNode.Scale.X, val);


					}
					else if (type == TweenAction.Rotate)
					{


						// Rotate tweens run in degrees and are converted because Rotation is
						// stored in radians.
						gameNode.Rotation = MathHelper.ToRadians(val);


					}
					else if (type == TweenAction.Alpha)
					{


						gameNode.Opacity = val;


					}
					else if (type == TweenAction.MoveCircle)
					{


						tween.CirclePath.Place(gameNode, ratioPassed);


					}
					else if (type == TweenAction.Callback)
					{	

						//Do nothing


					}
					else if (type == TweenAction.SpriteAnimation)
					{
						// With 4 frames, ratio 0.6 gives frame 2; ratio 1 gives 4, which the clamp
						// turns into the last frame, 3.
						int frame = (int)(ratioPassed * tween.AnimationFrames.Length);

						if (frame >= tween.AnimationFrames.Length)
						{
							frame = tween.AnimationFrames.Length - 1;
						}
							

						tween.Parent.SourceRectangle = tween.AnimationFrames[frame];

					}
				}

				if (isTweenFinished) {
					// The slot is freed before OnComplete runs, so a tween started from the
					// callback may take that same slot.
					if (tween.LoopType == TweenType.Once || tween.LoopCount == 1) {
						RemoveTween(i);

						if (tween.OnComplete != null) {
							tween.OnComplete();
						}
					} else {
						// LoopCount holds the remaining runs; below 1 it is never decremented, so
						// the tween repeats until removed. Ping-pong keeps Passed at the clamped
						// end and reverses; other loops restart at 0.
						if (tween.LoopCount >= 1) {
							tween.LoopCount--;
						}

						if (tween.LoopType == TweenType.PinPong) {
							tween.Direction = -tween.Direction;
						} else {
							tween.Passed = 0;
						}
					}
				} else {
					if (tween.Delay <= 0) {		
						tween.Passed += dt * tween.Direction;	

					} else {
						// While delayed, time feeds the countdown instead of Passed; any overshoot
						// below zero is dropped.
						tween.Delay -= dt;

						if (tween.Delay < 0) {
							tween.Passed = 0;
							tween.Delay = 0;
						}
					}
				}
			}
		}

		public static void RemoveTween(int i)
		{
			// Clearing Initialized makes the slot run Init again when it is reused.
			if (Tweens[i].IsUsing)
			{
				Tweens[i].IsUsing = false;
				Tweens[i].Initialized = false;
			}
		}

		#endregion
	
		#region Easy Methods
		/// <summary>
		/// Scans from index 0 for a slot whose IsUsing is false, counting attempts in j; the index
		/// is stored as ID, so it can be passed to RemoveTween.
		/// </summary>
		public static Tween GetPooledTween()
		{

			j = 0;
			i = 0;

			for (; j < MAX_TWEENS; i++)
			{
				if (i >= MAX_TWEENS)
					i = 0;
					
				if (!Tweens[i].IsUsing)
				{
					break;
				}
				j ++;

				if (j >= MAX_TWEENS)
				{
					Tweens.Add(new Tween());
				}
			}



			Tween tween = Tweens[i];
			tween.ID = i;
			tween.Reset();

			return tween;

		}

		public static Tween Move(SceneNode parent, Vector2 to, float time)
		{
			return AddNewTween(parent, to, time, TweenAction.Move, GetPooledTween());
		}

		public static Tween Scale(SceneNode parent, Vector2 to, float time)
		{
			return AddNewTween(parent, to, time, TweenAction.Scale, GetPooledTween());
		}

		public static Tween Rotate(SceneNode parent, float to, float time)
		{
			return AddNewTween(parent, new Vector2(to, 0), time, TweenAction.Rotate, GetPooledTween());
		}

		public static Tween Alpha(SceneNode parent, float to, float time)
		{
			return AddNewTween(parent, new Vector2(to, 0), time, TweenAction.Alpha, GetPooledTween());
		}

		/// <summary>
		/// Path tweens target 1 in To.X, and Update hands the interpolated value to the path's
		/// Place method.
		/// </summary>
		public static Tween MoveSpline (SceneNode gameObject, Vector2[] to, float time)
		{
			Tween tween = GetPooledTween();
			tween.SplineLine = new SplineLine(to );

			return AddNewTween(gameObject, new Vector2(1, 0), time, TweenAction.MoveSpline, tween);  
		}

		public static Tween MoveBezier (SceneNode gameObject, Vector2[] to , float time)
		{
			Tween tween = GetPooledTween();
			tween.BezierPath = new BezierPath(to );

			return AddNewTween(gameObject, new Vector2(1, 0), time, TweenAction.MoveBezier, tween);  
		}

		public static Tween MoveCircle (SceneNode gameObject, float startAngle, float stopAngle, Vector2 center, float radius, bool stratfromRight, float time)
		{
			Tween tween = GetPooledTween();

			tween.CirclePath = new CirclePath();
			tween.CirclePath.StartAngle = startAngle;
			tween.CirclePath.StopAngle = stopAngle;
			tween.CirclePath.Center = center;
			tween.CirclePath.StartFromRight = stratfromRight;
			tween.CirclePath.Radius = radius;

			return AddNewTween(gameObject, new Vector2(1, 0), time, TweenAction.MoveCircle, tween);  
		}

		public static Tween MoveOnCricle(SceneNode gameObject, Vector2 to, float time )
		{
			Tween tween = GetPooledTween();

			return AddNewTween(gameObject, to, time, TweenAction.MoveCircle, tween);
		}

		/// <summary>
		/// Fires callback after delayTime seconds through a Callback tween that only runs
		/// OnComplete.
		/// </summary>
		public static Tween DelayCall (float delayTime, Action callback) 
		{
			return AddNewTween(empty , Vector2.Zero, delayTime, TweenAction.Callback, GetPooledTween().SetOnComplete(callback));
		}

		private static Tween AddNewTween(SceneNode gameNode, Vector2 to, float time , TweenAction tweenAction, Tween tween) {

			if (gameNode == null){
				return null;
			}

			tween.Parent = gameNode;
			tween.To = to;
			tween.Time = time;
			tween.TweenAction = tweenAction;

			return tween;
		}

		private static Tween AddNewTween(SceneNode gameNode, float time , TweenAction tweenAction, Tween tween, Rectangle[] frames)
		{

			if (gameNode == null) {
				return null;
			}

			tween.Parent = gameNode;
			tween.Time = time;
			tween.TweenAction = tweenAction;
			tween.AnimationFrames = frames;
			// From.X stores seconds per frame, e.g. 1 s over 4 frames gives 0.25.
			tween.From = new Vector2(time / frames.Length, 0);

			return tween;
		}
		#endregion

		/// <summary>
		/// Offset from the circle's center: angle 0 gives (radius, 0), and 90 gives about (0,
		/// radius).
		/// </summary>
		public static Vector2 GetPositionAtCircle(float angleDegrees, float radius)
		{

			float x ;
			float y = 0;
			float angle = 0;

			angle = (float)(angleDegrees * Math.PI / 180f);

			x = (float)(radius * Math.Cos(angle));
			y = (float)(radius * Math.Sin(angle));

			return new Vector2(x, y);
		}


		public static Tween SpriteAnimation(SceneNode parent, float time, Rectangle[] frames) {
			return AddNewTween(parent, time, TweenAction.SpriteAnimation, GetPooledTween(), frames);
		}

		#region Helpers

		/// <summary>
		/// Update skips tweens whose Paused flag is set, so their Passed and Delay stay frozen.
		/// </summary>
		public static void PauseAll()
		{
			for (int i = 0; i < MAX_TWEENS; i++)
			{
				if (Tweens != null)
				{
					Tweens[i].Pause();
				}
			}
		}

		public static void ResumeAll()
		{
			for (int i = 0; i < MAX_TWEENS; i++)
			{
				if (Tweens != null)
				{
					Tweens[i].Resume();
				}
			}
		}

		/// <summary>
		/// Frees every slot without calling OnComplete.
		/// </summary>
		public static void RemoveAll()
		{
			for (int i = 0; i < MAX_TWEENS; i++)
			{
				if (Tweens[i] != null)
				{
					RemoveTween(i);
				}
			}
		}
		#endregion
		#region Update methods
		/// <summary>
		/// At ratio 0.5 the value has covered a quarter of diff: start 0 and diff 100 give 25.
		/// </summary>
		static float EaseInQuadOpt (float start, float diff, float ratioPassed)
		{			
			return (diff) * ratioPassed * ratioPassed + start;
		}

		/// <summary>
		/// Mirror of ease-in: at ratio 0.5, start 0 and diff 100 give 75; both curves end at start
		/// + diff.
		/// </summary>
		static float EaseOutQuadOpt (float start, float diff, float ratioPassed)
		{
			return -(diff) * ratioPassed * (ratioPassed - 2) + start;
		}

		#endregion
	}
}
