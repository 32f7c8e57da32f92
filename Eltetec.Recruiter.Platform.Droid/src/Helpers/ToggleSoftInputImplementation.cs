/*
 * Asks the system input method manager to flip the soft keyboard between shown and hidden, using
 * the application context so no activity or focused view is needed.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Views;
using Eltetec.Common.Helpers.Abstractions;
using Android.OS;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    public class ToggleSoftInputImplementation : IToggleSoftInput
    {
        public void Toggle()
        {
            InputMethodManager imm = (InputMethodManager)Android.App.Application.Context.GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }
    }
}
