/*
 * Renders TransparentWebView as an Android web view with a transparent background and two links to
 * page script. After each page load, CustomWebViewClient defines invokeCSharpAction and runs
 * getHeight(), and when AutoSize is set it turns the returned value into the element's
 * HeightRequest. JSBridge, exposed to script as jsBridge, passes data from invokeCSharpAction on
 * to the element's InvokeAction. Links with mailto, tel, http and https schemes are handed to
 * other apps instead of loading in the view.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Webkit;
using Java.Interop;
using Eltetec.Common.Platform.Droid;
using Java.Lang;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;
using WebView = Xamarin.Forms.WebView;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Eltetec.Common.Presentation.Components.TransparentWebView), typeof(TransparentWebViewRenderer))]
namespace Eltetec.Common.Platform.Droid
{
    public class TransparentWebViewRenderer : WebViewRenderer
    {
        public TransparentWebViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Script run after each page load so the page can call invokeCSharpAction(data), which
        /// forwards to the jsBridge object added below.
        /// </summary>
        private const string JavascriptFunction = "function invokeCSharpAction(data){jsBridge.invokeAction(data);}";

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            // The native control's background is made transparent so whatever lies behind the view
            // shows through.
            Control.SetBackgroundColor(Xamarin.Forms.Color.Transparent.ToAndroid());

            Control.SetWebViewClient(new CustomWebViewClient(Element, "javascript: " + JavascriptFunction));
            // This name must match the object called inside JavascriptFunction.
            Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
        }

        public class CustomWebViewClient : WebViewClient, IValueCallback
        {
            private Xamarin.Forms.WebView _element;
            private Android.Webkit.WebView _androidWebView;
            private string _javascript;

            public CustomWebViewClient(Xamarin.Forms.WebView element, string javascript = null)
            {
                _element = element;
                _javascript = javascript;
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Kept so OnReceiveValue can read the view's display density.
                _androidWebView = view;

                // EvaluateJavascript exists from API 19 (KitKat); below that no script runs, so
                // AutoSize has no effect.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    if (_javascript != null)
                    {
                        // This client is passed as the IValueCallback, so the script's result
                        // reaches OnReceiveValue.
                        view.EvaluateJavascript("getHeight();" + _javascript, this);
                    }
                    else
                    {
                        view.EvaluateJavascript("getHeight();", this);
                    }
                }
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                if ((_element as Common.Presentation.Components.TransparentWebView).AutoSize)
                {
                    string webViewCharacters = new string((value as Java.Lang.String).ToCharArray());

                    // Any failure, such as a value that is not a whole number, leaves
                    // HeightRequest as it was.
                    try
                    {
                        // The first and last characters are dropped before parsing, so 480 wrapped
                        // in quotes becomes 480.
                        webViewCharacters = webViewCharacters.Substring(1, webViewCharacters.Length - 2);

                        DisplayMetrics metrics = _androidWebView.Resources.DisplayMetrics;
                        // Twenty times the density is added as a margin: 480 at density 2.0 gives
                        // 520.
                        _element.HeightRequest = int.Parse(webViewCharacters) + 20 * metrics.Density;
                    }
                    catch
                    {
                    }
                }
            }

            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
            {
                // Returning true for the handled schemes stops the web view from loading the link
                // itself.
                if (url.StartsWith("mailto:"))
                {
                    // MailTo.Parse splits the link into recipient, subject, CC and body, which
                    // fill the extras of a Send intent.
                    MailTo mailMessage = MailTo.Parse(url);
                    Intent intent = new Intent(Intent.ActionSend);
                    intent.SetType("text/plain");
                    intent.PutExtra(Intent.ExtraEmail, new string[] {mailMessage.To});
                    intent.PutExtra(Intent.ExtraSubject, mailMessage.Subject);
                    // The CC extra is an array of addresses; the link gives them comma-separated.
                    intent.PutExtra(Intent.ExtraCc, mailMessage.Cc?.Split(','));
                    intent.PutExtra(Intent.ExtraText, mailMessage.Body);
                    Xamarin.Forms.Forms.Context.StartActivity(intent);
                    view.Reload();
                    return true;
                }
                else if (url.StartsWith("tel:"))
                {
                    Intent intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(url));
                    Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(intent, ""));
                    return true;
                }
                else if (url != null && (url.StartsWith("http://") || url.StartsWith("https://")))
                {
                    // Web links open in another app such as a browser rather than in this view.
                    Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                    Xamarin.Forms.Forms.Context.StartActivity(intent);
                    return true;
                }

                // Any other link gets the base behaviour.
                return base.ShouldOverrideUrlLoading(view, url);
            }
        }

        public class JSBridge : Java.Lang.Object
        {
            /// <summary>
            /// A weak reference, so the bridge handed to the web view does not keep the renderer
            /// alive.
            /// </summary>
            readonly System.WeakReference<TransparentWebViewRenderer> transparentWebViewRenderer;

            public JSBridge(TransparentWebViewRenderer transparentRenderer)
            {
                transparentWebViewRenderer = new System.WeakReference<TransparentWebViewRenderer>(transparentRenderer);
            }

            /// <summary>
            /// These attributes make the method callable from page script as jsBridge.invokeAction.
            /// </summary>
            [JavascriptInterface]
            [Export("invokeAction")]
            public void InvokeAction(string data)
            {
                // Once the renderer has been collected, the call is dropped.
                if (transparentWebViewRenderer != null && transparentWebViewRenderer.TryGetTarget(out TransparentWebViewRenderer hybridRenderer))
                {
                    ((Common.Presentation.Components.TransparentWebView)hybridRenderer.Element).InvokeAction(data);
                }
            }
        }
    }
}
