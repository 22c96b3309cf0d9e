/*
 * Android implementation of the game's platform services. It looks up strings, textures and
 * content streams with a fallback from the plain path to a culture subfolder and then to en-US. It
 * copies the instruction HTML files from app assets into external cache storage, recopying them
 * when the app version changes, and shows them in a WebView overlaid on the game layout. It also
 * opens links and the store page. UI work is posted to the UI thread.
 * LoadPlatformSpecificAssetsAsync runs the file copy and the WebView creation in parallel and
 * reports completion once both are done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Text.Style;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json.Linq;
using System.Resources;
using Android.Graphics;

namespace Draronor
{
    #region Android

    class AndroidPlatformHelper : PlatformHelper
    {
        private Activity mainActivity;
        private RelativeLayout parent;
        /// <summary>
        /// Created in Initialize, which must run before GetResourceString.
        /// </summary>
        private ResourceManager resourceManager;
        private JalviNo game;
        private WebView instructionsView;
        /// <summary>
        /// Created on the first ShowInstructions; later calls reuse it, so only the first call's
        /// margins take effect.
        /// </summary>
        private RelativeLayout.LayoutParams instrParams;

        /// <summary>
        /// Folder name used as the last fallback in the localized lookups.
        /// </summary>
        public readonly string DEFAULT_LANGUAGE = "en-US";

        public AndroidPlatformHelper(Activity mainActivity, RelativeLayout parent)
        {
            this.mainActivity = mainActivity;
            this.parent = parent;
        }
        
        public void Initialize(JalviNo game)
        {
            LocalizationFixHelper.FixLocalizations();
            this.game = game;
            // Reads the resource set embedded in this assembly under the base name GameName +
            // ".Resources.AppResources".
            resourceManager = new ResourceManager(game.GameName + ".Resources.AppResources", Assembly.GetExecutingAssembly());
        }
		
		public string GetResourceString(string id)
        {
            // Slashes become dots, so "menu/play" is looked up as "menu.play"; a missing key
            // returns the id itself.
            var result = resourceManager.GetString(id.Replace("/", "."));
            return result == null ? id : result;
        }

        /// <summary>
        /// Fallback chain: "Textures/logo" is tried as is, then as "Textures/fr-FR/logo" for
        /// culture fr-FR, then as "Textures/en-US/logo". A failure of the last attempt propagates
        /// to the caller.
        /// </summary>
        public Texture2D LoadTexture(String key)
        {
            try
            {
                return game.Content.Load<Texture2D>(key);
            }
            catch (ContentLoadException)
            {
                try
                {
                    // Uses CurrentCulture, whereas OpenResolvedResourceStream uses
                    // DefaultThreadCurrentCulture.
                    var langCode = System.Globalization.CultureInfo.CurrentCulture.Name;
                    return game.Content.Load<Texture2D>(key.Substring(0, key.LastIndexOf('/') + 1) + langCode + key.Substring(key.LastIndexOf('/')));
                }
                catch (ContentLoadException)
                {
                    return game.Content.Load<Texture2D>(key.Substring(0, key.LastIndexOf('/') + 1) + DEFAULT_LANGUAGE + key.Substring(key.LastIndexOf('/')));
                }
            }
        }

        /// <summary>
        /// Same path fallback as LoadTexture, but any exception moves on to the next attempt.
        /// </summary>
        public Stream OpenResolvedResourceStream(string originalPath)
        {
            try
            {

                return TitleContainer.OpenStream(originalPath);
            }
            catch
            {
                try
                {
                    var tlc = System.Globalization.CultureInfo.DefaultThreadCurrentCulture.Name;
                    return TitleContainer.OpenStream(originalPath.Substring(0, originalPath.LastIndexOf('/') + 1) + tlc + originalPath.Substring(originalPath.LastIndexOf('/')));
                }
                catch
                {
                    return TitleContainer.OpenStream(originalPath.Substring(0, originalPath.LastIndexOf('/') + 1) + DEFAULT_LANGUAGE + originalPath.Substring(originalPath.LastIndexOf('/')));
                }
            }
        }


        public bool CheckIfAppIsInstalledAndroid(string packageName)
        {
            bool installed;
            try
            {
                mainActivity.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.Activities);
                installed = true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                installed = false;
            }
            // The non-short-circuit | runs the launch-intent check even when the package lookup
            // succeeded; either check counts as installed.
            return installed | (mainActivity.PackageManager.GetLaunchIntentForPackage(packageName) != null);
        }

        /// <summary>
        /// The language file is chosen when this runs on the UI thread: for German,
        /// instructions.de.html if it exists in the external cache, otherwise instructions.html.
        /// </summary>
        void CreateInstructionsView(Action finishedCreatingInstructionsView_CalledFromUIThread)
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() => {
                var pathBase = parent.Context.ExternalCacheDir.AbsolutePath;
                var lang = CultureInfo.DefaultThreadCurrentCulture.TwoLetterISOLanguageName;
                var f = new Java.IO.File(pathBase + "/instructions." + lang + ".html");
                if (!f.Exists())
                {
                    f = new Java.IO.File(pathBase + "/instructions.html");
                }                
                instructionsView = new WebView(parent.Context);
                if ((int)Build.VERSION.SdkInt <= 15) //on older platforms set background to black
                {
                    instructionsView.SetBackgroundColor(Android.Graphics.Color.Black);
                }
                else //on newer platforms, don't set a specific color
                {
                    instructionsView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                }
                instructionsView.LoadUrl("file://" + f.AbsolutePath);
                // Kept hidden until ShowInstructions makes it visible.
                instructionsView.Visibility = ViewStates.Gone;
                instructionsView.Settings.JavaScriptEnabled = true;
                instructionsView.SetWebChromeClient(new WebChromeClient());
                instructionsView.Settings.DomStorageEnabled = true;

                // Passed to MyWebViewClient, which runs it after each page finishes loading.
                var injectedJavsacript = JavascriptUtils.GetJavascriptHtmlVersionInjectorCode();
                instructionsView.SetWebViewClient(
                       new MyWebViewClient(injectedJavsacript));

                finishedCreatingInstructionsView_CalledFromUIThread();
            });
        }

        public void DispatchOnUIThread(Action uiJob)
        {
            // Uses MonoGame's Game.Activity, not the mainActivity field.
            Microsoft.Xna.Framework.Game.Activity.RunOnUiThread(uiJob);
        }

        public InputDialog CreateInputDialog()
        {
            return new AndroidInputDialog(mainActivity);
        }

        /// <summary>
        /// Requires instructionsView to have been created through LoadPlatformSpecificAssets. The
        /// view is added to parent only once; later calls just make it visible.
        /// </summary>
        public void ShowInstructions(double marginLeft, double marginTop, double marginRight, double marginBottom)
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() =>
            {
                if (instrParams == null)
                {
                    instrParams = new RelativeLayout.LayoutParams(-1, -1);
                    instrParams.LeftMargin = (int)marginLeft;
                    instrParams.TopMargin = (int)marginTop;
                    instrParams.RightMargin = (int)marginRight;
                    instrParams.BottomMargin = (int)marginBottom;
                    parent.AddView(instructionsView, instrParams);
                }
                instructionsView.Visibility = ViewStates.Visible;
            });
        }

        public void InstructionsVisible(Action<bool> areInstructionsVisible_CalledFromGameThread)
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() =>
            {
                // Read on the UI thread; a view that was never created reports false, and the
                // result is delivered on the game thread.
                bool areVisible = instructionsView != null && instructionsView.Visibility == ViewStates.Visible;

                JalviNo.Instance.EnqueueTaskOnGameThread(() => areInstructionsVisible_CalledFromGameThread(areVisible));
            });
        }

        public void HideInstructions()
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() =>
            {
                instructionsView.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Runs injected JavaScript after each page load and sends mailto and web links out of the
        /// WebView to other apps.
        /// </summary>
        private class MyWebViewClient : WebViewClient
        {
            private string _javscriptToExecuteOnPageLoad = "";

            public MyWebViewClient(string javscriptToExecuteOnPageLoad)
            {
                _javscriptToExecuteOnPageLoad = javscriptToExecuteOnPageLoad;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                // EvaluateJavascript exists from API 19; older devices skip the injection.
                if ((int)Build.VERSION.SdkInt >= 19) //evaluation only for api 19 and newer
                {
                    view.EvaluateJavascript(_javscriptToExecuteOnPageLoad, null);
                }
            }

            /// <summary>
            /// Older overload, kept so pre-API-24 devices get the same link handling.
            /// </summary>
            [Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return HandleUrl(view, url);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                string url = request.Url.ToString();
                return HandleUrl(view, url);
            }

            private bool HandleUrl(WebView view, string url)
            {
                if (url.StartsWith("mailto:"))
                {
                    url = url.Replace("mailto:", "");
                    var intent = new Intent(Intent.ActionSend);
                    intent.SetType("application/octet-stream");
                    intent.PutExtra(Intent.ExtraEmail, new string[] { url.Split('?')[0] });
                    view.Context.StartActivity(intent);
                    return true;
                }
                else if (url != null && (url.StartsWith("http://") || url.StartsWith("https://")))
                {
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    view.Context.StartActivity(intent);
                    return true;
                }
                return false;
            }
        }

        public string GetVersionString()
        {
            // Produces GameName + "|" + the package VersionName.
            return game.GameName + "|" + GetVersion();
        }
        
        public string GetVersion()
        {
            return parent.Context.PackageManager.GetPackageInfo(parent.Context.PackageName, PackageInfoFlags.Activities).VersionName;
        }
        
        public void LaunchUri(string uri)
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() =>
            {
                try
                {
                    var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
                    // NewTask is needed because the activity is started from the application
                    // context rather than from an activity.
                    intent.AddFlags(ActivityFlags.NewTask);
                    global::Android.App.Application.Context.StartActivity(intent);
                }
                catch
                {
                    //ignored
                }
            });
        }
        
        public void ShowInStore()
        {
            try
            {
                // Opens this package's store listing through the market: scheme; the launch itself
                // runs later on the UI thread, where LaunchUri catches a failed start.
                LaunchUri("market://details?id=" + Application.Context.PackageName);
            }
            catch
            {
                //ignored
            }
        }
        
        public void Review()
        {            
            ShowInStore();
        }
        
        public string RootDirectory()
        {
            // Same asset folder that CopyInstructionsFiles copies from.
            return "Content/instructions";
        }


        private void CopyInstructionsFiles(Action finishedCopyingInstructionFiles_CalledFromUiThread)
        {
            JalviNo.PlatformHelper.DispatchOnUIThread(() =>
            {
                try
                {
                    // Stores the app version of the last copy; a different version forces every
                    // instruction file to be overwritten.
                    var verFile = new Java.IO.File(parent.Context.ExternalCacheDir, "ver");

                    string v = "";
                    bool updateFlag = false;
                    if (verFile.Exists())
                    {
                        using (var fs = new FileStream(verFile.AbsolutePath, FileMode.Open))
                        using (var reader = new StreamReader(fs))
                        {
                            v = reader.ReadLine();
                        }
                    }


                    // A missing ver file leaves v empty, which never matches, so the first run
                    // copies everything and writes the file.
                    if (v != GetVersion())
                    {
                        updateFlag = true;
                        using (var fs = new FileStream(verFile.AbsolutePath, FileMode.Create))
                        using (var writer = new StreamWriter(fs))
                        {
                            writer.WriteLine(GetVersion());
                        }
                    }

                    var instructionsPath = "Content/instructions";
                    foreach (var s in parent.Context.Assets.List(instructionsPath))
                    {


                        var target = new Java.IO.File(parent.Context.ExternalCacheDir, s);

                        // Without a version change, only files missing from the cache are copied.
                        if (updateFlag || !target.Exists())
                        {

                            using (Stream stream = parent.Context.Assets.Open(System.IO.Path.Combine(instructionsPath, s)))
                            {
                                using (var os = new FileOutputStream(target))
                                {


                                    // Copies in 4 KB chunks until Read returns 0.
                                    var data = new byte[4096];
                                    int len;
                                    while ((len = stream.Read(data, 0, data.Length)) > 0)
                                    {
                                        os.Write(data, 0, len);
                                    }
                                    os.Flush();
                                }

                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    DraronorEventLogger.LogAsync(nameof(CopyInstructionsFiles), "CopyInstructionsFiles failed: " + e + " ### ");
                }
                // Called whether the copy succeeded or an exception was logged.
                finishedCopyingInstructionFiles_CalledFromUiThread();
            });
        }

        public void LoadPlatformSpecificAssetsAsync(Action hasFinishedLoading_CalledFromUiThread)
        {
            // Each finished step adds 1 atomically. Whichever step brings the count to 2 fires the
            // callback, so it runs exactly once, after both steps are done.
            long completedTaskCounter = 0;

            CopyInstructionsFiles(() =>
            {
                if (Interlocked.Add(ref completedTaskCounter, 1) == 2)
                {
                    hasFinishedLoading_CalledFromUiThread();
                }
            });

            CreateInstructionsView(() =>
            {
                if (Interlocked.Add(ref completedTaskCounter, 1) == 2)
                {
                    hasFinishedLoading_CalledFromUiThread();
                }
            });
        }

        public void LoadPlatformSpecificAssets()
        {
            // Blocks the calling thread until both UI-thread steps have signalled.
            var waitHandle = new ManualResetEvent(false);
            this.LoadPlatformSpecificAssetsAsync(() =>
            {
                waitHandle.Set();
            });

            waitHandle.WaitOne();
        }
    }

    #endregion
}
