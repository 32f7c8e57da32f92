/*
 * Declares starting the platform dialer with a phone number string.
 */
namespace Eltetec.Common.Helpers.PhoneDialer
{
    public interface IPhoneDialer
    {
        void StartPhoneDialer(string phoneNumber);
    }
}
