/*
 * Declares one method returning a DeviceInfoData for the current device.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IPlatformDeviceInfoService
    {
        DeviceInfoData GetCurrent();
    }
}
