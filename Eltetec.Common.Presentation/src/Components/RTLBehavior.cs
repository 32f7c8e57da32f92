/*
 * Adds an attached bool property. Set true on a Label, it subscribes to the label's
 * PropertyChanged and sets FlowDirection from the text after each Text change. Setting it false
 * removes the handler, and views other than Label are ignored.
 */
using System.ComponentModel;
using Eltetec.Common.Helpers;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Attached to a Label, lays its text out right to left whenever the text holds a
    /// right-to-left character, and back to the parent's direction otherwise.
    /// </summary>
    public static class RTLBehavior
    {
        public static readonly BindableProperty AttachBehaviorProperty = BindableProperty.CreateAttached("AttachBehavior", typeof(bool), typeof(RTLBehavior), false,
            propertyChanged: AttachBehaviorChanged);

        public static bool GetAttachBehavior(BindableObject view)
        {
            return (bool)view.GetValue(AttachBehaviorProperty);
        }

        public static void SetAttachBehavior(BindableObject view, bool value)
        {
            view.SetValue(AttachBehaviorProperty, value);
        }

        static void AttachBehaviorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Label label))
                return;

            if ((bool)newValue)
            {
                label.PropertyChanged += LabelPropertyChanged;
                // Applied at once, since the text may already be set before the flag and no Text
                // change would follow.
                UpdateFlowDirection(label);
            }
            else
            {
                // FlowDirection keeps whatever value it last got; only later Text changes stop
                // affecting it.
                label.PropertyChanged -= LabelPropertyChanged;
            }
        }

        static void LabelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Label.TextProperty.PropertyName)
                UpdateFlowDirection((Label)sender);
        }

        static void UpdateFlowDirection(Label label)
        {
            // A null Text counts as not right to left and gives MatchParent.
            label.FlowDirection = label.Text != null && label.Text.IsRTL() ? FlowDirection.RightToLeft : FlowDirection.MatchParent;
        }
    }
}
