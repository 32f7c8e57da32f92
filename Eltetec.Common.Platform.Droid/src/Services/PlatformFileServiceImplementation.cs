/*
 * Tells whether the file system holding a directory has more free space than a given number of
 * bytes, for lookup through the dependency service.
 */
using Android.OS;
using Eltetec.Common.Helpers.File;
using Eltetec.Common.Platform.Droid.Services;

[assembly: Xamarin.Forms.Dependency(typeof(PlatformFileServiceImplementation))]
namespace Eltetec.Common.Platform.Droid.Services
{
    public class PlatformFileServiceImplementation : IPlatformFileService
    {
        public bool IsDiskSpaceAvailable(string directoryPath, ulong neededSize)
        {
            StatFs destinationStat = new StatFs(directoryPath);
            // Free bytes are available blocks times block size: 1000 blocks of 4096 bytes give
            // 4,096,000, and an exactly equal need counts as not enough.
            ulong size = (ulong)(destinationStat.AvailableBlocksLong * destinationStat.BlockSizeLong);
            return size > neededSize;
        }
    }
}
