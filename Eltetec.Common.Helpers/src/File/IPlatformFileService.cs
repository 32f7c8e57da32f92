/*
 * Declares a per-platform check of whether a directory has room for a needed size; FileManagement
 * calls it.
 */
namespace Eltetec.Common.Helpers.File
{
    public interface IPlatformFileService
    {
        bool IsDiskSpaceAvailable(string directoryPath, ulong neededSize);
    }
}
