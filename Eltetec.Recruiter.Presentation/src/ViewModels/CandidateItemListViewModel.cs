/*
 * A row in the candidate list. It keeps its Opened flag in step with the application model and
 * refreshes the folder image when the folder changes. Selecting the row raises
 * CandidateSelectionHandler with the row itself, and nothing happens when no one listens.
 */
namespace Eltetec.Recruiter.Presentation.ViewModels
{
	using Eltetec.Recruiter.Business.Models;
	using System;
	using Xamarin.Forms;
	using Rectangle = Xamarin.Forms.Rectangle;

	public class CandidateItemListViewModel : CandidateViewModel
	{
		public static readonly BindableProperty OpenedProperty =
			BindableProperty.Create("Opened", typeof(bool), typeof(CandidateItemListViewModel), false);

		public delegate void CandidateSelected(CandidateItemListViewModel candidate);

		public CandidateListViewModel Parent { get; private set; }

		public Command CandidateSelectionCommand { get; private set; }

		public bool Opened
		{
			get
			{
				return (bool)this.GetValue(OpenedProperty);
			}
			set
			{
				this.SetValue(OpenedProperty, value);
			}
		}

		public event CandidateSelected CandidateSelectionHandler;

		public CandidateItemListViewModel(ApplicationModel application, CandidateCacheQueue cacheQueue, INavigation navigation)
			: base(application, cacheQueue, navigation)
		{

			// The row subscribes to the application's open and folder events, so Opened and the
			// folder image follow changes made elsewhere, such as on the details screen.
			this.Application.CandidateOpenHandler += this.CandidateOpened;
			this.Application.FolderChangeHandler += this.FolderChanged;

			this.Opened = this.Application.Opened;

			this.CandidateSelectionCommand = new Command(
				obj =>
				{
					if (this.CandidateSelectionHandler != null)
					{
						this.CandidateSelectionHandler(this);
					}
				});
		}

		void FolderChanged(object sender, EventArgs e)
		{
			this.OnPropertyChanged("FolderImageSource");
		}

		void CandidateOpened(ApplicationModel candidate)
		{
			// The flag is re-read from this row's own application, not from the argument passed to
			// the event.
			this.Opened = this.Application.Opened;
		}
	}
}
