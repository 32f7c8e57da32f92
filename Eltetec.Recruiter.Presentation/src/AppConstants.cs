/*
 * Abstract IConstants base: concrete subclasses supply the Sentry key and a domain per Region,
 * while the Amplitude key is fixed here.
 */
using System.Collections.Generic;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;

namespace Eltetec.Recruiter.Presentation
{
    public abstract class AppConstants : IConstants
    {
        public abstract string SentryKey { get; }
        public string AmplitudeKey => "YOUR_AMPLITUDE_KEY";

        public abstract Dictionary<Region, string> Domains { get; }
    }
}
