/*
 * Drives the folder buttons for one application. Each Can* flag is true unless the application
 * already sits in that folder, and the commands move it between Shortlist, Archive and OnGoing.
 * Folder moves are started on ApplicationModel without being awaited. FolderChanged is raised
 * right away so that bindings re-read the flags and FolderImageSource.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class FolderPanelViewmodel : ViewModel
	{
        /// <summary>
        /// The Can* getters below compute their values from Application.Folder and do not read
        /// these property stores.
        /// </summary>
        public static readonly BindableProperty CanArchiveProperty = 
			BindableProperty.Create("CanArchive", typeof(Boolean), typeof(CandidateDetailsViewModel), true, BindingMode.OneWay);

		public static readonly BindableProperty CanOnGoingProperty = 
			BindableProperty.Create("CanOnGoing", typeof(Boolean), typeof(CandidateDetailsViewModel), true, BindingMode.OneWay);

		public static readonly BindableProperty CanShortlistProperty = 
			BindableProperty.Create("CanShortlist", typeof(Boolean), typeof(CandidateDetailsViewModel), true, BindingMode.OneWay);

		public Boolean CanArchive 
		{
			get
			{
                return Application.Folder != ApplicationEntity.ApplicationFolder.Archive;
			}
		}

		public Boolean CanShortlist
		{
			get
			{
                return Application.Folder != ApplicationEntity.ApplicationFolder.Shortlist;
			}
		}

		/// <summary>
		/// "On going" means the application is back in OnGoing, so this action is offered only when it
		/// sits in another folder.
		/// </summary>
		public Boolean CanOnGoing
		{
			get
			{
                return Application.Folder != ApplicationEntity.ApplicationFolder.OnGoing;
			}
		}

		public ICommand ArchiveCommand 
		{
			get; 
			private set;
		}

		public ICommand ShortlistCommand 
		{
			get; 
			private set;
		}

		public ICommand SetOnGoingCommand 
		{
			get; 
			private set;
		}

        public ApplicationModel Application { get; set; }

        public FolderPanelViewmodel(INavigation navigation, ApplicationModel application) : base(navigation)
		{
			Application = application;
            ArchiveCommand = new Command(Archive);
            ShortlistCommand = new Command(Shortlist);
            SetOnGoingCommand = new Command(SetOnGoing);
        }

        public void FolderChanged()
		{
            OnPropertyChanged("CanOnGoing");
			OnPropertyChanged("CanArchive");
			OnPropertyChanged("CanShortlist");
			OnPropertyChanged("FolderImageSource");
		}

		void SetOnGoing(object obj)
		{

            // A failed folder update is only written to the debug log in the continuation. The
            // flags are refreshed straight away, without waiting for the update to finish.
            Application.SetOnGoing().ContinueWith(arg =>
			{
				if (arg.IsFaulted)
					Logger.Debug(arg.Exception.ToString());
			});

			FolderChanged();
		}

		void Shortlist(object obj)
		{
			UpdateFolder(ApplicationEntity.ApplicationFolder.Shortlist);
		}

        /// <summary>
        /// Calling this with the folder the application is already in toggles it back to OnGoing. For
        /// example, shortlisting an application that is already shortlisted reopens it.
        /// </summary>
        void UpdateFolder(ApplicationEntity.ApplicationFolder newFolder)
		{
			// The event name follows the requested folder. Toggling a shortlisted application back
			// therefore logs "ShortlistCandidate" with OldFolder Shortlist and NewFolder OnGoing.
			string logEvt;
            if(newFolder == ApplicationEntity.ApplicationFolder.Shortlist)
				logEvt = "ShortlistCandidate";
            else if(newFolder == ApplicationEntity.ApplicationFolder.Archive)
				logEvt = "ArchiveCandidate";
			else {
				logEvt = "UnknownCandidateEvent";
			}

            var oldFolder = Application.Folder;

			if(oldFolder == newFolder)
				newFolder = ApplicationEntity.ApplicationFolder.OnGoing;

			try
			{            
				// Not awaited, so FolderChanged below runs while the update may still be in
				// progress. Failures are handed to LogExceptions.
				Application.UpdateFolder(newFolder).LogExceptions();

				AnalyticsService.LogEvent(logEvt, new Dictionary<string,  string>{
                    {"ApplicationId", Application.Id.ToString()},
					{"CandidateId", Application.Candidate.Id.ToString()},
					{"OldFolder", oldFolder.ToString()},
					{"NewFolder", newFolder.ToString()},
				});

				FolderChanged();
			}
			catch {
				newFolder = oldFolder;
			}
		}

		void Archive(object obj)
		{
			UpdateFolder(ApplicationEntity.ApplicationFolder.Archive);
		}

		/// <summary>
		/// Does nothing, because this panel subscribes to no events.
		/// </summary>
		public void Detach()
		{
		}
	}
}
