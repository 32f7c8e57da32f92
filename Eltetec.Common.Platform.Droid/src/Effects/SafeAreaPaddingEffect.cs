/*
 * Adds 50 units of padding to one side of a Forms layout while the app is full screen on a device
 * with soft keys, choosing the side from the screen orientation and restoring the original padding
 * otherwise. Orientation comes from display-info change notifications, and full-screen state is
 * re-read on every element property change. Both are kept in properties whose setters raise a
 * private event only when the value actually changes. That event's handler either computes the
 * padded thickness or resets it, always starting from the padding captured at attach time, so
 * repeated changes never stack.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Enums;
using Eltetec.Common.Platform.Droid.Effects;
using Eltetec.Common.Platform.Droid.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Layout = Xamarin.Forms.Layout;

[assembly: ExportEffect(typeof(SafeAreaPaddingEffect), nameof(SafeAreaPaddingEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class SafeAreaPaddingEffect : PlatformEffect
    {
        private Thickness _originalPadding;
        private Layout _element;
        /// <summary>
        /// Raised with a snapshot of both values; it has a handler only while the effect is
        /// attached to a layout on a soft-key device.
        /// </summary>
        private event EventHandler<DisplayInformationArgs> DisplayOrientationOrFullScreenChanged;
        private UIOrientation _currentUiOrientation;
        private UIOrientation CurrentUiOrientation
        {
            get => _currentUiOrientation;
            set
            {
                if (_currentUiOrientation != value)
                {
                    _currentUiOrientation = value;
                    
                   DisplayOrientationOrFullScreenChanged?.Invoke(this, new DisplayInformationArgs{UiOrientation = _currentUiOrientation, IsFullScreen = IsFullScreen});
                }
            }
        }

        private bool _isFullScreen;
        private bool IsFullScreen
        {
            get => _isFullScreen;
            set
            {
                if (_isFullScreen != value)
                {
                    _isFullScreen = value;
                    DisplayOrientationOrFullScreenChanged?.Invoke(this, new DisplayInformationArgs{UiOrientation = CurrentUiOrientation, IsFullScreen = _isFullScreen});
                }
            }
        }

        protected override void OnAttached()
        {
            var layout = Element as Layout;
            // Layouts on devices without soft keys get no subscriptions, so the effect leaves
            // their padding alone.
            if (layout != null && DependencyService.Get<ISoftKeyDetector>().HasSoftKey)
            {
                // Set before subscribing, so this first value does not change the padding by
                // itself.
                IsFullScreen = DependencyService.Get<IFullscreenService>().IsFullScreen;
                _element = layout;
                // Captured once; every padded value and every reset derives from it.
                _originalPadding = layout.Padding;
                DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
                DisplayOrientationOrFullScreenChanged += OnDisplayOrientationOrFullScreenChanged;

                // Assigned after subscribing, so a change here applies padding at once. It raises
                // the event only if the orientation differs from the field's current value, which
                // on first attach is the enum default. The registered ISafeAreaService must be a
                // SafeAreaService for this cast to succeed.
                CurrentUiOrientation = ((SafeAreaService) DependencyService.Get<ISafeAreaService>()).DisplayRotationToUiOrientation(DeviceDisplay.MainDisplayInfo.Rotation);
            }
        }

        protected override void OnDetached()
        {
            var layout = Element as Layout;
            if (layout != null && DependencyService.Get<ISoftKeyDetector>().HasSoftKey)
            {
                DeviceDisplay.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
                DisplayOrientationOrFullScreenChanged -= OnDisplayOrientationOrFullScreenChanged;
            }
        }

        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs newDisplayInfos)
        {
            CurrentUiOrientation = ((SafeAreaService) DependencyService.Get<ISafeAreaService>()).DisplayRotationToUiOrientation(newDisplayInfos.DisplayInfo.Rotation);
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(args);
            // Runs for any element property. The setter raises the event only when the full-screen
            // flag really changed, and with no subscribed handler it just stores the value.
            if (DependencyService.Get<IFullscreenService>() != null)
            {
                IsFullScreen = DependencyService.Get<IFullscreenService>().IsFullScreen;
            }
        }

        private void OnDisplayOrientationOrFullScreenChanged(object sender, DisplayInformationArgs displayInfos)
        {
            if (displayInfos.IsFullScreen)
            {
                ComputePadding(displayInfos.UiOrientation);
            }
            else
            {
                ResetPadding();
            }
        }

        /// <summary>
        /// Example: an original padding of (10, 0, 10, 0) becomes (10, 0, 60, 0) in LandscapeRight;
        /// Portrait or any other unlisted orientation restores the original.
        /// </summary>
        private void ComputePadding(UIOrientation uiOrientation)
        {
            if (_element != null)
            {
            
                if (uiOrientation == UIOrientation.LandscapeRight)
                {
                    _element.Padding = new Thickness(_originalPadding.Left, _originalPadding.Top,
                        _originalPadding.Right + 50, _originalPadding.Bottom);
                }
                else if (uiOrientation == UIOrientation.LandscapeLeft)
                {
                    _element.Padding = new Thickness(_originalPadding.Left + 50, _originalPadding.Top,
                        _originalPadding.Right, _originalPadding.Bottom);
                }
                else if (uiOrientation == UIOrientation.PortraitUpsideDown)
                {
                    _element.Padding = new Thickness(_originalPadding.Left, _originalPadding.Top,
                        _originalPadding.Right, _originalPadding.Bottom + 50);
                }
                else
                {
                    ResetPadding();
                }
            }
        }

        /// <summary>
        /// Reached only through the event handler, which is subscribed after _element is set.
        /// </summary>
        private void ResetPadding()
        {
            _element.Padding = _originalPadding;
        }

        private class DisplayInformationArgs: EventArgs
        {
            public UIOrientation UiOrientation { get; set; }
            
            public bool IsFullScreen { get; set; }
        }
    }
}
