using Android.App;
using Android.Views;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Enums;
using System;

namespace Eltetec.Common.Platform.Droid.Services
{
    /// <summary>
    /// Sets the soft-input mode of the main window. Init must be called with the activity before
    /// either setter runs.
    /// </summary>
    public class SoftKeyboardService : ISoftKeyboardService
    {
        private Activity _mainActivity;
        /// <summary>
        /// Reset restores pan, not whatever mode the manifest declares.
        /// </summary>
        private const SoftInput DefaultSoftInput = SoftInput.AdjustPan;

        public bool HideKeyboardOnFocusLoss { get; set; }


        public SoftKeyboardService()
        {
        }

        public void Init(Activity mainActivity)
        {
            _mainActivity = mainActivity;
        }

        /// <summary>
        /// ORs together the Android value of every flag set in mode, e.g. State_hidden |
        /// Adjust_resize becomes StateHidden | AdjustResize. With no flags set, StateUnspecified is
        /// applied.
        /// </summary>
        public void SetSoftInputMode(SoftInputFlags mode)
        {
            bool isFirstFlag = false;
            var modeFlag = SoftInput.StateUnspecified;

            foreach (SoftInputFlags flag in Enum.GetValues(typeof(SoftInputFlags)))
            {
                if (!mode.HasFlag(flag))
                    continue;

                // The first matching flag replaces StateUnspecified, and later ones are ORed in.
                if (isFirstFlag)
                {
                    modeFlag = modeFlag |= ToAndroidSoftInput(flag);
                    continue;
                }

                isFirstFlag = true;
                modeFlag = ToAndroidSoftInput(flag);
            }

            _mainActivity.Window.SetSoftInputMode(modeFlag);
        }

        public void ResetSoftInputMode()
        {
            _mainActivity.Window.SetSoftInputMode(DefaultSoftInput);
        }

        /// <summary>
        /// An unmapped value throws instead of being silently dropped.
        /// </summary>
        private SoftInput ToAndroidSoftInput(SoftInputFlags flag)
        {
            switch (flag)
            {
                case SoftInputFlags.State_visible:
                    return SoftInput.StateVisible;
                case SoftInputFlags.State_hidden:
                    return SoftInput.StateHidden;
                case SoftInputFlags.State_always_visible:
                    return SoftInput.StateAlwaysVisible;
                case SoftInputFlags.State_always_hidden:
                    return SoftInput.StateAlwaysHidden;
                case SoftInputFlags.Adjust_resize:
                    return SoftInput.AdjustResize;
                case SoftInputFlags.Adjust_pan:
                    return SoftInput.AdjustPan;
                case SoftInputFlags.Adjust_nothing:
                    return SoftInput.AdjustNothing;
                case SoftInputFlags.Adjust_unspecified:
                    return SoftInput.AdjustUnspecified;
                case SoftInputFlags.Mask_state:
                    return SoftInput.MaskState;
                case SoftInputFlags.Mask_adjust:
                    return SoftInput.MaskAdjust;
                case SoftInputFlags.Is_forward_nav:
                    return SoftInput.IsForwardNavigation;
                case SoftInputFlags.State_unchanged:
                    return SoftInput.StateUnchanged;
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}
