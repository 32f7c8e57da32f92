/*
 * Caches the first DeviceInfoData returned by the platform IPlatformDeviceInfoService; later calls
 * return that same object without querying the platform again.
 */
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class DeviceInfoService
    {
        static DeviceInfoData _current;

        public static DeviceInfoData GetCurrent()
        {
            if (_current == null)
            {
                _current = DependencyService.Get<IPlatformDeviceInfoService>().GetCurrent();
            }

            return _current;
        }
    }
}
