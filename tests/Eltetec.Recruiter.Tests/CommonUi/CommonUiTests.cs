using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using AndroidHost;
using Eltetec.Common.Business.Localization;
using Eltetec.Common.Entities;
using Eltetec.Common.Presentation.Components;
using Eltetec.Common.Presentation.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace Eltetec.Recruiter.Tests.CommonUi
{
    /// <summary>
    /// The 006 rules the screens rest on: lists that follow their items, the "true:false" switch
    /// converters, and the XAML extensions reading images and translations.
    /// </summary>
    public class CommonUiTests
    {
        /// <summary>
        /// Declared in the test assembly, so the test assembly is the resource assembly.
        /// </summary>
        private class UiApp : Application
        {
        }

        public CommonUiTests()
        {
            Host.Setup(Path.Combine(Domain.DomainApp.NewFolder(), "properties.json"));
            HostDensityHelper.HighDensity = false;
            Application.Current = new UiApp();
        }

        private static string ImageText(object source)
        {
            using (var stream = ((StreamImageSource)source).Stream(default).Result)
                return new StreamReader(stream).ReadToEnd();
        }

        private static string ResourceText(string image)
        {
            using (var stream = typeof(CommonUiTests).Assembly.GetManifestResourceStream("Eltetec.Recruiter.Tests.Resources.Images." + image))
                return new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void SimpleListViewFollowsItsItems()
        {
            var items = new ObservableCollection<string> { "a", "b" };
            var list = new SimpleListView { ItemsSource = items, ItemTemplate = new DataTemplate(typeof(ContentView)) };

            items.Insert(1, "c");
            items.RemoveAt(0);

            Assert.Equal(new object[] { "c", "b" }, list.Children.Select(child => child.BindingContext));
            Assert.Same(list.Children[1], list.GetView("b"));
            Assert.Null(list.GetView("a"));
            items.Clear();
            Assert.Empty(list.Children);
        }

        [Fact]
        public void SimpleListViewIterationCountGivesEachChildItsIndexAsValue()
        {
            var list = new SimpleListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var child = new ContentView();
                    child.SetBinding(VisualElement.TabIndexProperty, "Value");
                    return child;
                })
            };

            list.IterationCount = 3;
            Assert.Equal(new[] { 0, 1, 2 }, list.Children.Select(child => child.TabIndex));
            list.IterationCount = 1;
            Assert.Single(list.Children);
        }

        [Fact]
        public void SwitchConvertersPickByTheirTrueFalseParameter()
        {
            var bold = new Style(typeof(Label));
            var normal = new Style(typeof(Label));
            Application.Current.Resources = new ResourceDictionary { { "BoldLabel", bold }, { "NormalLabel", normal } };
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.Same(bold, new StaticResourceSwitchConverter().Convert(true, typeof(Style), "BoldLabel:NormalLabel", culture));
                Assert.Same(normal, new StaticResourceSwitchConverter().Convert(false, typeof(Style), "BoldLabel:NormalLabel", culture));
                Assert.Equal(0.8, new BoolToNumberConverter().Convert(true, typeof(double), "0.8:1", culture));
                Assert.Equal(1.0, new BoolToNumberConverter().Convert(false, typeof(double), "0.8:1", culture));
                Assert.Equal(Color.FromHex("#f2f3f7"), new BoolToColorConverter().Convert(true, typeof(Color), "#f2f3f7:White", culture));
                Assert.Equal(Color.White, new BoolToColorConverter().Convert(false, typeof(Color), "#f2f3f7:White", culture));
                Assert.Equal(ResourceText("flat.png"), ImageText(new ImageResourceSwitchConverter().Convert(true, typeof(ImageSource), "flat.png:icon.png", culture)));
                Assert.Equal(ResourceText("icon.png"), ImageText(new ImageResourceSwitchConverter().Convert(false, typeof(ImageSource), "flat.png:icon.png", culture)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void XamlExtensionsGiveWhatTheResourcesHold()
        {
            var localization = new LocalizationEntity("en-GB");
            localization.Keys["login.title"] = "Sign in";
            var manager = new LocalizationManager();
            typeof(LocalizationManager).GetProperty(nameof(LocalizationManager.Current)).SetValue(manager, new LocalizationModel(localization));
            DependencyService.RegisterSingleton<ILocalizationManager>(manager);

            var layout = new StackLayout().LoadFromXaml(
                "<StackLayout xmlns=\"http://xamarin.com/schemas/2014/forms\" " +
                "xmlns:ext=\"clr-namespace:Eltetec.Common.Presentation.XamlExtension;assembly=Eltetec.Common.Presentation\">" +
                "<Image Source=\"{ext:ImageResource flat.png}\" />" +
                "<Label Text=\"{ext:Translation login.title}\" />" +
                "<Label Text=\"{ext:Translation Key=login.unknown}\" />" +
                "</StackLayout>");

            Assert.Equal(ResourceText("flat.png"), ImageText(((Image)layout.Children[0]).Source));
            Assert.Equal("Sign in", ((Label)layout.Children[1]).Text);
            Assert.Equal("", ((Label)layout.Children[2]).Text);
        }
    }
}
