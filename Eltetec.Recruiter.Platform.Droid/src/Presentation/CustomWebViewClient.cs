/*
 * Handles page events for a Xamarin.Forms WebView. After each page loads, it runs a getHeight()
 * script that the page must define and sets the Forms element's height to the number returned.
 * Mail, phone and web links are handed to other apps instead of loading in the view. The same
 * instance is both the web client and the callback that receives the script result.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Webkit;
using Java.Interop;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Debug = System.Diagnostics.Debug;
using WebView = Android.Webkit.WebView;

namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    public class CustomWebViewClient : WebViewClient, IValueCallback
    {
        Xamarin.Forms.WebView element;
        WebView webView;
        public CustomWebViewClient(Xamarin.Forms.WebView element)
        {
            this.element = element;
        }
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            webView = view;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                // EvaluateJavascript exists only from Android 4.4, so older devices keep the
                // element's height unchanged.
                view.EvaluateJavascript("getHeight()", this);
            }
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
            var valueString = new string(((Java.Lang.String)value).ToCharArray());
            try
            {
                // The result arrives as JSON, so the script must return a string: "480" comes back
                // quoted and is stripped to 480. A number or null would lose its first and last
                // characters ("null" becomes "ul"), fail to parse, and leave the height unchanged.
                valueString = valueString.Substring(1, valueString.Length - 2);
                element.HeightRequest = int.Parse(valueString);
            }
            catch
            { }
        }
        
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (url.StartsWith("mailto:"))
            {
                MailTo mailTo = MailTo.Parse(url);
                Intent i = new Intent(Intent.ActionSend);
                i.SetType("text/plain");
                i.PutExtra(Intent.ExtraEmail, new string[] { mailTo.To });
                i.PutExtra(Intent.ExtraSubject, mailTo.Subject);
                // The CC extra is an array of addresses; the link gives them comma-separated.
                i.PutExtra(Intent.ExtraCc, mailTo.Cc?.Split(','));
                i.PutExtra(Intent.ExtraText, mailTo.Body);
                Forms.Context.StartActivity(i);
                view.Reload();
                return true;
            }
            if (url.StartsWith("tel:"))
            {
                var intent = new Intent(Intent.ActionDial, Android.Net.Uri.Parse(url));
                // The chooser lets the user pick which dialer handles the number.
                Forms.Context.StartActivity(Intent.CreateChooser(intent, ""));
                return true;
            }
            // Web links open in the external browser, so the WebView itself never navigates away
            // on a tapped link; any other scheme falls through to the default handling.
            if ((url != null) && (url.StartsWith("http://") || url.StartsWith("https://")))
            {
                Intent i = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                Forms.Context.StartActivity(i);
                return true;
            }
            return base.ShouldOverrideUrlLoading(view, url);
        }
    }
}
