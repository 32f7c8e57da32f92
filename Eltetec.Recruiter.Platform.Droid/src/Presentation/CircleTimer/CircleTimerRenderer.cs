/*
 * Backs the shared CircleProgressBar control with a native CircleTimerView. When the renderer
 * first gets an element, it creates the view and copies the six drawing properties across. After
 * that, each property change on the element is forwarded by reflection to a writable
 * CircleTimerView property with the same name. Names on both sides must therefore stay identical,
 * or changes stop reaching the view without any error.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Platform.Droid.Presentation.CircleTimer;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(CircleProgressBar), typeof(CircleTimerRenderer))]
namespace Eltetec.Recruiter.Platform.Droid.Presentation.CircleTimer
{
    public class CircleTimerRenderer : ViewRenderer<CircleProgressBar, CircleTimerView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<CircleProgressBar> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // Only a renderer without a view creates one and copies values; if the renderer is
                // reused for a new element, the existing view keeps the old values until
                // properties change.
                if (Control == null)
                {
                    SetNativeControl(new CircleTimerView(Forms.Context));
                    Control.FillColor = e.NewElement.FillColor;
                    Control.EmptyColor = e.NewElement.EmptyColor;
                    Control.PercentageValue = e.NewElement.PercentageValue;
                    Control.BeginAngle = e.NewElement.BeginAngle;
                    Control.BarWidth = e.NewElement.BarWidth;
                    Control.IsClockWise = e.NewElement.IsClockWise;
                }
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control != null && sender != null)
            {
                Type controlType = Control.GetType();
                // Only properties that CircleTimerView itself declares with a setter are copied;
                // the Android View ones it inherits (Rotation, X, ScaleX...) take other types than
                // the Forms ones of the same name, which Forms applies itself.
                PropertyInfo property = controlType.GetProperty(e.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                if (property != null && property.CanWrite == true)
                {
                    // The value is passed unconverted, so a Forms property and its CircleTimerView
                    // namesake must share a type, or SetValue throws.
                    property.SetValue(Control,
                        sender.GetType().GetProperty(e.PropertyName).GetValue(sender));
                }
            }
        }
    }
}
