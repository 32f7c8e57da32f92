/*
 * Opens a chooser of mail apps with a new message to the given recipient, built as a SendTo intent
 * on a mailto URI and started from the current Forms activity.
 */
using Android.Content;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Platform.Droid.Services
{
    public class MailAppImplementation : IMailApp
    {
        public void StartNewMail(string recipient)
        {
            Intent intent = new Intent(Intent.ActionSendto);
            intent.SetType("text/html");

            Android.Net.Uri data = Android.Net.Uri.Parse("mailto:" + recipient);
            intent.SetData(data);

            (Forms.Context as Android.App.Activity).StartActivity(Intent.CreateChooser(intent, "Send Email"));
        }
    }
}
