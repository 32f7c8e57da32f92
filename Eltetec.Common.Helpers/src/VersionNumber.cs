/*
 * Parses a dotted version such as "1.4.2" into integer parts and orders versions part by part,
 * padding the shorter one with zeros. So "1.2" equals "1.2.0", and "1.10" is above "1.9". The four
 * comparison operators all delegate to CompareTo.
 */
using System;
using System.Linq;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    /// <summary>
    /// Dotted version number ("1.4.2"), compared part by part; missing parts count as 0.
    /// </summary>
    public class VersionNumber : IComparable<VersionNumber>
    {
        private readonly int[] _parts;

        /// <summary>
        /// The running app's version, as the platform's IVersionService reports it.
        /// </summary>
        public static VersionNumber Current => DependencyService.Get<IVersionService>().GetCurrent();

        public string VersionString => string.Join(".", _parts);

        public VersionNumber(string version)
        {
            // Every part must be an integer: "1.2-beta" or an empty part, as in "1..2", makes
            // int.Parse throw FormatException, and a null version throws before any splitting.
            _parts = version.Split('.').Select(int.Parse).ToArray();
        }

        public static VersionNumber Parse(string version) => new VersionNumber(version);

        public int CompareTo(VersionNumber other)
        {
            // The loop runs to the longer length; comparing "2.0" with "2.0.1", the third step
            // compares 0 with 1 and returns a negative result.
            for (var i = 0; i < Math.Max(_parts.Length, other._parts.Length); i++)
            {
                var difference = (i < _parts.Length ? _parts[i] : 0).CompareTo(i < other._parts.Length ? other._parts[i] : 0);
                if (difference != 0)
                {
                    return difference;
                }
            }
            return 0;
        }

        public override string ToString() => VersionString;

        public static bool operator <(VersionNumber a, VersionNumber b) => a.CompareTo(b) < 0;
        public static bool operator >(VersionNumber a, VersionNumber b) => a.CompareTo(b) > 0;
        public static bool operator <=(VersionNumber a, VersionNumber b) => a.CompareTo(b) <= 0;
        public static bool operator >=(VersionNumber a, VersionNumber b) => a.CompareTo(b) >= 0;
    }
}
