/*
 * Handles the hardware back button for a navigation page that has no bar. Handlers go onto a stack
 * when a popup is shown or a registered view becomes visible, and come off when the popup reports
 * hidden or the view is hidden. While the stack is non-empty, the back button runs the top handler
 * instead of popping a page, so back closes the most recently shown overlay first. The back press
 * itself never pops a handler; popping depends on the matching PopupHidden message or visibility
 * change arriving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eltetec.Common.Presentation.ViewManager;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class FullScreenNavigationPage : NavigationPage
    {
        /// <summary>
        /// Holds handlers in last-shown-first order; the top one answers the back button.
        /// </summary>
        private Stack<EventHandler> _backStack;

        public FullScreenNavigationPage(Page page) : base(page)
        {
            _backStack = new Stack<EventHandler>();
            SetValue(BarTextColorProperty, Color.White);
            SetHasNavigationBar(this, false);
            // The page subscribes itself to messages sent with Application as sender; each shown
            // popup gets a handler that asks for it to be hidden through the HidePopup message.
            MessagingCenter.Instance.Subscribe<Application, ContentView>(this, "ShowPopup", (obj, popup) =>
            {
                IncrementBackStack((s, e) =>
                {
                    MessagingCenter.Instance.Send<Application>(Application.Current, "HidePopup");
                });
            });
            MessagingCenter.Instance.Subscribe<Application, ContentView>(this, "PopupHidden", (obj, popup) =>
            {
                // Pops whatever handler is on top, which belongs to this popup only if the popup
                // was the last thing pushed.
                DecrementBackStack();
            });
        }

        public void IncrementBackStack(EventHandler handler)
        {
            _backStack.Push(handler);
        }

        public void DecrementBackStack()
        {
            // Popping an empty stack does nothing, so extra hide notifications leave the stack at
            // zero.
            if (_backStack.Count > 0)
            {
                _backStack.Pop();
            }
        }
        
        protected override bool OnBackButtonPressed() {
            if (_backStack.Count > 0)
            {
                // Runs the top handler with null sender and arguments but leaves it on the stack;
                // returning true stops the page from being popped.
                _backStack.Peek().Invoke(null, null);
                return true;
            }
            return base.OnBackButtonPressed();
        }
        public delegate bool BackButtonPressed();

        #region BackButton
        #region BackButtonCommandProperty

        /// <summary>
        /// Attached property: setting a command on any View makes the back button run that command
        /// while the view is visible. The view is registered when it gets a command after having
        /// none; the back button runs the command set at the time, and none once it is cleared.
        /// </summary>
        public static readonly BindableProperty BackButtonCommandProperty = BindableProperty.CreateAttached("BackButtonCommand", typeof(ICommand), typeof(View), null,
                                                                                                            BindingMode.OneWay, null, (bindable, oldValue, newValue) =>
                                                                                                            {
                                                                                                                // Only the change from no command to a command
                                                                                                                // registers the view, so replacing one command with
                                                                                                                // another adds nothing, while clearing and setting
                                                                                                                // again adds a second PropertyChanged subscription.
                                                                                                                if (newValue != null && oldValue == null)
                                                                                                                { 
                                                                                                                    RegisterViewForBackStack(bindable as View, (sender, e) =>
                                                                                                                    {
                                                                                                                        (bindable.GetValue(BackButtonCommandProperty) as ICommand)?.Execute(null);
                                                                                                                    });
                                                                                                                }
                                                                                                            });

        #endregion
        
        public static void RegisterViewForBackStack(View view, EventHandler hideHandler)
        {
            view.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsVisible")
                {
                    if (view.IsVisible)
                    {
                        // Pushes onto the nearest FullScreenNavigationPage ancestor, which is
                        // looked up at each visibility change rather than at registration.
                        view.GetParent<FullScreenNavigationPage>().IncrementBackStack(hideHandler);
                    }
                    else
                    {
                        try{
                            // Pops the ancestor's top handler, whichever view pushed it; with no
                            // ancestor nothing is popped, and an InvalidOperationException here is
                            // swallowed.
                            view.GetParent<FullScreenNavigationPage>()?.DecrementBackStack();
                        } catch (InvalidOperationException){}
                    }
                }
            };
        }

        #endregion
    }
}
