/*
 * Shows an instructions screen with one close button, while the instructions content itself is
 * shown and hidden by the platform helper. On resize it shows the platform instructions, scaled to
 * the current draw mode, only when the main layout is active, and hides them otherwise. The close
 * button and the back button both hide them and pop the screen out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draronor;

namespace SimpleWordSearch
{
    public class InstructionsScreen : JalviNoComponent
    {
        const int CLOSE_BUTTON = 0;
        private const int MARGIN = 60;

        DrawMode mainDraw = new DrawMode(1600, 960);

        public InstructionsScreen(JalviNo game) : base(game) { }

		public override void Initialize()
		{
			base.Initialize();

			InitializeDrawMode(mainDraw, new GameButton[]
			{
				new GameButton(new Vector2(MARGIN), "closebutton", null, null, null, false, "sounds/button"),
			});
		}

		protected override void OnVisibleChanged(object sender, EventArgs args)
		{
			base.OnVisibleChanged(sender, args);
			Draronor.DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, this.GetType().Name);
		}

		internal override void OnBackButton()
		{
			JalviNo.PlatformHelper.HideInstructions();
			ChildPopOut();
		}

		public override void OnResize()
		{
			base.OnResize();
			// Only the 1600x960 main layout shows the platform instructions, and the 120 offset is
			// multiplied by the horizontal scale.
			if(DrawMode == mainDraw)
				JalviNo.PlatformHelper.ShowInstructions(120 * DrawMode.Scale.X);
			else
				JalviNo.PlatformHelper.HideInstructions();
		}

		public override void ButtonSelected(int button)
		{
			switch (button)
			{
				case CLOSE_BUTTON:
					OnBackButton();
					break;
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);

			// Recomputed every frame from the original center minus the current padding, so the
			// offset never builds up across frames.
			DrawMode.Buttons[CLOSE_BUTTON].Center = DrawMode.Buttons[CLOSE_BUTTON].OrigCenter - new Vector2(DrawMode.PaddingWidth, DrawMode.PaddingHeight);

			DrawAllButtons();
		}
    }
}
