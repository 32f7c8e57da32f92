/*
 * Exercises the shared presentation components one by one on the Android host: list views that
 * follow their source, the "true:false" switch converters, the XAML extensions, content switching,
 * back-button handling, page pause events, proportional positions, web view CSS, video thumbnails
 * and state animations. Each test gets a fresh host and a new UiApp as Application.Current from
 * the constructor. Work that must happen on the UI thread goes through the OnMain helpers, which
 * block until the main thread has run it. Image results are compared as text read from their
 * streams against the test assembly's embedded image resources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AndroidHost;
using Eltetec.Common.Business.Localization;
using Eltetec.Common.Entities;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.Animations;
using Eltetec.Common.Presentation.Components;
using Eltetec.Common.Presentation.Converters;
using Eltetec.Common.Presentation.ViewModels;
using ViewState = Eltetec.Common.Presentation.Animations.ViewState;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace Eltetec.Recruiter.Tests.CommonUi
{
    /// <summary>
    /// The 006 rules the screens rest on: lists that follow their items, the "true:false" switch
    /// converters, the XAML extensions reading images and translations, and the components and
    /// state animations that views and pages are built with.
    /// </summary>
    public class CommonUiTests
    {
        /// <summary>
        /// Declared in the test assembly, so the test assembly is the resource assembly.
        /// </summary>
        private class UiApp : Application
        {
        }

        /// <summary>
        /// View model whose only job is to count ApplicationPaused calls; the page pause test reads
        /// Paused to see which model got the event.
        /// </summary>
        private class CountingViewModel : PageViewModel
        {
            public int Paused;

            /// <summary>
            /// Passed null for its base argument; the pause test needs nothing else from the base
            /// class.
            /// </summary>
            public CountingViewModel() : base(null)
            {
            }

            public override void ApplicationPaused(object sender, EventArgs e) => Paused++;
        }

        /// <summary>
        /// Video controller with fixed answers: always ready, 30 long, 320 by 180, and a thumbnail
        /// from a file image source; every other call does nothing.
        /// </summary>
        private class ThumbController : IVideoController
        {
            public void Start() { }
            public void Pause() { }
            public bool IsReady() => true;
            public void Load(string path) { }
            public ImageSource GenerateThumbImage() => ImageSource.FromFile("thumb.png");
            public float GetDuration() => 30;
            public VideoSurfaceHolder GetSurface() => null;
            public void SetSurface(VideoSurfaceHolder holder) { }
            public void Seek(float time) { }
            public Size GetVideoSize() => new Size(320, 180);
        }

        private readonly Host _host;

        public CommonUiTests()
        {
            // xUnit creates the class again for each test, so every test starts on a new host with
            // density off and a new application whose resources it may replace.
            _host = Host.Setup(Path.Combine(Domain.DomainApp.NewFolder(), "properties.json"));
            HostDensityHelper.HighDensity = false;
            Application.Current = new UiApp();
        }

        /// <summary>
        /// Runs read on the host's main thread and blocks until its value is available; an
        /// exception thrown inside comes back wrapped when Result is read.
        /// </summary>
        private T OnMain<T>(Func<T> read) => _host.MainThread.Invoke(() => Task.FromResult(read())).Result;

        /// <summary>
        /// Blocks until the action has run on the main thread.
        /// </summary>
        private void OnMain(Action action) => _host.MainThread.Invoke(action).Wait();

        /// <summary>
        /// Reads a StreamImageSource to text so two images can be compared by content; any other
        /// ImageSource type makes the cast throw.
        /// </summary>
        private static string ImageText(object source)
        {
            using (var stream = ((StreamImageSource)source).Stream(default).Result)
                return new StreamReader(stream).ReadToEnd();
        }

        private static string ResourceText(string image)
        {
            // Embedded resource names are the images folder's dotted path plus the file name; an
            // unknown name gives a null stream and ReadToEnd fails.
            using (var stream = typeof(CommonUiTests).Assembly.GetManifestResourceStream("Eltetec.Recruiter.Tests.Resources.Images." + image))
                return new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void SimpleListViewFollowsItsItems()
        {
            var items = new ObservableCollection<string> { "a", "b" };
            var list = new SimpleListView { ItemsSource = items, ItemTemplate = new DataTemplate(typeof(ContentView)) };

            // Trace: "a","b" becomes "a","c","b" after the insert and "c","b" after the removal;
            // the children must follow each change in order.
            items.Insert(1, "c");
            items.RemoveAt(0);

            Assert.Equal(new object[] { "c", "b" }, list.Children.Select(child => child.BindingContext));
            // GetView finds the child bound to an item and gives null for an item no longer in the
            // list.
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
                    // TabIndex is bound to Value only so the value each child gets can be read
                    // back as an int.
                    child.SetBinding(VisualElement.TabIndexProperty, "Value");
                    return child;
                })
            };

            // With no ItemsSource the count alone makes children, each with its index as Value: 3
            // gives 0, 1 and 2, and lowering the count to 1 drops the others.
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
            // The current culture is switched to French, which writes decimals with a comma, and
            // restored in finally so later tests are not affected.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                // Every switch converter splits its parameter at the colon: true takes the left
                // part and false the right, so "0.8:1" gives 0.8 for true and 1 for false.
                Assert.Same(bold, new StaticResourceSwitchConverter().Convert(true, typeof(Style), "BoldLabel:NormalLabel", culture));
                Assert.Same(normal, new StaticResourceSwitchConverter().Convert(false, typeof(Style), "BoldLabel:NormalLabel", culture));
                Assert.Equal(0.8, new BoolToNumberConverter().Convert(true, typeof(double), "0.8:1", culture));
                Assert.Equal(1.0, new BoolToNumberConverter().Convert(false, typeof(double), "0.8:1", culture));
                Assert.Equal(Color.FromHex("#f2f3f7"), new BoolToColorConverter().Convert(true, typeof(Color), "#f2f3f7:White", culture));
                Assert.Equal(Color.White, new BoolToColorConverter().Convert(false, typeof(Color), "#f2f3f7:White", culture));
                // The image switch gives an image loaded from the embedded resource named by the
                // chosen part.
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
            // Current is set by reflection on the manager, so translations come from this one
            // model holding a single key.
            typeof(LocalizationManager).GetProperty(nameof(LocalizationManager.Current)).SetValue(manager, new LocalizationModel(localization));
            // Registered through DependencyService as the ILocalizationManager for the translation
            // extension in the XAML below.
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
            // A key missing from the translations gives an empty string rather than the key.
            Assert.Equal("", ((Label)layout.Children[2]).Text);
        }

        [Fact]
        public void ContentSwitchViewKeepsItsContentWhenTheValueTurnsNull()
        {
            var view = new ContentSwitchView { ContentTrue = new DataTemplate(typeof(Label)), ContentFalse = new DataTemplate(typeof(Button)) };

            view.TestValue = false;
            // Setting the value to null after false must leave the Button built for false in
            // place.
            view.TestValue = null;

            Assert.IsType<Button>(view.Content);
        }

        [Fact]
        public void ContentSelectorViewPassesOverAnEntryWithoutValue()
        {
            var view = new ContentSelectorView();
            // The first entry has no Value, so selecting "b" has to skip it and use the Button
            // template.
            view.Contents.Add(new DataTemplateSwitch { Template = new DataTemplate(typeof(Label)) });
            view.Contents.Add(new DataTemplateSwitch { Value = "b", Template = new DataTemplate(typeof(Button)) });

            view.TestValue = "b";

            Assert.IsType<Button>(view.Content);
        }

        [Fact]
        public void RefreshTextKeepsTheDelegateItIsGiven()
        {
            var view = new ContentView();
            RefreshText.EventFired fired = v => { };

            // RefreshText keeps the very delegate instance given, checked by reference.
            RefreshText.SetEvent(view, fired);

            Assert.Same(fired, RefreshText.GetEvent(view));
        }

        [Fact]
        public void BackButtonRunsTheViewsCurrentCommandOnly()
        {
            var ran = new List<string>();
            var panel = new ContentView { IsVisible = false };
            var page = new FullScreenNavigationPage(new ContentPage { Content = panel });
            // The page's back stack gets one handler, which is used only when no visible view has
            // a back command.
            page.IncrementBackStack((sender, e) => ran.Add("popup"));
            // This command is replaced before any back press, so it must never run.
            panel.SetValue(FullScreenNavigationPage.BackButtonCommandProperty, new Command(() => ran.Add("old")));
            panel.IsVisible = true;

            panel.SetValue(FullScreenNavigationPage.BackButtonCommandProperty, new Command(() => ran.Add("new")));
            // Trace: the visible panel's new command runs alone; after the command is cleared the
            // second press falls to the back-stack handler; once the panel is hidden the third
            // press adds nothing.
            page.SendBackButtonPressed();
            panel.SetValue(FullScreenNavigationPage.BackButtonCommandProperty, null);
            page.SendBackButtonPressed();
            panel.IsVisible = false;
            page.SendBackButtonPressed();

            Assert.Equal(new[] { "new", "popup" }, ran);
        }

        [Fact]
        public void APageHandsThePauseToItsNewViewModelOnly()
        {
            var lifeCycle = new ApplicationLifeCycleImplementation();
            DependencyService.RegisterSingleton<IApplicationLifeCycle>(lifeCycle);
            var first = new CountingViewModel();
            var second = new CountingViewModel();
            var page = new AdvancedContentPage { BindingContext = first };

            // Swapping the binding context must move the pause subscription to the new model, so
            // the following Pause reaches the second model only.
            page.BindingContext = second;
            lifeCycle.Pause();

            Assert.Equal((0, 1), (first.Paused, second.Paused));
        }

        [Fact]
        public void ProportionalPositionsFollowTheContainersSize()
        {
            var container = new AbsoluteLayout();
            var element = new BoxView();
            OnMain(() =>
            {
                TranslateAnimation.SetStartProportionalTo(element, container);
                TranslateAnimation.SetStopProportionalTo(element, container);
                // Proportional positions in a 400 by 800 container: start 0.5 and 0.25 give 200
                // and 200, stop 0 and 1 give 0 and 800; sizes stay 0.
                TranslateAnimation.SetStartPositionProportional(element, new Rectangle(0.5, 0.25, 0, 0));
                TranslateAnimation.SetStopPositionProportional(element, new Rectangle(0, 1, 0, 0));
            });

            OnMain(() => container.Layout(new Rectangle(0, 0, 400, 800)));
            // Flush lets work queued on the main thread by the layout finish before the positions
            // are read.
            _host.MainThread.Flush();

            Assert.Equal((new Rectangle(200, 200, 0, 0), new Rectangle(0, 800, 0, 0)),
                OnMain(() => (TranslateAnimation.GetStartPosition(element), TranslateAnimation.GetStopPosition(element))));
        }

        [Fact]
        public void WebViewCssTakesNumbersWithADecimalPoint()
        {
            // TextOpacity is 0.5 while the culture is French; the CSS built for the web view must
            // still contain 0.5 with a decimal point, not a comma.
            Application.Current.Resources = new ResourceDictionary { { "TextOpacity", 0.5 } };
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                var web = new TransparentWebView { CSSFile = "webview.css", HTML = "<p>News</p>" };

                Assert.Contains("p { opacity: 0.5; }", ((HtmlWebViewSource)web.Source).Html);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void VideoViewThumbnailComesFromTheNewControllerOnTheMainThread()
        {
            var view = new VideoView();
            var thumbs = new List<(ImageSource, bool)>();
            // Records every ThumbImage change with whether it happened on the main thread; the
            // list is locked because changes may arrive from another thread.
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(VideoView.ThumbImage))
                    lock (thumbs)
                        thumbs.Add((view.ThumbImage, _host.MainThread.IsCurrent));
            };

            // Setting Controller must lead to a thumbnail from the new controller, which is waited
            // for up to 5 seconds.
            OnMain(() => view.Controller = new ThumbController());

            Assert.True(SpinWait.SpinUntil(() => { lock (thumbs) return thumbs.Any(t => t.Item1 != null); }, 5000), "no thumbnail");
            lock (thumbs)
                Assert.All(thumbs, t => Assert.True(t.Item2));
        }

        [Fact]
        public void StateAnimationAutoPlaysOnTheMainThread()
        {
            var label = new Label();
            var onMain = new List<bool>();
            OnMain(() =>
            {
                // The handler is attached before the states are set, so the default state's
                // opacity counts as the first of three changes.
                label.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Label.Opacity))
                        lock (onMain)
                            onMain.Add(_host.MainThread.IsCurrent);
                };
                // Three states with opacities 0.2, 0.4 and 0.6, the first marked default; played
                // once and automatically, they must end at 0.6.
                StateAnimation.SetStates(label, new AnimationStates { new ViewState { Default = true, Opacity = 0.2 }, new ViewState { Opacity = 0.4 }, new ViewState { Opacity = 0.6 } });
                StateAnimation.SetPlayOnce(label, true);
                StateAnimation.SetAutoPlay(label, true);
            });

            // The opacity is read on the main thread and polled for up to 5 seconds.
            Assert.True(SpinWait.SpinUntil(() => OnMain(() => label.Opacity) == 0.6, 5000), "not played");
            lock (onMain)
                Assert.Equal(new[] { true, true, true }, onMain);
        }

        [Fact]
        public void StateAnimationAnimatesAPage()
        {
            var page = new ContentPage();

            // A page can be animated like a view: the 0.05 second transition must finish within 5
            // seconds and leave opacity at 0.5.
            OnMain(() => StateAnimation.SetCurrentState(page, new ViewState { Opacity = 0.5, TransitionToDuration = 0.05 }));

            Assert.True(OnMain(() => StateAnimation.GetCurrentAnimationTask(page)).Wait(5000));
            Assert.Equal(0.5, OnMain(() => page.Opacity));
        }

        [Fact]
        public void StateAnimationGivesEachElementItsOwnStates()
        {
            var first = new Label();
            var second = new Label();

            // Adding to one element's states must not show up in another's; each element has its
            // own collection.
            StateAnimation.GetStates(first).Add(new ViewState { Key = "shown" });

            Assert.Empty(StateAnimation.GetStates(second));
        }

        [Fact]
        public void StateAnimationKeepsTheTextOfTheLastState()
        {
            var label = new Label();

            OnMain(() =>
            {
                StateAnimation.SetCurrentState(label, new ViewState { Text = "leaving", TransitionToDuration = 0.05 });
                // The second state is set while the first's 0.05 second transition may still run;
                // after the 300 ms wait the text must be the second state's.
                StateAnimation.SetCurrentState(label, new ViewState { Text = "shown" });
            });
            Thread.Sleep(300);

            Assert.Equal("shown", OnMain(() => label.Text));
        }
    }
}
