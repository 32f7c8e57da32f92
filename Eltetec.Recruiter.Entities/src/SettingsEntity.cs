using System;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// The user's offline settings. The cache duration is a whole number of days among those the
    /// settings page offers (1, 5, 10, 15, 20, 25 or 30).
    /// </summary>
    public class SettingsEntity : Entity
    {
        public TimeSpan ApplicationCacheDuration { get; set; } = TimeSpan.FromDays(5);
        public int ApplicationsDisplayedNumber { get; set; } = 50;
        public bool AuthorizeCacheWithMobileData { get; set; }
    }
}
