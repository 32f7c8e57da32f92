/*
 * Switches region optimistically: SwitchRegion sets CurrentRegion and raises RegionChangedHandler
 * at once. It then waits until platform code reports success through OnRegionChanged or failure
 * through OnRegionChangedError.
 */
using System;
using System.Threading.Tasks;
using Eltetec.Common.Helpers.Abstractions;

namespace Eltetec.Common.Helpers
{
    public class RegionService : IRegionService
    {
        TaskCompletionSource<Region> source;
        
        public event EventHandler<Region> RegionChangedHandler;

        public async Task SwitchRegion(Region newRegion)
        {
            // A switch still waiting for the platform ends here, replaced by this one.
            source?.TrySetResult(CurrentRegion);
            source = new TaskCompletionSource<Region>();
            var oldRegion = CurrentRegion;
            CurrentRegion = newRegion;
            // Needs at least one subscriber, since the event is invoked without a null check.
            RegionChangedHandler.Invoke(this, newRegion);
            try
            {
                await source.Task;
            }
            catch
            {
                // On a reported error the previous region is restored and the exception stops
                // here, so SwitchRegion still completes normally.
                CurrentRegion = oldRegion;
            }
        }

        public void OnRegionChanged(Region newRegion)
        {
            // Its region argument does not change CurrentRegion. A second call for the same switch
            // throws, because the task is already completed.
            source?.SetResult(newRegion);
        }

        public void OnRegionChangedError(Exception exception)
        {
            source?.SetException(exception);
        }

        public Region CurrentRegion { get; set; }
    }
}
