/*
 * Gives a WebView's native control a transparent background and attaches a new CustomWebViewClient
 * for the current element each time the element changes, so page height and link handling follow
 * that class.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.Security.Cryptography.X509Certificates;
using Android.Webkit;
using Android.OS;
using Xamarin.Forms.Internals;



namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    public class TransparentWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
            Control.SetWebViewClient(new CustomWebViewClient(Element));
        }
    }
}
