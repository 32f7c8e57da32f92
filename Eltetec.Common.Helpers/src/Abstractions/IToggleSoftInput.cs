namespace Eltetec.Common.Helpers.Abstractions
{
    /// <summary>
    /// Shows or Hide the virtual keyboard
    /// </summary>
    public interface IToggleSoftInput
    {
        /// <summary>
        /// No target state is passed, so the result depends on current keyboard visibility.
        /// </summary>
        void Toggle();
    }
}
