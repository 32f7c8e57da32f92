/*
 * Tells the shared ExtendedEditor how many lines its text takes and how tall one line is, so
 * shared code can size it. LineHeight is Android's pixel line height divided by the screen
 * density, giving Forms units, and is recomputed when the font size or family changes. LineCount
 * starts at 1 and follows the native line count on each text change.
 */
using System.ComponentModel;
using Android.Content;
using Android.Text;
using Android.Views;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Platform.Droid.Presentation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedEditor), typeof(ExtendedEditorRenderer))]
namespace Eltetec.Recruiter.Platform.Droid.Presentation
{
    public class ExtendedEditorRenderer : EditorRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                (Element as ExtendedEditor).LineCount = 1;
                (Element as ExtendedEditor).LineHeight = Control.LineHeight / Resources.DisplayMetrics.Density;

                // Replaces the native underline background with the transparent_border_solid_line
                // drawable.
                Control.Background = Control.Context.GetDrawable(Resource.Drawable.transparent_border_solid_line);

                Control.TextChanged += (sender, arg) =>
                {
                    // Writing only when the count differs avoids a property-changed notification
                    // on every keystroke.
                    if ((int)e.NewElement.GetValue(ExtendedEditor.LineCountProperty) != Control.LineCount)
                        e.NewElement.SetValue(ExtendedEditor.LineCountProperty, Control.LineCount);
                };
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Editor.FontSizeProperty.PropertyName || e.PropertyName == Editor.FontFamilyProperty.PropertyName)
            {
                (Element as ExtendedEditor).LineHeight = Control.LineHeight / Resources.DisplayMetrics.Density;
            }
        }
    }
}
