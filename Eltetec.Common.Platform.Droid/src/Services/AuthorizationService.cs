/*
 * Checks and requests camera and microphone permissions, reporting the outcome through a
 * RequestAccessCallback. A request for a permission not yet granted stores its callback under a
 * fixed request code and asks the current Forms activity. The answer arrives only when
 * OnRequestPermissionsResult is called with that code, which invokes and removes the matching
 * callback. Current holds the last instance constructed, giving host code one place to reach it.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;
using System.Collections.Generic;
using Eltetec.Common.Helpers.Delegates;
using Android.Content;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class AuthorizationService : IAuthorizationService
    {
        /// <summary>
        /// Pending callbacks keyed by request code, at most one per code: 4 for the camera and 16
        /// for the microphone.
        /// </summary>
        Dictionary<int, RequestAccessCallback> _requestCallBacks;

        public static AuthorizationService Current { get; private set; }

        public bool IsCameraAuthorized
        {
            get
            {
                // From API 23 (M) the context's own CheckSelfPermission is used; earlier levels go
                // through ContextCompat.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    return Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.Camera) == Permission.Granted;
                }

                return ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.Camera) == Permission.Granted;
            }
        }

        public bool IsMicrophoneAuthorized
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    return Android.App.Application.Context.CheckSelfPermission(Android.Manifest.Permission.RecordAudio) == Permission.Granted;
                }

                return ContextCompat.CheckSelfPermission(Android.App.Application.Context, Android.Manifest.Permission.RecordAudio) == Permission.Granted;
            }
        }
        public AuthorizationService()
        {
            Current = this;

            _requestCallBacks = new Dictionary<int, RequestAccessCallback>();
        }

        /// <summary>
        /// Codes with no pending callback are ignored. Only the first result is read, since each
        /// request asks for a single permission; an empty array counts as denied.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, [GeneratedEnum] Permission[] grantResults)
        {
            if (_requestCallBacks.ContainsKey(requestCode))
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    _requestCallBacks[requestCode](true);
                }
                else
                {
                    _requestCallBacks[requestCode](false);
                }

                // Removing the entry makes a repeated result with the same code a no-op and leaves
                // the code free for the next request.
                _requestCallBacks.Remove(requestCode);
            }
        }

        public void RequestCameraAuthorization(RequestAccessCallback authorizationCallback)
        {
            // A permission already granted is answered at once and no dialog is shown.
            if (IsCameraAuthorized)
            {
                authorizationCallback(true);
                return;
            }

            const int requestCode = 4;

            // A request still pending under the same code is answered false before its callback is
            // replaced, so the earlier caller still gets an answer.
            if (_requestCallBacks.ContainsKey(requestCode))
            {
                _requestCallBacks[requestCode](false);
            }

            _requestCallBacks[requestCode] = authorizationCallback;

            // The callback runs only when OnRequestPermissionsResult is later called with this
            // code.
            ActivityCompat.RequestPermissions(Forms.Context as Activity, new string[] { Android.Manifest.Permission.Camera }, requestCode);

        }
        public void RequestMicrophoneAuthorization(RequestAccessCallback authorizationCallback)
        {
            if (IsMicrophoneAuthorized)
            {
                authorizationCallback(true);
                return;
            }

            const int requestCode = 16;

            // Same replacement rule as for the camera, under code 16.
            if (_requestCallBacks.ContainsKey(requestCode))
            {
                _requestCallBacks[requestCode](false);
            }

            _requestCallBacks[requestCode] = authorizationCallback;

            ActivityCompat.RequestPermissions(Forms.Context as Activity, new string[] { Android.Manifest.Permission.RecordAudio }, requestCode);

        }
    }
}
