/*
 * Wraps one candidate's application for a page: it shows the name, campaign, folder header and
 * preview image, and it lets the user call the candidate and manage an offline copy of the
 * details. Caching starts with StartToCache, which marks the item busy, creates a cancellation
 * source and hands the item to a shared CandidateCacheQueue. Cache then fetches and stores the
 * details while reporting staged progress. Cached follows the application's DetailsCached through
 * its change event, and every state change re-notifies CanCache, which is computed from Cached,
 * Caching, reachability and the application's CanUseOffline.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;

using Xamarin.Forms;
using Plugin.Connectivity;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class CandidateViewModel : PageViewModel
	{
		public static readonly BindableProperty CachedProperty = BindableProperty.Create("Cached", typeof(bool), typeof(CandidateItemListViewModel), false);
		public static readonly BindableProperty CachingProperty = BindableProperty.Create("Caching", typeof(bool), typeof(CandidateItemListViewModel), false);
		public static readonly BindableProperty PercentageCacheCompletionProperty = BindableProperty.Create("PercentageCacheCompletion", typeof(float), typeof(CandidateItemListViewModel), 0f);

		private CancellationTokenSource _cancellationToken;

		/// <summary>
		/// Cached and Caching are stored as bindable properties, but CanCache is computed, so each
		/// setter also raises notifications for the other flags.
		/// </summary>
		public bool Cached {
			get {
				return (bool)GetValue(CachedProperty);
			}
			set {
				SetValue (CachedProperty, value);

				// Notifications are posted to the main thread so bindings refresh on the UI
				// thread, whichever thread set the value.
				Device.BeginInvokeOnMainThread(() =>
				{
					OnPropertyChanged("CanCache");
					OnPropertyChanged("Caching");
				});
			}
		}

		public bool CanCache {
			get {
				// True only when the item is neither cached nor caching, the network is reachable
				// and the application allows offline use.
				return !Cached && !Caching && DependencyService.Get<INetworkReachability>().IsReachable && Application.Recruiter.CanUseOffline;
			}
		}

		public bool Caching	{
			get {
				return (bool)GetValue(CachingProperty);
			}
			set {
				SetValue (CachingProperty, value);

				Device.BeginInvokeOnMainThread(() =>
				{
					OnPropertyChanged("CanCache");
					OnPropertyChanged ("Cached");
				});
			}
		}

		public float PercentageCacheCompletion {
			get {
				return (float)GetValue(PercentageCacheCompletionProperty);
			}
			set {
				SetValue (PercentageCacheCompletionProperty, value);
			}
		}

		public ImageSource PreviewSource { get; private set; }

		public ApplicationModel Application  { get; private set; }

		public string FullName {
			get { return Application.FirstName + " " + Application.LastName; }
		}

		public string CampaignName {
			get { return Application.Campaign.Name; }
		}

		public bool IsCallable
		{
			// A number that is only spaces, such as "  ", trims to length 0 and counts as not
			// callable.
			get { return (Application.PhoneNumber != null) && (Application.PhoneNumber.Trim().Length > 0); }
		}

		public Command CallCommand { get; private set; }
		public ImageSource FolderImageSource {
			get { 
				// Only Archive and Shortlist have a header image; applications in any other folder
				// get null.
				if (Application.Folder == ApplicationEntity.ApplicationFolder.Archive)
					return ResourceHandler.GetImageSourceFromResource("archive-header.png");
				else if (Application.Folder == ApplicationEntity.ApplicationFolder.Shortlist)
					return ResourceHandler.GetImageSourceFromResource("shortlist-header.png");

				return null;
			}
		}

		public Command CandidateCacheCommand { get; private set; }
		public Command RemoveCacheCommand { get; private set; }
		public Command CancelCacheCommand { get; private set; }

		private CandidateCacheQueue CacheQueue { get; set; }

		public CandidateViewModel (ApplicationModel application, CandidateCacheQueue cacheQueue, INavigation navigation) 
			: base (navigation)
		{
			this.CacheQueue = cacheQueue;

			Application = application;

			if (application.UrlPreviewImage != null)
				PreviewSource = ImageSource.FromUri(new Uri(application.UrlPreviewImage));

			// Keeps Cached in step with DetailsCached whenever the application reports a cache
			// change.
			Application.CacheChangeHandler += CacheChangeHandler;
			Cached = Application.DetailsCached;
			Caching = false;

			CandidateCacheCommand = new Command((obj) => {

				// Downloads run on Wi-Fi, or on mobile data only when the user's settings allow
				// it; otherwise an alert explains why nothing happens.
				if (DependencyService.Get<INetworkReachability>().IsWifiAvailable() || SettingsModel.Current.AuthorizeCacheWithMobileData)
					StartToCache();		
				else {
					App.Current.DisplayLocalizedAlert("applications_list.downloadforbidden_error.title", "applications_list.downloadforbidden_error.content", "applications_list.downloadforbidden_error.button");
				}
			});

			RemoveCacheCommand = new Command((obj) => {

				// Without a network the command does nothing and shows no prompt.
				if (!DependencyService.Get<INetworkReachability>().IsReachable)
					return;

				App.Current.DisplayLocalizedAlert("deletecache_popup.title", "deletecache_popup.label", "deletecache_popup.button_ok", "deletecache_popup.button_cancel").ContinueWith(arg => {
					// The cache is removed only if the user confirms the dialog; failures are
					// written to the debug log.
					if (arg.Result == true)
						RemoveFromCache().ContinueWith(removeCacheTask => {

							if (removeCacheTask.IsFaulted)
							{
								Logger. Debug (removeCacheTask.Exception.ToString());
							}
						});
				});
			});

			// Clears the busy flag, takes the item out of the queue and cancels the token that
			// StartToCache created for the running download.
			CancelCacheCommand = new Command((obj) => {
				Caching = false;
				CacheQueue.Remove(this);
				_cancellationToken.Cancel();
			});

			CallCommand = new Command(() => {
				if (IsCallable)
					AskForCall();
			});
		}

		/// <summary>
		/// Only queues the item; the download itself happens in Cache, which uses the token source
		/// created here.
		/// </summary>
		public void StartToCache()
		{
			Caching = true;

			_cancellationToken = new CancellationTokenSource ();

			CacheQueue.Add (this);
		}

		/// <summary>
		/// Progress moves in stages: 0, then 0.1 before the fetch, 0.2 after it, 0.2 to 0.9 during
		/// the download and 1 when it finishes.
		/// </summary>
		public async Task Cache ()
		{ 
			Caching = true;

			AnalyticsService.LogEvent ("CacheApplication", new Dictionary<string, string> { { "ApplicationId", Application.Id.ToString () }, { "CandidateId", Application.Candidate.Id.ToString () } });

			PercentageCacheCompletion = 0;
			var progressReporter = new Progress<Common.DataAccess.DownloadBytesProgress> ();
			progressReporter.ProgressChanged += (s, args) => {
				try {
					// Maps download progress onto the 0.2–0.9 band, so a PercentComplete of 0.5
					// becomes 0.5 × 0.7 + 0.2 = 0.55. Errors thrown while setting the value are
					// swallowed.
					PercentageCacheCompletion = args.PercentComplete * 0.7f + 0.2f;
				}catch{}
			};

			PercentageCacheCompletion = 0.1f;
			try
			{
				await Application.FetchDetails ();

				PercentageCacheCompletion = 0.2f;
				await Application.CacheDetails (_cancellationToken, progressReporter);

				PercentageCacheCompletion = 1;
			}
			finally
			{
				// Reset on an exception too, so the candidate can be cached again.
				Caching = false;
			}
		}

		public async Task RemoveFromCache ()
		{
			AnalyticsService.LogEvent ("RemoveApplicationFromCache", new Dictionary<string, string> { { "ApplicationId", Application.Id.ToString () }, { "CandidateId", Application.Candidate.Id.ToString () } });
			await Application.RemoveFromCache ();
		}

		private void CacheChangeHandler (object sender, EventArgs e)
		{
			Cached = Application.DetailsCached;
		}

		/// <summary>
		/// Re-notifies CanCache, because reachability and offline permission raise no notification
		/// of their own here.
		/// </summary>
		public void CheckCachable()
		{
			Device.BeginInvokeOnMainThread(() =>
				{
					OnPropertyChanged("CanCache");
				});
		}

		public void Call()
		{
			AnalyticsService.LogEvent ("Call", new Dictionary<string, string> { { "ApplicationId", Application.Id.ToString() }, { "CandidateId", Application.Candidate.Id.ToString () }, { "PhoneNumber", Application.PhoneNumber } });

			Device.BeginInvokeOnMainThread(() => Common.Helpers.PhoneDialer.PhoneDialerService.StartPhoneDialer(Application.PhoneNumber));
		}

		/// <summary>
		/// On Android the user confirms the number in a dialog first; other platforms dial at once.
		/// </summary>
		public void AskForCall()
		{
			if (Device.RuntimePlatform == Device.Android) {
				App.Current.MainPage.DisplayAlert("", Application.PhoneNumber, App.Current.LocalizationManager.Localize("applications_details.call_popup.button_call"), App.Current.LocalizationManager.Localize("applications_details.call_popup.button_cancel"))
					.ContinueWith(arg => {
						if (arg.Result == true)
							Call ();
					});
			} else
				Call ();
		}

		/// <summary>
		/// Logs the expiry, then drops the cached details the same way RemoveFromCache does, but
		/// without the confirmation dialog.
		/// </summary>
		public async Task CacheExpired()
		{
			AnalyticsService.LogEvent("ApplicationCacheExpiration", new Dictionary<string, string> { { "ApplicationId", Application.Id.ToString() } });
			await Application.RemoveFromCache();
		}
	}
}
