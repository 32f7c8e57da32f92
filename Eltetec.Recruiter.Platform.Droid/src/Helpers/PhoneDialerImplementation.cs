/*
 * Opens the phone dialer with the given number already filled in, using a tel: URI; ACTION_DIAL
 * leaves it to the user to place the call.
 */
using System;
using Android.Content;
using Android.Net;
using Eltetec.Common.Helpers.PhoneDialer;

namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
	public class PhoneDialerImplementation : IPhoneDialer
	{
		public void StartPhoneDialer(string phoneNumber)
		{
			var uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
			var dialIntent = new Intent(Intent.ActionDial, uri);
            (Xamarin.Forms.Forms.Context as MainActivity).StartActivity(dialIntent);
		}
	}
}
