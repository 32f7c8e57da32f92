namespace Eltetec.Common.Presentation.Converters
{
    /// <summary>
    /// Reads the "trueValue:falseValue" parameter of the switch converters.
    /// </summary>
    static class SwitchParameter
    {
        /// <summary>
        /// The part before the first ':' when value is true, the rest otherwise; a value that is
        /// not a bool counts as false. Example: (true, "BoldLabel:NormalLabel") gives "BoldLabel".
        /// </summary>
        public static string Pick(object value, object parameter)
        {
            var parts = ((string)parameter).Split(new[] { ':' }, 2);
            return value is bool b && b ? parts[0] : parts[1];
        }
    }
}
