/*
 * Overwrites in place every char that char.IsDigit rejects and returns the same builder; e.g.
 * "1-2a" with '0' becomes "1020".
 */
using System.Text;

namespace Eltetec.Common.Helpers.Extensions
{
    public static class StringBuilderExtension
    {
        public static StringBuilder ReplaceNonDigit(this StringBuilder sb, char newValue)
        {
            char c;
            for (var i = 0; i < sb.Length; i++)
            {
                c = sb[i];
                if (!char.IsDigit(c))
                    sb[i] = newValue;
            }

            return sb;
        }
    }
}
