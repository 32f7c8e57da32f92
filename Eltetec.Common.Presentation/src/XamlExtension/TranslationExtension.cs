using System;
using Eltetec.Common.Business.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Eltetec.Common.Presentation.XamlExtension
{
    /// <summary>
    /// XAML {ext:Translation Key=some.key}: the text of that key from the application's
    /// ILocalizationManager ("" for an unknown key). It is read once, when the XAML loads.
    /// </summary>
    [ContentProperty("Key")]
    public class TranslationExtension : IMarkupExtension<string>
    {
        public string Key { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return DependencyService.Get<ILocalizationManager>().Localize(Key);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
