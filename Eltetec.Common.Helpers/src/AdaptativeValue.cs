/*
 * Wraps a size written as text, plus an optional multiplier, and converts it implicitly into an
 * int, float, double, Thickness, CornerRadius or GridLength. Each result is scaled through
 * AdaptativeSizeService.Convert with the Bigger reference and the cached ratio. Nothing is parsed
 * at construction; each conversion parses the string again, so a malformed value fails only when
 * the object is converted. Convert is a plain multiplication, so applying the multiplier before
 * scaling (numbers) or after it (structures) gives the same result.
 */
using System.Globalization;

using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public class AdaptativeValue
    {
        /// <summary>
        /// A fixed en-US culture makes the dot the decimal separator whatever the device language,
        /// so "1.5" parses as 1.5 everywhere.
        /// </summary>
        private static readonly CultureInfo Culture = CultureInfo.CreateSpecificCulture("en-US");
        /// <summary>
        /// Only a decimal point and a leading sign are accepted. "-2.5" parses, while "1,000",
        /// "1e3" or text with surrounding spaces throw FormatException.
        /// </summary>
        private const NumberStyles Style = NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign;

        private readonly string _value;
        /// <summary>
        /// Null means no extra factor. Otherwise the parsed value, or each scaled component, is
        /// multiplied by it: "10" with 1.5 and a cached ratio of 2 gives 30.
        /// </summary>
        private readonly double? _multiplier;


        public AdaptativeValue(string value, double? multiplier = null)
        {
            _value = value;
            _multiplier = multiplier;
        }

        /// <summary>
        /// The value is parsed as the double conversion parses it. The cast to int truncates, e.g.
        /// a scaled 12.9 becomes 12.
        /// </summary>
        public static implicit operator int(AdaptativeValue rhs)
        {
            if (rhs._multiplier == null)
            {
                return (int)AdaptativeSizeService.Convert(double.Parse(rhs._value, Style, Culture), AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
            else
            {
                return (int)AdaptativeSizeService.Convert((double.Parse(rhs._value, Style, Culture) * (double)rhs._multiplier),
                    AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
        }

        public static implicit operator float(AdaptativeValue rhs)
        {
            if (rhs._multiplier == null)
            {
                // The text is parsed as float and widened to double, so it is rounded to float
                // precision before scaling and narrowed back to float afterwards.
                return (float)AdaptativeSizeService.Convert(float.Parse(rhs._value, Style, Culture), AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
            else
            {
                return (float)AdaptativeSizeService.Convert((float.Parse(rhs._value, Style, Culture) * (double)rhs._multiplier),
                    AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
        }

        public static implicit operator double(AdaptativeValue rhs)
        {
            if (rhs._multiplier == null)
            {
                return AdaptativeSizeService.Convert(double.Parse(rhs._value, Style, Culture), AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
            else
            {
                return AdaptativeSizeService.Convert(double.Parse(rhs._value, Style, Culture) * (double)rhs._multiplier,
                    AdaptativeSizeService.AdaptativeReference.Bigger, true);
            }
        }

        public static implicit operator Thickness(AdaptativeValue rhs)
        {
            // The string follows the Xamarin.Forms Thickness converter syntax, parsed invariantly;
            // each of the four sides is then scaled on its own by the same ratio.
            var baseValue = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(rhs._value);

            var returnValue = new Thickness(
                AdaptativeSizeService.Convert(baseValue.Left, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.Top, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.Right, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.Bottom, AdaptativeSizeService.AdaptativeReference.Bigger, true));

            return rhs._multiplier == null ? returnValue : returnValue.Multiply((double)rhs._multiplier);
        }

        public static implicit operator CornerRadius(AdaptativeValue rhs)
        {
            var baseValue = (CornerRadius)new CornerRadiusTypeConverter().ConvertFromInvariantString(rhs._value);

            var returnValue = new CornerRadius(
                AdaptativeSizeService.Convert(baseValue.TopLeft, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.TopRight, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.BottomLeft, AdaptativeSizeService.AdaptativeReference.Bigger, true),
                AdaptativeSizeService.Convert(baseValue.BottomRight, AdaptativeSizeService.AdaptativeReference.Bigger, true));

            // Multiply is the CornerRadius extension, which scales all four corners after the
            // ratio has been applied.
            return rhs._multiplier == null ? returnValue : returnValue.Multiply((double)rhs._multiplier);
        }

        public static implicit operator GridLength(AdaptativeValue rhs)
        {
            var baseValue = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(rhs._value);

            // Only Value is scaled and GridUnitType is kept, so a star weight such as 2* is scaled
            // just like an absolute length.
            var returnValue = new GridLength(AdaptativeSizeService.Convert(baseValue.Value, AdaptativeSizeService.AdaptativeReference.Bigger, true), baseValue.GridUnitType);

            return rhs._multiplier == null ? returnValue : returnValue.Multiply((double)rhs._multiplier);
        }
    }
}
