namespace Eltetec.Common.Helpers.Abstractions
{
    /// <summary>
    /// Detector of soft key system
    /// </summary>
    public interface ISoftKeyDetector
    {
        /// <summary>
        /// Gets a value indicating whether this device has soft key system
        /// </summary>
        bool HasSoftKey { get; }
    }
}
