/*
 * Sets the soft input mode from SoftInputFlags, resets it, and toggles hiding the keyboard on
 * focus loss.
 */
using Eltetec.Common.Helpers.Enums;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface ISoftKeyboardService
    {
        void SetSoftInputMode(SoftInputFlags mode);

        void ResetSoftInputMode();

        bool HideKeyboardOnFocusLoss { get; set; }
    }
}
