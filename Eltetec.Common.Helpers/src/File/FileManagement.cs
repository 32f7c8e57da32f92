/*
 * Static file helpers over System.IO. Create replaces any existing file and makes a missing parent
 * folder before returning a new stream. The path helpers resolve names under the application-data
 * and documents special folders. The disk-space check goes through an IPlatformFileService from
 * the Xamarin.Forms DependencyService.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers.File
{
    public static class FileManagement
    {
        public static Stream Create(string path)
        {
            if (Exists(path))
                Delete(path);

            // A bare file name has no directory part to create.
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(path)) && !Directory.Exists(Path.GetDirectoryName(path)))
                Directory.CreateDirectory(Path.GetDirectoryName(path));

            // The caller owns the returned stream and must dispose it.
            return System.IO.File.Create(path);
        }

        public static Stream Open(string path, FileMode mode)
        {
            return System.IO.File.Open(path, mode);
        }

        public static void Delete(string path)
        {
            System.IO.File.Delete(path);
        }

        public static bool Exists(string path)
        {
            // A null or empty path answers false without touching the file system.
            if (path == null || path.Length == 0)
                return false;
            return System.IO.File.Exists(path);
        }

        public static string GetApplicationDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public static string GetDocumentsDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        public static string GetApplicationPath(string fileName)
        {
            // Path.Combine returns fileName unchanged when it is already an absolute path.
            return Path.Combine(GetApplicationDirectory(), fileName);
        }

        public static string GetDocumentPath(string fileName)
        {
            return Path.Combine(GetDocumentsDirectory(), fileName);
        }

        public static long GetFileSize(string path)
        {
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            var info = new FileInfo(path);
            return info.Length;
        }
        
        public static bool IsDiskSpaceAvailable(string directoryPath, ulong neededSize)
        {
            // With no implementation registered, Get yields null and the check answers true, so
            // callers proceed as if space were free.
            return DependencyService.Get<IPlatformFileService>()?.IsDiskSpaceAvailable(directoryPath, neededSize) ?? true;
        }

        public static string GetExtension(string path, bool lower = true)
        {
            if (path == null || path.Length == 0)
                throw new ArgumentException("GetExtension: path cannot be empty");

            var ext = Path.GetExtension(path);
            if (ext.Length == 0)
                return string.Empty;
            // Drops the leading dot; e.g. "photo.JPG" gives "JPG", lowered to "jpg" unless lower
            // is false.
            var output = ext.Remove(0, 1);
            return lower ? output.ToLower() : output;
        }
    }
}
