/*
 * Backs one row of the requisite list; selecting it opens the document. When the URL starts with
 * http, it first raises LoadingStarted and copies the downloaded stream into an application file
 * named after the URL's last segment. It then raises LoadingFinished on the main thread and shows
 * that file. The callback it passes to the presenter deletes that copy.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.File;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class RequisiteItemListViewModel : ViewModel
    {
		public ICommand SelectCommand { get; private set; }
		public RequisiteEntity Model { get; private set; }
		public Color BackgroundColor { get; private set; }

		public delegate void RequisiteLoadingChange(RequisiteItemListViewModel item);
		public event RequisiteLoadingChange LoadingStarted;
		public event RequisiteLoadingChange LoadingFinished;

		public RequisiteItemListViewModel(RequisiteEntity entity, int index, INavigation navigation) : base(navigation)
        {
			Model = entity;
			// Rows alternate colors: even indexes (0, 2, ...) use NeutralLightColor, odd ones
			// LightColor.
			BackgroundColor = (index%2 == 0) ? (Color)App.Current.Resources["NeutralLightColor"] : (Color)App.Current.Resources["LightColor"];
			SelectCommand = new Command(Select);
		}

		public void Select()
		{
			if(Model.Url.StartsWith("http"))
                {
					LoadingStarted?.Invoke(this);
					HttpClientFactory.Create().GetStreamAsync(Model.Url)
					.ContinueWith(FileDownloaded);
					return;
                }

			// Any other URL is resolved under the application path and shown at once, with no
			// loading events.
			var filePath = FileManagement.GetApplicationPath(Model.Url);
			ShowDocument(filePath);
		}

		/// <summary>
		/// Runs as the download's continuation, so the events and ShowDocument are sent to the main
		/// thread. Reading Result rethrows a failed download, which the catch handles.
		/// </summary>
		protected async Task FileDownloaded(Task<Stream> downloadTask)
		{
			// A URL ending in /docs/cv.pdf saves to cv.pdf under the application path;
			// FileMode.Create overwrites an earlier copy.
			var filePath = FileManagement.GetApplicationPath(Path.GetFileName(Model.Url));
			try
			{
				using (var fileStream = new FileStream(filePath, FileMode.Create))
				{
					await downloadTask.Result.CopyToAsync(fileStream);
				}
			}
			catch (Exception e)
			{
				// A failed download (no network, no such file on the server) is logged and ends
				// the loading, with no document shown.
				Logger.Debug(e.ToString());
				Device.BeginInvokeOnMainThread(() => LoadingFinished?.Invoke(this));
				return;
			}
			Device.BeginInvokeOnMainThread(() =>
			{
				LoadingFinished?.Invoke(this);
				ShowDocument(filePath);
			});
        }

		public void ShowDocument(string filePath)
        {
			DocumentPresenterService.PresentDocument(filePath,
			  () => {
				  if (Model.Url.StartsWith("http"))
				  {
					  // Same path FileDownloaded wrote, so only downloaded copies are removed;
					  // local files stay.
					  FileManagement.Delete(FileManagement.GetApplicationPath(Path.GetFileName(Model.Url)));
            }
			  });
        }
    }
}
