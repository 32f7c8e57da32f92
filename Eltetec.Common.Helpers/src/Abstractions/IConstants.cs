/*
 * Defines a two-member Region enum and a contract exposing two key strings and a Region-to-domain
 * string map.
 */
using System.Collections.Generic;

namespace Eltetec.Common.Helpers.Abstractions
{
    
    public enum Region
    {
        EU,
        US
    }
    
    public interface IConstants
    {
        string SentryKey { get; }
        string AmplitudeKey { get; }
        Dictionary<Region, string> Domains { get; }
    }
}
