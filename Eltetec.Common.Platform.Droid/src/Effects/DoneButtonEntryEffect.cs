/*
 * Makes the Android keyboard show a Done action for the attached entry by setting the native
 * EditText's IME options when the effect attaches; nothing is undone on detach.
 */
using System;
using Eltetec.Common.Platform.Droid.Effects;
using Android.Graphics;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views.InputMethods;
using Eltetec.Common.Helpers;

[assembly: ExportEffect(typeof(DoneButtonEntryEffect), nameof(DoneButtonEntryEffect))]
namespace Eltetec.Common.Platform.Droid.Effects
{
    public class DoneButtonEntryEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            SetDoneButton();
        }

        protected override void OnDetached()
        {

        }

        private void SetDoneButton()
        {
            try
            {
                // A control that is not an EditText throws here, and the catch below only logs it,
                // so the effect then does nothing.
                var editText = (EditText)Control;

                editText.ImeOptions = ImeAction.Done;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
            }
        }
    }
}
