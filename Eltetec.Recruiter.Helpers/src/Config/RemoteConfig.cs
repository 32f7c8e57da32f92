namespace Eltetec.Recruiter.Helpers.Config
{
    /// <summary>
    /// The app's remote configuration. Before the first fetch every value is false or null.
    /// </summary>
    public class RemoteConfig
    {
        public bool IsUnderMaintenance { get; internal set; }

        /// <summary>
        /// True when the running version is below the configuration's minimum version.
        /// </summary>
        public bool NeedUpdate { get; internal set; }

        public string StoreUrl { get; internal set; }

        public string PasswordRecoveryUrl { get; internal set; }
    }
}
