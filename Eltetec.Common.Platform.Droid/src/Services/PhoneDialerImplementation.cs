/*
 * Opens the dialer with the given number filled in, through an ActionDial intent on a tel URI;
 * unlike a call intent, it leaves the user to press call.
 */
using Android.Content;
using Eltetec.Common.Helpers.PhoneDialer;
using Eltetec.Common.Platform.Droid.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(PhoneDialerImplementation))]
namespace Eltetec.Common.Platform.Droid.Services
{
    public class PhoneDialerImplementation : IPhoneDialer
    {
        public void StartPhoneDialer(string phoneNumber)
        {
            Android.Net.Uri number = Android.Net.Uri.Parse("tel:" + phoneNumber);
            Intent callIntent = new Intent(Intent.ActionDial, number);

            (Forms.Context as Android.App.Activity).StartActivity(callIntent);
        }
    }
}
