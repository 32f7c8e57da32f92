/*
 * A navigation bar view whose title, left button and right buttons are set through bindable
 * properties and copied into containers declared in its XAML. A string title becomes a centred
 * semibold Label, reusing the existing one, while a View title is shown as it is. Right buttons
 * are mirrored from an observable collection into a layout as items are added or removed. The back
 * tap raises BackButtonPressedHandler when it has a subscriber and otherwise pops the current page
 * from the navigation stack.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Eltetec.Common.Presentation.ViewModels;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public partial class NavigationBar : ContentView
    {
        public delegate void BackButtonPressed();
        public event BackButtonPressed BackButtonPressedHandler;

        #region Title
        /// <summary>
        /// Accepts a string or a View; any other value, including null, leaves the current title
        /// content unchanged.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(object), typeof(NavigationBar), null, BindingMode.OneWay, null, TitlePropertyPropertyChanged);
        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        #endregion
        #region RightButtons
        public static readonly BindableProperty RightButtonsProperty = BindableProperty.Create("RightButtons", typeof(ObservableCollection<View>), typeof(NavigationBar), null, BindingMode.OneWay, null, null);
        public ObservableCollection<View> RightButtons
        {
            get { return (ObservableCollection<View>)GetValue(RightButtonsProperty); }
            set { SetValue(RightButtonsProperty, value); }
        }
        #endregion
        #region LeftButtons
        public static readonly BindableProperty LeftButtonProperty = BindableProperty.Create("LeftButtons", typeof(View), typeof(NavigationBar), null, BindingMode.OneWay, null, LeftButtonPropertyChanged);
        public View LeftButton
        {
            get { return (View)GetValue(LeftButtonProperty); }
            set { SetValue(LeftButtonProperty, value); }
        }
        #endregion
        #region TitleContent
        /// <summary>
        /// Exposes the container that holds the title content, read-only.
        /// </summary>
        public View TitleContent { get { return _titleContent; } }
        #endregion
         
        public NavigationBar()
        {
            // Must run first, because it creates the named containers that the following lines and
            // the property handlers use.
            InitializeComponent();
            RightButtons = new ObservableCollection<View>();
            // Only this collection is watched; a collection assigned later through the property is
            // not subscribed here.
            RightButtons.CollectionChanged += RightButtons_CollectionChanged;
            // Starts with whatever the XAML placed in the left container, so the default button
            // stays until it is replaced.
            LeftButton = LeftButtonContentView.Content;
        }
        
        private static void TitlePropertyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as NavigationBar;
            if (newValue != null) {
                View newContent = null;
                if (newValue is string)
                {
                    // Reusing an existing Label keeps its other settings and avoids swapping the
                    // view on every text change.
                    if (view._titleContent != null && view._titleContent.Content is Label) {
                        newContent = view._titleContent.Content;
                    }
                    else
                    {
                        // A new Label is created when the title holds anything else. Either way
                        // the text is centred, the size is 18, and the font comes from the
                        // SemiboldFont resource read as OnPlatform<string>, using its Android
                        // value on Android and its iOS value elsewhere.
                        newContent = new Label();
                    }
                    ((Label)newContent).Text = newValue as string;
                    ((Label)newContent).HorizontalTextAlignment = TextAlignment.Center;
                    ((Label)newContent).VerticalTextAlignment = TextAlignment.Center;
                    ((Label) newContent).FontFamily = (Device.RuntimePlatform == "Android") ? ((OnPlatform<string>)Application.Current.Resources["SemiboldFont"]).Android : ((OnPlatform<string>)Application.Current.Resources["SemiboldFont"]).iOS;
                    ((Label)newContent).FontSize = 18;
                }
                else if (newValue is View)
                {
                    newContent = newValue as View;
                }
                if (newContent != null) {
                    view._titleContent.Content = newContent;
                }   
            }   
        }
        
        private void BackButtonTapped(object sender, EventArgs e)
        {
            if (BackButtonPressedHandler == null)
            {
                // Without a subscriber the default is to pop the current page; the returned task
                // is not awaited.
                Navigation.PopAsync();
                return;
            }
            this.BackButtonPressedHandler();
        }
        
        private void RightButtons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are mirrored; Replace, Move and Reset leave the layout
            // unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (View item in e.NewItems)
                {
                    this.RightButtonsLayout.Children.Add(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (View item in e.OldItems)
                {
                    this.RightButtonsLayout.Children.Remove(item);
                }
            }
        }

        /// <summary>
        /// Puts the new left button into its container; a null or non-View value empties it.
        /// </summary>
        private static void LeftButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((NavigationBar)bindable).LeftButtonContentView.Content = newValue as View;
        }
    }
}
