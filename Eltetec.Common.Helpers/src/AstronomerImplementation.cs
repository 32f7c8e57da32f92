/*
 * A SegmentImplementation whose Segment client is configured with a different API host; all
 * tracking behaviour is inherited unchanged.
 */
using Segment;

namespace Eltetec.Common.Helpers
{
    public class AstronomerImplementation : SegmentImplementation
    {
        private static Config GetConfig()
        {
            Config config = new Config();
            config.SetHost("https://api.astronomer.io");
            return config;
        }

        public AstronomerImplementation(string key) : base(key, GetConfig())
        {

        }
    }
}
