using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Eltetec.Recruiter.Platform.Droid.Helpers;
using Eltetec.Common.Platform.Droid.Services;
using Uniforms.Amplitude.Droid;
using FFImageLoading.Forms.Platform;
using Plugin.CurrentActivity;
using Eltetec.Recruiter.Presentation;
using Eltetec.Common.Helpers.Abstractions;
using System.Collections.Generic;
using Android.Runtime;
using Xamarin.Essentials;

namespace Eltetec.Recruiter.Platform.Droid
{
    /// <summary>
    /// Opens links under /application/ on this host in this activity, over plain http and over
    /// https; only the https filter asks Android to verify the app owns the domain.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryBrowsable, Intent.CategoryDefault },
        DataScheme = "http",
        DataHost = "app.hiring.example",
        DataPathPrefix = "/application/")]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryBrowsable, Intent.CategoryDefault },
        DataScheme = "https",
        DataHost = "app.hiring.example",
        AutoVerify = true,
        DataPathPrefix = "/application/")]
    [Activity(Theme = "@style/MyTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, LaunchMode = LaunchMode.SingleInstance)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The layout resources must be set before base.OnCreate, which inflates them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            // Forms must be initialized before any DependencyService lookup or renderer setup
            // below.
            global::Xamarin.Forms.Forms.Init(this, bundle);

            // Essentials must be initialized before the crash report service reads AppInfo.
            global::Xamarin.Essentials.Platform.Init(this, bundle);

            global::Xamarin.Forms.DependencyService.Get<ICrashReportService>().Initialize();

            Amplitude.Register(this);

            // This references the type so it is kept in the build and its assembly is loaded
            // before LoadApplication.
            typeof(VersionServiceImplementation).ToString();

            CachedImageRenderer.Init(true);
            CrossCurrentActivity.Current.Init(this, bundle);


            // Tablets start in landscape and other devices in portrait.
            if (global::Xamarin.Forms.Device.Idiom == global::Xamarin.Forms.TargetIdiom.Tablet)
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            } else
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            
            var app = new App();

            // The observer measures the keyboard in pixels; pages get it in Forms units.
            var keyboardObserver = new KeyboardObserverImplementation();
            keyboardObserver.KeyboardIsShown += (sender, height) => global::Xamarin.Forms.MessagingCenter.Send(app, App.ShowKeyboardEvent, height / Resources.DisplayMetrics.Density);
            keyboardObserver.KeyboardIsHidden += (sender, height) => global::Xamarin.Forms.MessagingCenter.Send(app, App.HideKeyboardEvent);

            LoadApplication(app);

            // Needs the content view that LoadApplication sets.
            keyboardObserver.SubscribeEvents(this);
        }

        public void EnableLandscapeMode()
        {
            RequestedOrientation = ScreenOrientation.Sensor;
        }

        public void DisableLandscapeMode()
        {
            RequestedOrientation = ScreenOrientation.Portrait;
        }
        public delegate void ActivityResultCallback(Result resultCode, Intent data);

        private Dictionary<int, ActivityResultCallback> activityCallbacks = new Dictionary<int, ActivityResultCallback>();

        // Request codes start at 1000 and grow by one per call, so each pending callback gets its
        // own key.
        private int lastActivityRequestCode = 1000;

        public void StartActivityWithCallback(Intent intent, ActivityResultCallback callback)
        {
            // Entries are never removed, so each callback stays in the dictionary after it runs. A
            // start that throws (no activity for the intent) leaves its code unused, so the next
            // call replaces that callback.
            activityCallbacks[lastActivityRequestCode] = callback;
            StartActivityForResult(intent, lastActivityRequestCode);
            lastActivityRequestCode++;
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only the callback whose code matches the result runs; results with unknown codes go
            // to the base handler only. The keys are copied, as a callback may start another
            // activity with a callback.
            foreach (var callbackRequestCode in new List<int>(activityCallbacks.Keys))
            {
                if (callbackRequestCode == requestCode)
                {
                    activityCallbacks[callbackRequestCode](resultCode, data);
                }
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
            }
            catch
            {
            }
        }
    }
}
