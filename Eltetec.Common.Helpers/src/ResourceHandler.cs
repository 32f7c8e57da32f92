/*
 * Reads embedded resources from the assembly given by ResourceAssemblyService. It maps a relative
 * file name to the manifest name AssemblyName.Resources.path, with slashes turned into dots, and
 * images sit one level deeper under Images. On high-density screens, image loading prefers an
 * embedded "-hd" variant.
 */
using System;
using System.IO;
using System.Reflection;
using Eltetec.Common.Helpers;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class ResourceHandler
    {
        /// <summary>
        /// Prefix a resource name with the assembly name and the resources folder
        /// </summary>
        public static string PrefixResourceString(string filename)
        {
            // Manifest names use dots for folders, so "html/faq.html" in assembly App becomes
            // "App.Resources.html.faq.html".
            return ResourceAssemblyService.GetResourceAssembly().GetName().Name + ".Resources." + filename.Replace('/', '.');
        }

        /// <summary>
        /// Prefix an image resource name with the assembly name and the resources folder
        /// </summary>
        public static string PrefixImageString(string filename)
        {
            // E.g. "icons/a.png" in assembly App becomes "App.Resources.Images.icons.a.png".
            return PrefixResourceString("Images." + filename.Replace('/', '.'));
        }

        /// <summary>
        /// Get a file in the resources directory (must be set as an embedded resource)
        /// </summary>
        /// <param name="filename">The file name (lile 'blouh.html')</param>
        /// <returns>The content</returns>
        public static string GetResourceStringContent(string filename)
        {
            // GetManifestResourceStream yields null for an unknown name, which is reported here as
            // FileNotFoundException.
            var stream = GetResourceStream(filename);
            if (stream == null)
                throw new FileNotFoundException("File " + filename + " does'nt exist in the resources dir or is not set as an embedded resource file.");

            var s = "";
            // Disposing the reader also closes the resource stream.
            using (var reader = new StreamReader(stream))
            {
                s = reader.ReadToEnd();
            }

            return s;
        }

        public static Stream GetResourceStream(string filename)
        {
            Assembly assembly = ResourceAssemblyService.GetResourceAssembly();
            string resourcePath = PrefixResourceString(filename);

            // Null when no resource has this name; the caller must dispose a non-null stream.
            return assembly.GetManifestResourceStream(resourcePath);
        }

        public static Xamarin.Forms.ImageSource GetImageSourceFromResource(string filename)
        {
            var actualFilename = filename;

            if (DensityHelperService.IsHighDensityScreen() == true)
            {
                // Check for HD to show in case (like: image.jpg -> image-hd.jpg)
                var hdResourcePosition = filename.LastIndexOf('.');
                // LastIndexOf splits at the final dot only, so "a.b.png" tries "a.b-hd.png"; a
                // name without a dot gets no variant.
                if (hdResourcePosition != -1)
                {
                    var highDensityFilename = filename.Insert(hdResourcePosition, "-hd");
                    // The variant replaces the name only if it is embedded; otherwise the plain
                    // image is used.
                    if (ResourceImageExists(highDensityFilename) == true)
                    {
                        actualFilename = highDensityFilename;
                    }
                }
            }

            string resourcePath = PrefixImageString(actualFilename);

            // A missing image is logged and returns null rather than throwing, unlike
            // GetResourceStringContent.
            if (ResourceImageExists(actualFilename) == false)
            {
                Logger.Debug($"Image {actualFilename} doesn't exist (prefixed: '{resourcePath}')");

                return null;
            }

            return ImageSource.FromResource(resourcePath, ResourceAssemblyService.GetResourceAssembly());
        }

        public static bool ResourceFileExists(string filename)
        {
            Assembly assembly = ResourceAssemblyService.GetResourceAssembly();
            string prefixedString = PrefixResourceString(filename);

            // GetManifestResourceInfo returns null for an unknown name, so existence is tested
            // without opening a stream.
            return assembly.GetManifestResourceInfo(prefixedString) != null;
        }

        public static bool ResourceImageExists(string filename)
        {
            Assembly assembly = ResourceAssemblyService.GetResourceAssembly();
            string prefixedString = PrefixImageString(filename);

            return assembly.GetManifestResourceInfo(prefixedString) != null;
        }
    }
}
