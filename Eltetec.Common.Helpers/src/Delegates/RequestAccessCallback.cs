/*
 * Declares a callback that receives whether access was granted as a boolean.
 */
namespace Eltetec.Common.Helpers.Delegates
{
    public delegate void RequestAccessCallback(bool accessGranted);
}
