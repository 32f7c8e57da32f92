/*
 * Declares read-only camera and microphone authorization flags, plus request methods that report
 * the outcome through a RequestAccessCallback taking a granted boolean.
 */
using Eltetec.Common.Helpers.Delegates;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IAuthorizationService
    {
        bool IsCameraAuthorized { get; }
        bool IsMicrophoneAuthorized { get; }
        void RequestCameraAuthorization(RequestAccessCallback authorizationCallback);
        void RequestMicrophoneAuthorization(RequestAccessCallback authorizationCallback);
    }
}
