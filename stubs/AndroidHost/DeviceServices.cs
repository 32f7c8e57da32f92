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
