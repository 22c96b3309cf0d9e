/*
 * Hooks the Adjust SDK into the app: Init registers a global activity lifecycle listener, then
 * starts the SDK with the given app token in the production environment. The nested listener runs
 * the base handling, then forwards activity pauses and resumes to Adjust so its sessions follow
 * the app's foreground time.
 */
using Draronor;
using Com.Adjust.Sdk;
using Android.Content;
using Android.App;


namespace SimpleWordSearch
{
    public static class AdjustSDKAndroidImplementation
    {
        public static void Init<GameType>(DraronorActivity<GameType> game,string appToken) where GameType : JalviNo
        {
            game.RegisterGlobalActivityLifecycleListener(new AdjustLifecycleListener());
			const string environment = AdjustConfig.EnvironmentProduction;
			AdjustConfig config = new AdjustConfig(game, appToken, environment);
			Com.Adjust.Sdk.Adjust.OnCreate(config);
        }
        
        private class AdjustLifecycleListener : IRSGActivityGlobalLifecycleListener
        {
            public override void OnActivityPaused(Activity activity)
            {
                base.OnActivityPaused(activity);
                Com.Adjust.Sdk.Adjust.OnPause(); 
            }
            
            public override void OnActivityResumed(Activity activity)
            {
                base.OnActivityResumed(activity);
                Com.Adjust.Sdk.Adjust.OnResume();
            }
            
        }
    }
}
