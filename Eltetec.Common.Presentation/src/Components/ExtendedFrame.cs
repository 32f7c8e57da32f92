using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Frame without the default shadow, so rounded cards stay flat.
    /// </summary>
    public class ExtendedFrame : Frame
    {
        public ExtendedFrame()
        {
            HasShadow = false;
        }
    }
}
