/*
 * Makes a label word-wrap and then narrows it to the tightest width that keeps its initial line
 * count. Each Width change, including those caused by the effect's own WidthRequest changes,
 * drives one step. The label shrinks by one unit while the native line count is unchanged, then
 * widens once the count grows and becomes visible again. It stays transparent during the search,
 * which runs once per attachment.
 */
using Android.Widget;
using Eltetec.Common.Platform.Droid.Effects;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Eltetec.Common.Helpers;

[assembly: ExportEffect(typeof(WrappingLabelEffect), nameof(WrappingLabelEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class WrappingLabelEffect : PlatformEffect
    {
        private bool _resizingStarted = false;
        private bool _resizingDone = false;
        private Xamarin.Forms.Label _element;
        private TextView _control;
        private int _initialLineNumber;

        protected override void OnAttached()
        {
            var control = Control as TextView;
            if (control != null)
            {
                _control = control;
            }
            else return;

            _element = Element as Xamarin.Forms.Label;
            _element.LineBreakMode = LineBreakMode.WordWrap;
        }

        protected override void OnDetached()
        {
            _resizingStarted = false;
            _resizingDone = false;
            _element = null;
            _control = null;
            _initialLineNumber = 0;
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(args);

            if (_control is null || _element is null) return;

            if (args.PropertyName == nameof(VisualElement.Width) && !_resizingDone)
            {
                // A width of -1 means the element has not been laid out yet, so the search waits
                // for a real width.
                if (!_resizingStarted && _element.Width != -1)
                {
                    _resizingStarted = true;
                    _initialLineNumber = _control.LineCount;
                    _element.Opacity = 0;
                    ResizeDown();
                }
                else if (_resizingStarted)
                {
                    if (_control.LineCount > _initialLineNumber)
                    {
                        _resizingDone = true;
                        // Example: a label 200 wide with 2 lines shrinks to 199, 198 and so on; if
                        // 150 gives 3 lines, the request becomes 152, one unit wider than 151, the
                        // last width that kept 2 lines.
                        ResizeUp();
                        _element.Opacity = 1;
                    }
                    else if (_control.LineCount == _initialLineNumber)
                    {
                        ResizeDown();
                    }
                }
            }
        }

        private void ResizeDown()
        {
            _element.WidthRequest = _element.Width - 1;
        }

        private void ResizeUp()
        {
            _element.WidthRequest = _element.Width + 2;
        }
    }
}
