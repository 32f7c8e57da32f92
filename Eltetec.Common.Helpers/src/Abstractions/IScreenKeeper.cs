/*
 * Declares a pair of methods to turn keep-screen-on behaviour on and off.
 */
namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IScreenKeeper
    {
        void EnableKeepScreenOn();

        void DisableKeepScreenOn();
    }
}
