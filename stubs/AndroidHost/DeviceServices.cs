// Part of the stand-in for the Android device: the device services that 005 and 012 provide on a
// phone, here plain ones that print what the app asks of them.
using System;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;

namespace AndroidHost
{
    public class HostVersionService : IVersionService
    {
        public const string AppVersion = "1.0.0";

        public VersionNumber GetCurrent() => new VersionNumber(AppVersion);
        public VersionNumber GetCurrentPublic() => new VersionNumber(AppVersion);
        public string Version => AppVersion;
        public string VersionPublic => AppVersion;
    }

    public class HostDensityHelper : IDensityHelper
    {
        public static bool HighDensity { get; set; }

        public bool IsHighDensityScreen() => HighDensity;

        public void CheckHighDensityScreen()
        {
        }
    }
}

namespace AndroidHost
{
    using Eltetec.Common.Helpers.PhoneDialer;
    using Eltetec.Common.Presentation.Components;
    using Xamarin.Forms;

    public class HostPhoneDialer : IPhoneDialer
    {
        public static string LastNumber { get; private set; }

        public void StartPhoneDialer(string phoneNumber)
        {
            LastNumber = phoneNumber;
            Console.WriteLine("[dialer] " + phoneNumber);
        }
    }

    /// <summary>
    /// Shows a document until the person goes back (Close), then reports it closed.
    /// </summary>
    public class HostDocumentPresenter : IDocumentPresenter
    {
        private static Action _endPresenter;

        public static string OpenDocument { get; private set; }

        public void PresentDocument(string filePath, Action endPresenter = null)
        {
            OpenDocument = filePath;
            _endPresenter = endPresenter;
            Console.WriteLine("[document] " + filePath + " (" + new System.IO.FileInfo(filePath).Length + " bytes; back closes it)");
        }

        public static bool Close()
        {
            if (OpenDocument == null)
                return false;
            Console.WriteLine("[document] closed " + OpenDocument);
            OpenDocument = null;
            var end = _endPresenter;
            _endPresenter = null;
            end?.Invoke();
            return true;
        }
    }

    public class HostOrientationController : IOrientationController
    {
        public static bool LandscapeEnabled { get; private set; }

        public void EnableLandscapeMode()
        {
            LandscapeEnabled = true;
            Console.WriteLine("[orientation] landscape allowed");
        }

        public void DisableLandscapeMode()
        {
            LandscapeEnabled = false;
            Console.WriteLine("[orientation] portrait only");
        }
    }

    /// <summary>
    /// What the Android video renderer gives each VideoView: the play and pause state only, told to the
    /// view (IsPlaying) as Android's does.
    /// </summary>
    public class HostVideoController : IVideoController
    {
        private VideoSurfaceHolder _surface = new VideoSurfaceHolder(null) { Size = new Size(320, 180) };
        private VideoView _view;

        public string Path { get; private set; }
        public bool Playing { get; private set; }
        public float Position { get; private set; }

        /// <summary>
        /// Gives the view its controller, loads each source it is given and reports it ready, as the renderer does.
        /// </summary>
        public static void Attach(VideoView view)
        {
            if (view.Controller != null)
                return;
            var controller = new HostVideoController { _view = view };
            view.Controller = controller;
            view.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == VideoView.VideoSourceProperty.PropertyName)
                    Load(view);
            };
            view.SurfaceReady();
            if (view.VideoSource != null)
                Load(view);
        }

        private static void Load(VideoView view)
        {
            view.Load();
            view.SetReadyToPlay();
        }

        public void Start()
        {
            Playing = true;
            _view.IsPlaying = true;
            Console.WriteLine("[video] play " + Path);
        }

        public void Pause()
        {
            Playing = false;
            _view.IsPlaying = false;
            Console.WriteLine("[video] pause " + Path);
        }

        public bool IsReady() => Path != null;

        public void Load(string path)
        {
            Path = path;
            Playing = false;
            Position = 0;
        }

        public ImageSource GenerateThumbImage() => null;

        public float GetDuration() => 30;

        public VideoSurfaceHolder GetSurface() => _surface;

        public void SetSurface(VideoSurfaceHolder holder) => _surface = holder;

        public void Seek(float time) => Position = time;

        public Size GetVideoSize() => new Size(320, 180);
    }
}

namespace AndroidHost
{
    using System.Collections.Generic;
    using Eltetec.Recruiter.Presentation;

    /// <summary>
    /// The platform's constants: no crash server is reachable from here, so the Sentry key is empty (disabled).
    /// </summary>
    public class HostConstants : AppConstants
    {
        public override string SentryKey => "";

        public override Dictionary<Region, string> Domains => new Dictionary<Region, string>();
    }
}
