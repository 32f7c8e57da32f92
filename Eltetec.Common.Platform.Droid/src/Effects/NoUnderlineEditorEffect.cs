/*
 * Hides the underline of a native Android editor by replacing its background with a transparent
 * GradientDrawable when the effect attaches; the old background is not restored on detach.
 */
using System;
using Eltetec.Common.Helpers;
using Eltetec.Common.Platform.Droid.Effects;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views;

[assembly: ExportEffect(typeof(NoUnderlineEditorEffect), nameof(NoUnderlineEditorEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class NoUnderlineEditorEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            RemoveUnderline();
        }

        protected override void OnDetached()
        {
            // no-op
        }

        private void RemoveUnderline()
        {
            try
            {
                var editText = (EditText)Control;
                var transparentUnderline = new GradientDrawable();
                transparentUnderline.SetColor((int)Android.Graphics.Color.Transparent);
                editText.SetBackground(transparentUnderline);
            }
            catch (Java.Lang.Exception ex)
            {
                Logger.Debug(ex.Message);
                throw;
            }
        }
    }
}
