using System;
using Eltetec.Common.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Common.Presentation.XamlExtension
{
    /// <summary>
    /// XAML {ext:ImageResource name.png}: the embedded image of that name, through
    /// ResourceHandler (the "-hd" variant on dense screens, null when missing). The service
    /// provider is not used and may be null.
    /// </summary>
    [ContentProperty("Source")]
    public class ImageResourceExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            return Source == null ? null : ResourceHandler.GetImageSourceFromResource(Source);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
