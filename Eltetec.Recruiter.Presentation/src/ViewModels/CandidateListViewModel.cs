/*
 * Drives a Xamarin.Forms list of job applications for the current recruiter. It fetches a first
 * page from the recruiter model, wraps each application in an item view model, and loads more as
 * the user scrolls to the end. The constructor starts two background loops, one polling for new
 * candidates and one for applications to update, and each completed list rebuild starts a pass
 * that caches candidate details while the network is reachable. A busy flag keeps a refresh from
 * starting while another load is under way. Authentication errors, network changes and recruiter
 * switches lead to a refresh or a forced logout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;
using Eltetec.Recruiter.Presentation.Pages;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
	public class CandidateListViewModel : PageViewModel
	{
		public delegate void CandidateItemSelected(ApplicationModel application);
		/// <summary>
		/// Raised from a thread-pool task in CandidateSelected, not on the main thread; the
		/// constructor subscribes the master page to it.
		/// </summary>
		public event CandidateItemSelected CandidateItemSelectHandler;

		/// <summary>
		/// Held weakly so the details view model can be collected while this list lives; the
		/// Details getter then yields null, as it does when nothing was set.
		/// </summary>
		private WeakReference _details;
		/// <summary>
		/// Shared with EnableCollectionSynchronization in the Candidates setter, so every
		/// collection installed there is guarded by this same lock.
		/// </summary>
		private object lockObject = new object();
		private bool _isOpening;
		private string _newCandidatesText;
		private CancellationTokenSource _checkCandidatesCancellation;
		private CandidateCacheQueue CandidateCacheQueue { get; set; }

		public SearchViewModel SearchViewModel { get; private set; }

		// https://docs.microsoft.com/en-us/xamarin/xamarin-forms/app-fundamentals/weak-references
		public CandidateDetailsViewModel Details
		{
			get
			{
				if (_details != null)
				{
					return _details.Target as CandidateDetailsViewModel;
				}
				return null;
			}
			set
			{
				if (value != null)
					_details = new WeakReference(value);
				else
					_details = null;
			}
		}

		public bool IsCandidateSelectable { get { return !IsBusy; } }

		public bool IsOptionsMenuVisible
		{
			get { return (bool)GetValue(IsOptionsMenuVisibleProperty); }
			set { SetValue(IsOptionsMenuVisibleProperty, value); }
		}

		public bool IsBusy
		{
			get { return (bool)GetValue(IsBusyProperty); }
			// Setting the same value does nothing; a real change also re-evaluates the refresh
			// command's CanExecute on the main thread, so a bound refresh control enables or
			// disables with the flag.
			set
			{
				if (IsBusy != value)
				{
					SetValue(IsBusyProperty, value);
					Device.BeginInvokeOnMainThread(
						() =>
						{
							RefreshCandidatesCommand.ChangeCanExecute();
						});
				}
			}
		}

		public bool IsOpening
		{
			get { return _isOpening; }
			set
			{
				_isOpening = value;
				OnPropertyChanged(nameof(IsOpening));
			}
		}

		public string NewCandidatesText
		{
			get { return _newCandidatesText; }
			private set
			{
				_newCandidatesText = value;
				OnPropertyChanged(nameof(NewCandidatesText));
			}
		}





		public Command RefreshCandidatesCommand { get; private set; }
		public Command FetchMoreCandidatesCommand { get; private set; }

		/// <summary>
		/// The header appears when offline or when the poller has counted new candidates, for
		/// example 3.
		/// </summary>
		public bool IsHeaderVisible => !IsNetworkReachable || NewCandidatesNumber > 0;
		public bool NoDataErrorNetwork => Candidates.Count == 0 && !IsNetworkReachable;

		public static readonly BindableProperty IsNetworkReachableProperty =
			BindableProperty.Create(propertyName: nameof(IsNetworkReachable),
									returnType: typeof(bool),
									declaringType: typeof(CandidateListViewModel),
									defaultValue: true,
									defaultBindingMode: BindingMode.OneWay);

		public bool IsNetworkReachable
		{
			get { return (bool)GetValue(IsNetworkReachableProperty); }
			// Raises the three computed properties that read this value, since bindings cannot see
			// that they changed.
			private set
			{
				SetValue(IsNetworkReachableProperty, value);
				OnPropertyChanged(nameof(IsHeaderVisible));
				OnPropertyChanged(nameof(NoDataErrorNetwork));
				OnPropertyChanged(nameof(CanCacheCandidates));
			}
		}

		/// <summary>
		/// Caching needs both a reachable network and a recruiter whose entity allows offline use.
		/// </summary>
		public bool CanCacheCandidates => IsNetworkReachable && Recruiter.Entity.CanUseOffline;
		public static readonly BindableProperty CandidatesProperty =
	BindableProperty.Create(propertyName: nameof(Candidates),
							returnType: typeof(ObservableCollection<CandidateItemListViewModel>),
							declaringType: typeof(CandidateListViewModel),
							defaultValue: null,
							defaultBindingMode: BindingMode.TwoWay);

		public ObservableCollection<CandidateItemListViewModel> Candidates
		{
			get { return (ObservableCollection<CandidateItemListViewModel>)GetValue(CandidatesProperty); }
			// A new, non-null collection is registered for synchronization before being stored.
			// The callback runs each access by the binding engine inside a lock on the context,
			// which is lockObject.
			private set
			{
				if (value != Candidates && value != null)
				{
					BindingBase.EnableCollectionSynchronization(value, lockObject,
					(collection, context, accessMethod, writeAccess) =>
					{
						lock (context)
						{
							accessMethod.Invoke();
						}
					});
				}
				SetValue(CandidatesProperty, value);
				OnPropertyChanged(nameof(NoDataErrorNetwork));
			}
		}

		public static readonly BindableProperty NewCandidatesNumberProperty =
	BindableProperty.Create(propertyName: nameof(NewCandidatesNumber),
							returnType: typeof(int),
							declaringType: typeof(CandidateListViewModel),
							defaultValue: 0,
							defaultBindingMode: BindingMode.OneWay);

		public int NewCandidatesNumber
		{
			get { return (int)GetValue(NewCandidatesNumberProperty); }
			// The text is localized from the incoming value before it is stored, so
			// NewCandidatesText always matches the count, e.g. 3 gives the localized message
			// formatted with 3.
			private set
			{
				NewCandidatesText = App.Current.LocalizationManager.Localize("applications_list.newcandidates_number", value);
				SetValue(NewCandidatesNumberProperty, value);
				OnPropertyChanged(nameof(IsHeaderVisible));
			}
		}

		/// <summary>
		/// Resolved on every access, so it follows recruiter switches and is null when no user or
		/// recruiter is set.
		/// </summary>
		private RecruiterModel Recruiter => CurrentUserService.Instance?.CurrentUser?.CurrentRecruiter;

		public Eltetec.Recruiter.Entities.ApplicationEntity.Filter CurrentFilter
		{
			get => Recruiter.CurrentFilter;
			// A new filter is written to the recruiter, the two flag properties are raised, and
			// the list is refetched from scratch.
			set
			{
				Recruiter.CurrentFilter = value;
				OnPropertyChanged(nameof(FilterAllActivated));
				OnPropertyChanged(nameof(FilterNewActivated));
				StartRefreshCandidates(true);
			}
		}
		public bool FilterAllActivated => CurrentFilter == ApplicationEntity.Filter.All;
		public bool FilterNewActivated => CurrentFilter == ApplicationEntity.Filter.New;
		public ICommand HideOptionPanelCommand { get; set; }
		public ICommand GroupDownloadCommand { get; set; }
		public ICommand StartSearchCommand { get; set; }
		public CandidateMasterPage MasterPage { get; private set; }
		/// <summary>
		/// Page size: used for the first fetch, for each fetch-more, and as the threshold in
		/// ItemListAppearing.
		/// </summary>
		public int NbDisplayedItems { get; private set; } = 50;
		private Task CachingTask;

		public CandidateListViewModel(CandidateMasterPage masterPage, CandidateCacheQueue cacheQueue, INavigation navigation) : base(navigation)
		{
			MasterPage = masterPage;
			CandidateItemSelectHandler += MasterPage.CandidateChanged;

			AnalyticsService.LogEvent("CandidateList");
			// Must exist before RefreshCandidatesList below, which looks up existing items in it;
			// the cache queue is also stored first because new items are built with it.
			Candidates = new ObservableCollection<CandidateItemListViewModel>();
			this.CandidateCacheQueue = cacheQueue;

			RefreshCandidatesCommand = new Command(() => { StartRefreshCandidates(); },
												   () => { return !IsBusy; });
			FetchMoreCandidatesCommand = new Command(FetchMoreCandidates,
													() => { return !IsBusy; });

			StartSearchCommand = new Command(StartSearch);

			HideOptionPanelCommand = new Command(() => { IsOptionsMenuVisible = false; });

			RefreshCandidatesList();
			// Both pollers run unawaited; a fault is only logged.
			CheckNewCandidatesUpdate().ContinueWith(faultedTask => { Logger.Debug(faultedTask.Exception.ToString()); }, TaskContinuationOptions.OnlyOnFaulted);
			CheckApplicationsToUpdate().ContinueWith(faultedTask => { Logger.Debug(faultedTask.Exception.ToString()); }, TaskContinuationOptions.OnlyOnFaulted);

			Recruiter.AuthErrorHandler += AuthError;

			DependencyService.Get<INetworkReachability>().NetworkReachabilityChangeHandler += NetworkReachabilityChange;
			// Subscribes before reading the current state, and the setter raises the dependent
			// header and caching properties.
			IsNetworkReachable = DependencyService.Get<INetworkReachability>().IsReachable;

			CurrentUserService.Instance.CurrentUser.RecruiterChanged += RecruiterChanged;

			SearchViewModel = new SearchViewModel(MasterPage, Recruiter, CandidateCacheQueue, navigation);
			GroupDownloadCommand = new Command((count) =>
			{
				// Bulk download runs on Wi-Fi, or on mobile data only when the settings allow it.
				// The command parameter must be a numeric string, e.g. "20".
				if (DependencyService.Get<INetworkReachability>().IsWifiAvailable() || SettingsModel.Current.AuthorizeCacheWithMobileData)
				{
					GroupDownload(int.Parse((string)count));
					IsOptionsMenuVisible = false;
				}
				else
				{
					App.Current.DisplayLocalizedAlert("applications_list.downloadforbidden_error.title", "applications_list.downloadforbidden_error.content", "applications_list.downloadforbidden_error.button");
				}
			});
		}

		private void GroupDownload(int nbToDownload)
		{
			AnalyticsService.LogEvent("BulkCacheApplication");
			// Every item visited counts, cached or not, so the number bounds items inspected
			// rather than downloads started. With 10 requested and 4 of the first 10 already
			// cached, at most 6 downloads start.
			int nb = 0;
			foreach (var item in Candidates)
			{
				if (nb >= nbToDownload)
					break;
				if (!item.Application.DetailsCached && !item.Caching)
				{
					item.StartToCache();
				}
				nb++;
			}
		}

		private void RecruiterChanged(RecruiterModel old, RecruiterModel newRecruiter)
		{
			StartRefreshCandidates(reset: true);
			// CanCacheCandidates depends on the recruiter's entity, so it is raised after the
			// switch.
			OnPropertyChanged(nameof(CanCacheCandidates));
		}

		private void NetworkReachabilityChange(bool isReachable)
		{
			// The analytics property is updated on every notification, but the list is refetched
			// only when reachability actually changes.
			AnalyticsService.SetUserProperties(new Dictionary<string, string> { { "IsOnline", isReachable ? "Yes" : "No" } });
			if (isReachable != IsNetworkReachable)
			{
				IsNetworkReachable = isReachable;
				StartRefreshCandidates();
			}
		}

		public void ChangeFilter(Eltetec.Recruiter.Entities.ApplicationEntity.Filter newFilter)
		{
			AnalyticsService.LogEvent("ChangeFilter", new Dictionary<string, string> { { "newFilter", newFilter.ToString() } });
			CurrentFilter = newFilter;
		}

		//https://stackoverflow.com/questions/14297926/run-async-method-regularly-with-specified-interval
		public async Task CheckNewCandidatesUpdate()
		{
			// The first check waits a minute. Each pass then gets a new token source, so AuthError
			// can cancel the wait in progress.
			await Task.Delay(TimeSpan.FromSeconds(60));

			while (CurrentUserService.Instance.CurrentUser != null && CurrentUserService.Instance.CurrentUser.CurrentRecruiter != null)
			{
				_checkCandidatesCancellation = new CancellationTokenSource();

				try
				{
					// Only the first element of the returned tuple is used, as the count of new
					// candidates.
					NewCandidatesNumber = (await Recruiter.FetchNewCandidates()).Item1;
					await Task.Delay(TimeSpan.FromSeconds(60), _checkCandidatesCancellation.Token);
				}
				catch (Exception e)
				{
					Logger.Debug(e.Message);
				}
			}
		}


		public async Task CheckApplicationsToUpdate()
		{
			// Starts after 10 seconds and then repeats every 60 seconds, whether the fetch
			// succeeded or failed.
			await Task.Delay(TimeSpan.FromSeconds(10));

			while (CurrentUserService.Instance.CurrentUser != null && CurrentUserService.Instance.CurrentUser.CurrentRecruiter != null)
			{
				try
				{
					var nb = await Recruiter.FetchApplicationsToUpdate();
					if (nb > 0)
					{
						AnalyticsService.LogEvent("LocalApplicationsUpdated", new Dictionary<string, string> { { "nb", nb.ToString() } });
					}
				}
				catch (Exception e)
				{
					Logger.Debug(e.Message);
				}
				await Task.Delay(TimeSpan.FromSeconds(60));
			}
		}

		protected void RefreshCandidatesList()
		{
			NewCandidatesNumber = 0;
			if (Recruiter == null)
			{
				return;
			}

			// Rebuilt in the recruiter model's order. An application that already has an item
			// keeps it (matched by reference), and only unseen ones get new items. With A, B shown
			// and A, B, C fetched, only C gets a new item.
			var candidates = new ObservableCollection<CandidateItemListViewModel>(
				from applicationModel in Recruiter.Candidates
				select Candidates.FirstOrDefault(arg => arg.Application == applicationModel) ??
					CreateCandidateItem(applicationModel));

			Candidates = candidates;

			foreach (var item in Candidates)
			{
				// Checks run unawaited; an expired entry tells its item to react, and errors are
				// only logged.
				item.Application.CheckCacheExpiration().ContinueWith(arg =>
				{
					if (arg.IsFaulted)
					{
						Logger.Debug(arg.Exception.ToString());
					}
					else if (arg.Result)
					{
						item.CacheExpired().ConfigureAwait(false);
					}
				});
			}

			AnalyticsService.LogEvent("RefreshCandidates", new Dictionary<string, string> { { "CandidatesNumber", Candidates.Count.ToString() } });
			// CacheCandidates waits for any previous caching pass, because CachingTask still holds
			// that earlier task when the call starts.
			CachingTask = CacheCandidates();
			CachingTask.ContinueWith((arg) =>
			{
				if (arg.IsFaulted)
				{
					Logger.Debug(arg.Exception.ToString());
				}
				else
				{
					CachingTask = null;
				}
			});
		}

		private CandidateItemListViewModel CreateCandidateItem(ApplicationModel applicationModel)
		{
			var item = new CandidateItemListViewModel(applicationModel, CandidateCacheQueue, Navigation);
			item.CandidateSelectionHandler += CandidateSelected;
			return item;
		}

		/// <summary>
		/// Caches, one at a time, each application in a snapshot of the recruiter's list that is
		/// neither cached nor loaded from cache. The snapshot keeps later list changes from
		/// disturbing the loop.
		/// </summary>
		public async Task CacheCandidates()
		{
			if (CachingTask != null && !CachingTask.IsCompleted)
			{
				await CachingTask;
			}
			if (DependencyService.Get<INetworkReachability>().IsReachable)
			{
				var applicationsToCache = new List<ApplicationModel>(Recruiter.Candidates);
				foreach (var application in applicationsToCache)
				{
					if (!await application.CheckIfCached() && !application.FromCache)
						await application.Cache();
				}
			}
		}

		/// <summary>
		/// A call made while busy or without a recruiter returns at once and is dropped. A reset
		/// empties both the model's list and the bound collection, the latter on the main thread,
		/// before the first page is fetched from offset 0.
		/// </summary>
		public async void StartRefreshCandidates(bool reset = false)
		{
			if (IsBusy || Recruiter == null)
			{
				return;
			}

			if (reset)
			{
				Recruiter.ResetCandidates();
				Device.BeginInvokeOnMainThread(() => Candidates.Clear());
			}
			IsBusy = true;
			NewCandidatesNumber = 0;
			try
			{
				await Recruiter.FetchCandidates(NbDisplayedItems, 0);
				// Raised by name for a binding that shows the count for the current filter.
				OnPropertyChanged("CountCandidateForFilter");
				RefreshCandidatesList();
				IsBusy = false;
			}
			catch (Exception e)
			{
				Logger.Debug(e.Message);
				IsBusy = false;
				// Tried again a minute later, as the polling loops wait after a failure; the list
				// shown meanwhile stays.
				await Task.Delay(TimeSpan.FromSeconds(60));
				StartRefreshCandidates();
			}
		}

		public void CandidateSelected(CandidateItemListViewModel candidate)
		{
			IsOpening = true;
			// IsOpening stays true until CandidateOpened clears it; the handler runs on the thread
			// pool.
			Task.Run(() => { CandidateItemSelectHandler?.Invoke(candidate.Application); });
		}

		public void FetchMoreCandidates()
		{
			AnalyticsService.LogEvent("FetchMoreCandidates");
			IsBusy = true;
			// The page replaces the bound list, so it is handled on the main thread.
			Recruiter.FetchMoreCandidates(NbDisplayedItems).ContinueWith(arg => Device.BeginInvokeOnMainThread(() =>
			{
				if (arg.IsFaulted)
				{
					Logger.Debug(arg.Exception.ToString());
					IsBusy = false;
				}
				else
				{
					RefreshCandidatesList();
					IsBusy = false;
				}
			}));
		}

		public void ItemListAppearing(CandidateItemListViewModel item)
		{
			// Infinite scroll: more are fetched only when the last item appears, at least a full
			// page is shown, nothing is loading, and the server reports more. With 50 of 120
			// shown, item 50 appearing triggers the fetch.
			if (item == Candidates[Candidates.Count - 1] && Candidates.Count >= NbDisplayedItems && !IsBusy && Candidates.Count < Recruiter.TotalCandidateNumber)
			{
				FetchMoreCandidatesCommand.Execute(null);
			}
		}

		private void AuthError()
		{
			AnalyticsService.LogEvent("Logout", new Dictionary<string, string> { { "manually", "no" } });
			AnalyticsService.LogEvent("AuthError");
			// Cancels the delay in progress in the new-candidates poller before logging out and
			// clearing the stored recruiter.
			_checkCandidatesCancellation?.Cancel();
			Recruiter?.ForceLogout();
			LocalStorageService.Instance.RemoveRecruiter();

			Device.BeginInvokeOnMainThread(() => { App.Current.ShowLoginPage(); });
		}

		public void CandidateOpened(ApplicationModel candidate)
		{
			IsOpening = false;
		}

		private void StartSearch()
		{
			AnalyticsService.LogEvent("Search");
			SearchViewModel.IsVisible = true;
		}


		/// <summary>
		/// Defaults to false, so the options menu starts hidden.
		/// </summary>
		public static readonly BindableProperty IsOptionsMenuVisibleProperty =
		BindableProperty.Create(propertyName: nameof(IsOptionsMenuVisible),
							returnType: typeof(bool),
							declaringType: typeof(CandidateListViewModel),
							defaultValue: false,
							defaultBindingMode: BindingMode.OneWay,
							propertyChanged: (bindable, oldValue, newValue) =>
							{
							});
		public static readonly BindableProperty IsBusyProperty =
	BindableProperty.Create(propertyName: nameof(IsBusy),
							returnType: typeof(bool),
							declaringType: typeof(CandidateListViewModel),
							defaultValue: false,
							defaultBindingMode: BindingMode.OneWay);
	}
}
