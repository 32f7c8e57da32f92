/*
 * Sets the soft input mode of one activity's window from shared SoftInputFlags values. Init must
 * be called with that activity before SetSoftInputMode or ResetSoftInputMode, since both act on
 * its stored window. ResetSoftInputMode puts back AdjustPan, and HideKeyboardOnFocusLoss is only
 * stored here.
 */
using Android.App;
using Android.Views;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Helpers.Enums;
using System;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class SoftKeyboardService : ISoftKeyboardService
    {
        private Activity _mainActivity;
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
        /// ORs together the Android value of every flag set in mode, e.g. StateHidden | AdjustResize
        /// becomes SoftInput.StateHidden | SoftInput.AdjustResize. With no flags set,
        /// StateUnspecified is applied.
        /// </summary>
        public void SetSoftInputMode(SoftInputFlags mode)
        {
            // The flag lets the first set flag replace the StateUnspecified start value, while
            // each later one is ORed in.
            bool hasFirstFlag = false;
            var modeFlag = SoftInput.StateUnspecified;

            // Every defined enum value is tested; if SoftInputFlags has a member equal to zero,
            // HasFlag reports it as set for any mode.
            foreach (SoftInputFlags flag in Enum.GetValues(typeof(SoftInputFlags)))
            {
                if (!mode.HasFlag(flag))
                    continue;

                if (hasFirstFlag)
                {
                    modeFlag |= ToAndroidSoftInput(flag);
                    continue;
                }

                hasFirstFlag = true;
                modeFlag = ToAndroidSoftInput(flag);
            }

            // The combined value replaces the window's whole soft input mode.
            _mainActivity.Window.SetSoftInputMode(modeFlag);
        }

        public void ResetSoftInputMode()
        {
            _mainActivity.Window.SetSoftInputMode(DefaultSoftInput);
        }

        /// <summary>
        /// Maps one shared flag to the Android value of the same name.
        /// </summary>
        private SoftInput ToAndroidSoftInput(SoftInputFlags flag)
        {
            switch (flag)
            {
                case SoftInputFlags.StateVisible:
                    return SoftInput.StateVisible;
                case SoftInputFlags.StateHidden:
                    return SoftInput.StateHidden;
                case SoftInputFlags.StateAlwaysVisible:
                    return SoftInput.StateAlwaysVisible;
                case SoftInputFlags.StateAlwaysHidden:
                    return SoftInput.StateAlwaysHidden;
                case SoftInputFlags.AdjustResize:
                    return SoftInput.AdjustResize;
                case SoftInputFlags.AdjustPan:
                    return SoftInput.AdjustPan;
                case SoftInputFlags.AdjustNothing:
                    return SoftInput.AdjustNothing;
                case SoftInputFlags.AdjustUnspecified:
                    return SoftInput.AdjustUnspecified;
                case SoftInputFlags.MaskState:
                    return SoftInput.MaskState;
                case SoftInputFlags.MaskAdjust:
                    return SoftInput.MaskAdjust;
                case SoftInputFlags.IsForwardNavigation:
                    return SoftInput.IsForwardNavigation;
                case SoftInputFlags.StateUnchanged:
                    return SoftInput.StateUnchanged;
            }

            // Reached by any value not listed above, so a set flag without a mapping makes
            // SetSoftInputMode throw.
            throw new ArgumentOutOfRangeException();
        }
    }
}
