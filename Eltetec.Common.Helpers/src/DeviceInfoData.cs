/*
 * Plain data holder for device, OS, app version, network speed and screen facts supplied by the
 * platform service. SegmentImplementation sends ScreenWidth and ScreenHeight in its analytics
 * context.
 */
namespace Eltetec.Common.Helpers
{
    public class DeviceInfoData
    {
        public string OSName { get; set; }
        public string OSVersion { get; set; }
        public string Type { get; set; }
        public string Model { get; set; }
        public VersionNumber AppVersion { get; set; }
        public int DownSpeed { get; set; }
        public int UpSpeed { get; set; }
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public bool HasNotch { get; set; }
    }
}
