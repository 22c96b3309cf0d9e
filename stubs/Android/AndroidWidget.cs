/*
 * Stands in for Mono.Android's view classes the app builds (Android.Views, Android.Widget,
 * Android.Webkit): a view tree that records children, layout parameters, text and visibility
 * without drawing; toasts print one line; a WebView records its URL and reports each page
 * finished to its WebViewClient, printing a line.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        CenterVertical = 0x10,
    }

    public partial class View
    {
        Color backgroundColor;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public virtual ViewStates Visibility { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>
        /// Only stores the colour, and nothing is drawn; Android sets a colour drawable as the
        /// view's background and redraws the view.
        /// </summary>
        public virtual void SetBackgroundColor(Color color)
        {
            backgroundColor = color;
        }
    }

    public partial class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Adds the child without checking whether it already has a parent, unlike Android, which
        /// throws an IllegalStateException in that case; nothing is measured or laid out.
        /// </summary>
        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            children.Add(child);
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }
        }
    }
}

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context)
            : base(context)
        {
        }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h)
                : base(w, h)
            {
            }
        }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class TextView : View
    {
        public TextView(Context context)
            : base(context)
        {
        }

        public string Text { get; set; }

        public InputTypes InputType { get; set; }
    }

    public partial class EditText : TextView
    {
        int selection;

        public EditText(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Puts the cursor at index; an index beyond the text throws, as on a phone.
        /// </summary>
        public void SetSelection(int index)
        {
            if (index < 0 || index > (Text ?? "").Length)
                throw new ArgumentOutOfRangeException(nameof(index));
            selection = index;
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public partial class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// The context and duration are ignored in this stub; Android shows the toast for a short
        /// or long time depending on duration.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        /// <summary>
        /// Prints "[Toast] text".
        /// </summary>
        public void Show()
        {
            AppData.Print("Toast", text);
        }
    }
}

namespace Android.Webkit
{
    public partial class WebView
    {
        readonly WebSettings settings = new WebSettings();
        WebChromeClient chromeClient;
        WebViewClient client;
        bool loadPending;

        public WebView(Context context)
            : base(context)
        {
        }

        public string Url { get; private set; }

        /// <summary>
        /// Prints each change, so that a run shows the page being shown and hidden.
        /// </summary>
        public override ViewStates Visibility
        {
            get { return base.Visibility; }
            set
            {
                if (value != base.Visibility)
                    AppData.Print("WebView", (value == ViewStates.Visible ? "shown: " : "hidden: ") + Url);
                base.Visibility = value;
            }
        }

        public WebSettings Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// Loads the page. It finishes loading on its own time, as on a phone: the WebViewClient
        /// set up right after LoadUrl still hears of it.
        /// </summary>
        public void LoadUrl(string url)
        {
            // No page is fetched, and OnPageStarted and ShouldOverrideUrlLoading are never called.
            // When a client is already set, OnPageFinished runs before this returns. Android loads
            // the page in the background and reports it later on the UI thread.
            Url = url;
            loadPending = true;
            if (client != null)
                FinishLoad();
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            chromeClient = client;
        }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
            if (loadPending)
                FinishLoad();
        }

        /// <summary>
        /// No script engine runs here; the script is printed (its length) and has no effect.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            // The result callback is never called in this stub, unlike Android, which passes it
            // the script's result.
            AppData.Print("WebView", "evaluate script (" + (script ?? "").Length + " chars) on " + Url);
        }

        void FinishLoad()
        {
            loadPending = false;
            AppData.Print("WebView", "page finished: " + Url);
            client.OnPageFinished(this, Url);
        }
    }

    public partial class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }
    }

    public partial class WebChromeClient : Java.Lang.Object
    {
    }

    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        [Obsolete]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return false;
        }
    }

    public partial interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    public partial interface IValueCallback : IJavaObject
    {
    }
}
