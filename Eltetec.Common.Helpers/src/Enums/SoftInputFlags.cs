using System;

namespace Eltetec.Common.Helpers.Enums
{
    /// <summary>
    /// Each member is a separate bit, so modes combine with |. No member is zero, so default matches no
    /// member.
    /// </summary>
    [Flags]
    public enum SoftInputFlags
    {
        AdjustNothing = 0x00000001,
        AdjustPan = 0x00000002,
        AdjustResize = 0x00000004,
        AdjustUnspecified = 0x00000008,
        IsForwardNavigation = 0x00000010,
        MaskAdjust = 0x00000020,
        MaskState = 0x00000040,
        StateAlwaysHidden = 0x00000080,
        StateAlwaysVisible = 0x00000100,
        StateHidden = 0x00000200,
        StateUnchanged = 0x00000400,
        StateVisible = 0x00000800
    }
}
