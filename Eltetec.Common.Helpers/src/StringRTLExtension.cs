/*
 * Returns true when any single character of str falls in one of the listed Unicode ranges or code
 * points; a null str throws.
 */
using System.Text.RegularExpressions;

namespace Eltetec.Common.Helpers
{
    public static class StringRTLExtension
    {
        public static bool IsRTL(this string str)
        {
            return Regex.IsMatch(str, @"[\u0590-\u07ff\u200f\u202b\u202e\ufb1d-\ufdfd\ufe70-\ufefc]");
        }
    }
}
