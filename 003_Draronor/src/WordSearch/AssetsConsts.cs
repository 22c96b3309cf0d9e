/*
 * Asset paths for the loading screen, nested so callers write AssetsConsts.Loading.Name; the
 * progress bar has background, left, middle and right pieces.
 */
namespace WordSearch
{
    public static class AssetsConsts
    {
        public static class Loading
        {
            public const string CompanyLogo = "loading/companylogo";

            public const string LogoLandscape = "loading/logo";

            public const string ProgressBackground = "loading/progressbackground";
            public const string ProgressLeft = "loading/progressleft";
            public const string ProgressRight = "loading/progressright";
            public const string ProgressMiddle = "loading/progressmiddle";
        }
    }
}
