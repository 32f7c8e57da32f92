/*
 * Exposes the current Region, a change event carrying a Region, an asynchronous SwitchRegion, and
 * callbacks for a completed change or a failure.
 */
using System;
using System.Threading.Tasks;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IRegionService
    {
        Region CurrentRegion { get; }

        event EventHandler<Region> RegionChangedHandler;

        Task SwitchRegion(Region newRegion);
        void OnRegionChanged(Region newRegion);
        void OnRegionChangedError(Exception exception);
    }
}
