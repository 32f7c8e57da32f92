/*
 * Watches layout passes of an activity's window and raises KeyboardIsShown or KeyboardIsHidden
 * when the input method starts or stops accepting text. SubscribeEvents must be called before any
 * layout pass, since OnGlobalLayout measures the content view it stores. The wasShown flag makes
 * each event fire once per change rather than on every layout pass.
 */
using System;
using Eltetec.Common.Helpers.Abstractions;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Widget;
using Android.App;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class KeyboardObserverImplementation : Java.Lang.Object, IKeyboardObserver, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private InputMethodManager inputMethodManager;
        private bool wasShown;
        private View mChildOfContent;
        public event EventHandler<double> KeyboardIsShown;
        public event EventHandler<double> KeyboardIsHidden;

        public KeyboardObserverImplementation()
        {
            GetInputMethodManager();
        }

        public void OnGlobalLayout()
        {
            Rect uiBounds = new Rect();
            mChildOfContent.GetWindowVisibleDisplayFrame(uiBounds);
            // The root view's height minus the visible frame's height is the covered space, for
            // example 2000 - 1200 = 800 pixels, which is passed with KeyboardIsShown.
            int heightDifference = mChildOfContent.RootView.Height - (uiBounds.Bottom - uiBounds.Top);

            // Fetched again here in case the cached manager's native handle has gone.
            GetInputMethodManager();
            if (!wasShown && IsCurrentlyShown())
            {
                KeyboardIsShown?.Invoke(this, heightDifference);
                wasShown = true;
            }
            else if (wasShown && !IsCurrentlyShown())
            {
                KeyboardIsHidden?.Invoke(this, 0);
                wasShown = false;
            }
        }

        /// <summary>
        /// Whether the input method is accepting text is used as the test for a visible keyboard.
        /// </summary>
        private bool IsCurrentlyShown()
        {
            return inputMethodManager.IsAcceptingText;
        }

        private void GetInputMethodManager()
        {
            if (inputMethodManager == null || inputMethodManager.Handle == IntPtr.Zero)
            {
                inputMethodManager = (InputMethodManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.InputMethodService);
            }
        }
        public void SubscribeEvents(Activity activity)
        {
            // The first child of the content frame is the view whose visible frame OnGlobalLayout
            // measures.
            FrameLayout content = (FrameLayout)activity.FindViewById(Android.Resource.Id.Content);
            mChildOfContent = content.GetChildAt(0);
            activity.Window.DecorView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }
    }
}
