/*
 * Connects a Xamarin.Forms page's lifecycle to a PageViewModel binding context. It forwards
 * appearing, disappearing and back-button presses to the view model, and attaches the view model's
 * pause and resume handlers to the IApplicationLifeCycle service. _lastStatus makes sure handlers
 * are added only from the None or Disappeared state, so a binding-context change followed by
 * appearing subscribes once. Disappearing always detaches them. _bindingContext keeps the view
 * model whose handlers are currently attached, so removal targets the right instance.
 */
using System;
using Xamarin.Forms;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.ViewModels;
using PopupPage = Rg.Plugins.Popup.Pages.PopupPage;

namespace Eltetec.Common.Presentation.Components
{
    public class AdvancedContentPage: ContentPage
    {
        public delegate bool BackButtonPressed();
        public enum PageStatus
        {
            None,
            BindingContextChanged,
            Appeared,
            Disappeared
        };

        private PageStatus _lastStatus = PageStatus.None;
        /// <summary>
        /// After OnBindingContextChanged subscribes and sets BindingContextChanged, the next
        /// OnAppearing finds this false and adds no second copy of the handlers.
        /// </summary>
        private bool CanSubscribe => _lastStatus == PageStatus.None || _lastStatus == PageStatus.Disappeared;

        public event BackButtonPressed BackButtonPressedHandler;
        private object _bindingContext;

        private bool _isAppeared;
        public bool IsAppeared
        {
            get => _isAppeared;
            set
            {
                if (value != _isAppeared)
                {
                    _isAppeared = value;
                    OnPropertyChanged(nameof(IsAppeared));
                }
            }
        }

        /// <summary>
        /// A registered handler alone decides the result. Otherwise a cancellable view model is
        /// cancelled and the press is consumed. Returning false leaves the default back navigation
        /// in place.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (BackButtonPressedHandler != null)
            {
                // With several subscribers, Invoke returns only the last delegate's result.
                return BackButtonPressedHandler.Invoke();
            }
            else if (BindingContext is PageViewModel && (BindingContext as PageViewModel).IsCancellable)
            {
                (BindingContext as PageViewModel).Cancel();
                return true;
            }

            return false;
        }

        public void DisplayPopup(PopupPage popup)
        {
            // The push is posted to the main thread and its task is not awaited, so this method
            // returns before the popup is shown.
            Device.BeginInvokeOnMainThread(() =>
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
            });
        }

        /// <summary>
        /// On a view model swap the old handlers are detached before the new ones attach; a
        /// non-view-model context is ignored and keeps the last stored one.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is PageViewModel)
            {
                if(_bindingContext != null)
                {
                    UnsubscribeToCallbacks();
                    // Resetting to None lets the new view model subscribe at once, even while the
                    // page is shown. For example, if the page has appeared with view model A and
                    // the context switches to B, A is unsubscribed, B is subscribed, and the
                    // status becomes BindingContextChanged.
                    _lastStatus = PageStatus.None;
                }

                if (CanSubscribe)
                {
                    _lastStatus = PageStatus.BindingContextChanged;
                    SubscribeToCallbacks();
                }

                _bindingContext = BindingContext;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(BindingContext is PageViewModel viewModel)
            {
                // PageAppearing runs on every appearance, whether or not a subscription happens.
                viewModel.PageAppearing(this, EventArgs.Empty);
                if (CanSubscribe)
                {
                    _lastStatus = PageStatus.Appeared;
                    SubscribeToCallbacks();
                }
            }
            // This is set for any binding context, not only view models.
            IsAppeared = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (BindingContext is PageViewModel viewModel)
            {
                // Setting Disappeared before unsubscribing makes CanSubscribe true, so the next
                // appearance attaches the handlers again.
                _lastStatus = PageStatus.Disappeared;
                viewModel.PageDisappearing(this, EventArgs.Empty);
                UnsubscribeToCallbacks();
            }
        }

        private void SubscribeToCallbacks()
        {
            // This reads the current BindingContext; callers only reach it after checking that it
            // is a PageViewModel.
            DependencyService.Get<IApplicationLifeCycle>().Paused += (BindingContext as PageViewModel).ApplicationPaused;
            DependencyService.Get<IApplicationLifeCycle>().Resumed += (BindingContext as PageViewModel).ApplicationResumed;
        }

        /// <summary>
        /// Removal uses the last stored view model, the one whose handlers were added, even when
        /// the binding context has just been replaced.
        /// </summary>
        private void UnsubscribeToCallbacks()
        {
            DependencyService.Get<IApplicationLifeCycle>().Paused -= (_bindingContext as PageViewModel).ApplicationPaused;
            DependencyService.Get<IApplicationLifeCycle>().Resumed -= (_bindingContext as PageViewModel).ApplicationResumed;
        }
    }
}
