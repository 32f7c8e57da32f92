using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Gives a disabled button the text colour of ButtonExtension.DisabledTextColor; the platform
    /// effect is exported as "DisabledTextColorEffect" in the "Recruiter" resolution group.
    /// </summary>
    public class DisabledTextColorEffect : RoutingEffect
    {
        public DisabledTextColorEffect() : base("Recruiter.DisabledTextColorEffect")
        {
        }
    }
}
