/*
 * Opens a local file in whichever installed app can view its type, and tells the caller when that
 * viewing ends. The FileProvider subclass declares a private content provider whose shared folders
 * come from the filepaths XML resource. PresentDocument turns the path into a content URI under
 * that provider's authority and guesses the MIME type from the file extension. It then starts a
 * view intent through MainActivity's callback launcher. The caller's callback runs when the
 * activity result comes back, or at once if any step throws.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Core.Content;
using System;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;
using System.IO;
using Eltetec.Recruiter.Platform.Droid.Helpers;

[assembly: Dependency(typeof(DocumentPresenterImplementation))]
namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    [ContentProvider(new string[] { DocumentContentProvider.AUTHORITY }, Exported = false, GrantUriPermissions = true)]
    [MetaData("android.support.FILE_PROVIDER_PATHS", Resource = "@xml/filepaths")]
    public class DocumentContentProvider : FileProvider
    {
        public const string AUTHORITY = "com.eltetecapp.app.fileprovider.auth";
    }
    public class DocumentPresenterImplementation : IDocumentPresenter
    {
        public void PresentDocument(string filePath, Action endPresenter = null)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView);
                Java.IO.File file = new Java.IO.File(filePath);
                var extension = MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString());
                var type = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
                // The literal must equal DocumentContentProvider.AUTHORITY so that the URI
                // resolves through that provider's filepaths roots.
                Android.Net.Uri uri = FileProvider.GetUriForFile(Xamarin.Forms.Forms.Context.ApplicationContext, "com.eltetecapp.app.fileprovider.auth", file);
                intent.SetDataAndType(uri, type);
                intent.SetAction(Intent.ActionView);
                // The grant flags let the viewer app open the content URI, which it has no
                // permission of its own to read.
                intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantPersistableUriPermission);

                // The callback is kept in a field rather than captured, so a second call made
                // before the first viewer returns replaces it, and the first result then runs the
                // newer callback.
                this.endPresenter = endPresenter;

                (Forms.Context as MainActivity).StartActivityWithCallback(intent, (resultCode, data) =>
                {
                    this.endPresenter?.Invoke();
                });
            }
            catch
            {
                // No viewer for the type, or a path outside the provider's: nothing opens, so the
                // presenter ends at once.
                endPresenter?.Invoke();
            }
        }

        private Action endPresenter;
    }
}
