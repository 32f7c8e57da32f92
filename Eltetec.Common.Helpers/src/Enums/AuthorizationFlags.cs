using System;

namespace Eltetec.Common.Helpers.Enums
{
    /// <summary>
    /// Members are distinct bits. No member is zero, so an unset value matches none of them.
    /// </summary>
    [Flags]
    public enum AuthorizationFlags
    {
        Unknow = 0x00000001,
        None = 0x00000002,
        Camera = 0x00000004,
        Microphone = 0x00000010,

        WriteExternalStorage = 0x00000100,
        ReadExternalStorage = 0x00010000
    }
}
