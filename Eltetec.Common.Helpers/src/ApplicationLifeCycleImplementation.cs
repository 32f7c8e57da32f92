/*
 * Turns Pause and Resume calls into Paused and Resumed events with empty arguments, for any code
 * that subscribes.
 */
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public class ApplicationLifeCycleImplementation : IApplicationLifeCycle
    {
        public event System.EventHandler Paused;
        public event System.EventHandler Resumed;

        public void Pause()
        {
            // With no subscribers, the null-conditional invoke does nothing.
            Paused?.Invoke(this, System.EventArgs.Empty);
        }

        public void Resume()
        {
            Resumed?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
