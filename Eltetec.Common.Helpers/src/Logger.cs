/*
 * Writes debug messages to System.Diagnostics.Trace, optionally gated by caller-defined bit flags
 * held in one static int. The flag overload checks the mask and passes on the compiler-supplied
 * caller details, so the printed location is the original call site, not this class.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Eltetec.Common.Helpers
{
    public static class Logger
    {
        private static int _logFlags = 0;

        /// <summary>
        /// Enabled when the AND of mask and flag is positive: mask 0b0101 with flag 0b0110 gives
        /// 0b0100, so the flag counts as enabled.
        /// </summary>
        public static bool IsEnabled(int flag)
        {
            return (_logFlags & flag) > 0;
        }

        public static void EnableLog(int flag)
        {
            _logFlags |= flag;
        }

        public static void DisableLog(int flag)
        {
            _logFlags &= ~flag;
        }
        
        public static void Debug(int flag,string message,bool info = false,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (IsEnabled(flag))
            {
                Debug(message, info, memberName, sourceFilePath, sourceLineNumber);
            }
        }
        
        public static void Debug(string message, bool info = false, 
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (info)
            {
                // With info, the message gets a prefix of local time, caller file name without
                // extension, member and line, as in "time - Page.OnAppearing():42: message".
                message = DateTime.Now + " - " + Path.GetFileNameWithoutExtension(sourceFilePath) + "." + memberName + "():" + sourceLineNumber + ": " + message;
            }
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
