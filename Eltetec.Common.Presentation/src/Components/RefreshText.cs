/*
 * Declares an attached property named Event that holds an EventFired delegate taking a View, with
 * static get and set helpers for it.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class RefreshText
    {
        public delegate void EventFired(View v);
        /// <summary>
        /// Can be attached to any View; the default is null and every change runs EventChanged.
        /// </summary>
        public static readonly BindableProperty EventProperty =
            BindableProperty.CreateAttached ("Event", typeof(EventFired), typeof(View), null, 
                                            propertyChanged: EventChanged);

        public static EventFired GetEvent(BindableObject view)
        {
            return (EventFired)view.GetValue(EventProperty);
        }

        public static void SetEvent(BindableObject view, EventFired value)
        {
            view.SetValue(EventProperty, value);
        }

        static void EventChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null new value is ignored.
            if (newValue != null) {
                var fired = newValue as EventFired;
                fired += RefreshText_Fired;
            }
        }

        private static void RefreshText_Fired(View v)
        {
            
        }
    }
}
