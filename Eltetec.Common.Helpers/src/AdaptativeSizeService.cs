/*
 * Scales a size designed for a reference screen to the current device, using a ratio of
 * device-independent dimensions. The ratio compares the reference height, width and density, read
 * from application resources or passed in, against DeviceDisplay.MainDisplayInfo. The chosen
 * AdaptativeReference decides which axis ratio is used. The first computed ratio is stored in a
 * static field, and while useLastRatio is true every later call multiplies by it without reading
 * the display or the resources again.
 */
using System;
using Eltetec.Common.Helpers.Exceptions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class AdaptativeSizeService
    {
        /// <summary>
        /// Null until the first full computation. After that it holds the last computed ratio,
        /// whichever AdaptativeReference produced it, and any call with useLastRatio true reuses
        /// it.
        /// </summary>
        private static double? _lastFinalRatio = null;

        public enum AdaptativeReference
        {
            Horizontal,
            Vertical,
            Average,
            Smaller,
            Bigger,
        }

        /// <summary>
        /// Resource-driven overload: the three reference values must be present in
        /// Application.Current.Resources and stored as doubles, since they are unboxed with a
        /// direct cast.
        /// </summary>
        public static double Convert(double referenceSize, AdaptativeReference adaptativeReference = AdaptativeReference.Bigger, bool useLastRatio = true)
        {
            //If we had a calcul we need to return it since screen size can't be different
            if (_lastFinalRatio != null && useLastRatio)
            {
                return referenceSize * (double)_lastFinalRatio;
            }

            // This check only runs when no cached ratio is reused, so a missing resource only
            // surfaces on the first call that actually computes.
            if (!Application.Current.Resources.ContainsKey("ReferenceDeviceHeight") || !Application.Current.Resources.ContainsKey("ReferenceDeviceWidth") || !Application.Current.Resources.ContainsKey("ReferenceDeviceDensity"))
                throw new NotInitializedException("ReferenceDeviceHeight, ReferenceDeviceWidth and ReferenceDeviceDensity must be set as a resource");

            return Convert(referenceSize, (double)Application.Current.Resources["ReferenceDeviceHeight"],
                (double)Application.Current.Resources["ReferenceDeviceWidth"], (double)Application.Current.Resources["ReferenceDeviceDensity"],
                adaptativeReference, useLastRatio);
        }

        public static double Convert(double referenceSize, double referenceDeviceHeight, double referenceDeviceWidth, double referenceDeviceDensity, AdaptativeReference adaptativeReference = AdaptativeReference.Bigger, bool useLastRatio = true)
        {
            //If we had a calcul we need to return it since screen size can't be different
            if (_lastFinalRatio != null && useLastRatio)
            {
                return referenceSize * (double)_lastFinalRatio;
            }

            //We unscale the reference size. Itss needed for the calcul
            double referenceHeight = referenceDeviceHeight / referenceDeviceDensity;
            // Reference pixels divided by density give device-independent units; for example 1080
            // x 1920 at density 3 gives 360 x 640.
            double referenceWidth = referenceDeviceWidth / referenceDeviceDensity;

            //We get the heigh and width in DP
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            double realHeight = displayInfo.Height;
            double realWidth = displayInfo.Width;
            // The longer side is always treated as height, so a landscape display yields the same
            // ratios as portrait.
            if (displayInfo.Height < displayInfo.Width)
            {
                realHeight = displayInfo.Width;
                realWidth = displayInfo.Height;
            }

            realHeight = (realHeight) / displayInfo.Density;

            // Unlike realHeight, realWidth becomes the width ratio right here: a 1536-pixel-wide
            // display at density 2 is 768 units, and 768 / 360 gives about 2.13.
            realWidth = (realWidth / displayInfo.Density) / referenceWidth;

            // Height ratio: a 2048-pixel height at density 2 is 1024 units, and 1024 / 640 gives
            // 1.6.
            double sizeRatio = realHeight / referenceHeight;

            switch (adaptativeReference)
            {
                case AdaptativeReference.Horizontal:
                    _lastFinalRatio = realWidth;
                    break;
                case AdaptativeReference.Vertical:
                    _lastFinalRatio = sizeRatio;
                    break;
                case AdaptativeReference.Average:
                    _lastFinalRatio = (realWidth + sizeRatio) * 0.5;
                    break;
                case AdaptativeReference.Smaller:
                    _lastFinalRatio = realWidth < sizeRatio ? realWidth : sizeRatio;
                    break;
                // Bigger is the default of both overloads and the mode AdaptativeValue uses. With
                // ratios 2.13 and 1.6 it keeps 2.13, so a reference size of 10 becomes about 21.3.
                case AdaptativeReference.Bigger:
                    _lastFinalRatio = realWidth > sizeRatio ? realWidth : sizeRatio;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(adaptativeReference), adaptativeReference, null);
            }

            return referenceSize * (double)_lastFinalRatio;
        }
    }
}
