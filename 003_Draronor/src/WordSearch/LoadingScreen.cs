/*
 * Shown while AssetHelper loads the game's assets: the logos with a progress bar filled from
 * AssetHelper.PercentLoaded. Once everything is loaded it restores the saved game and moves on to
 * the main menu.
 */
using Draronor;
using Draronor.Widget;
using Microsoft.Xna.Framework;

namespace WordSearch
{
    public class LoadingScreen : JalviNoComponent
    {
        DrawMode portraitDraw = new DrawMode(960, 1600);
        DrawMode landscapeDraw = new DrawMode(1600, 960);

        ProgressBar progressBar = new ProgressBar(new Vector2(600, 40), AssetsConsts.Loading.ProgressBackground,
            AssetsConsts.Loading.ProgressLeft, AssetsConsts.Loading.ProgressMiddle, AssetsConsts.Loading.ProgressRight);

        public LoadingScreen(JalviNo game) : base(game) { }

        public override void Initialize()
        {
            base.Initialize();

            InitializeDrawMode(portraitDraw);
            InitializeDrawMode(landscapeDraw);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (AssetHelper.Loaded)
            {
                // The saved game measures its words with the fonts, so it is restored only now.
                AppSettingsManager.LoadGameData();
                game.StartTransition("mainMenu");
            }
        }

        /// <summary>
        /// JalviNo.Initialize draws the first frame itself and passes a null gameTime.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Vector2 center = new Vector2(DrawMode.BaseWidth, DrawMode.BaseHeight) / 2;

            batch.DrawAssetCentered(AssetHelper.GetTexture(AssetsConsts.Loading.LogoLandscape), center - new Vector2(0, 150), Color.White);
            batch.DrawAssetCentered(AssetHelper.GetTexture(AssetsConsts.Loading.CompanyLogo), new Vector2(center.X, DrawMode.BaseHeight - 120), Color.White);

            progressBar.center = center + new Vector2(0, 150);
            progressBar.progress = AssetHelper.PercentLoaded / 100f;
            progressBar.Draw(batch);
        }
    }
}
