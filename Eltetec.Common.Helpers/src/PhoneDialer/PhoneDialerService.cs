/*
 * Forwards to the IPhoneDialer registered with DependencyService; with none registered, Get
 * returns null and the call throws.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Helpers.PhoneDialer
{
    public static class PhoneDialerService
    {
        public static void StartPhoneDialer(string phoneNumber)
        {
            DependencyService.Get<IPhoneDialer>().StartPhoneDialer(phoneNumber);
        }
    }
}
