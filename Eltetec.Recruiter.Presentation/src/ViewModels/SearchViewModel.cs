/*
 * Runs a candidate search screen. It builds list items from the recruiter's campaigns, fetches a
 * first page of 50 candidates matching the search text, and appends further pages as the user
 * scrolls near the end. Bindable properties carry visibility, busy and loading state, results and
 * the search text to the view. IsBusy blocks a new search and paging, and its setter raises change
 * notices for the two derived display flags. Emptying the text, hiding or cancelling clears the
 * list, and a change of current recruiter moves the campaign subscription and rebuilds the
 * campaigns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Presentation.Pages;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class SearchViewModel : ViewModel
    {
        // bindables

        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(SearchViewModel), false, BindingMode.OneWay);

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public static readonly BindableProperty HasResultsProperty = BindableProperty.Create(nameof(HasResults), typeof(bool), typeof(SearchViewModel), false, BindingMode.OneWay);

        public bool HasResults
        {
            get { return (bool)GetValue(HasResultsProperty); }
            set { SetValue(HasResultsProperty, value); }
        }

        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SearchViewModel), false, BindingMode.OneWay);

        /// <summary>
        /// DisplayingResult and DisplayingSearchSuggestion are computed from SearchText and IsBusy
        /// and are not bindable, so this setter raises their change notices itself.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            private set
            {
                SetValue(IsBusyProperty, value);
                OnPropertyChanged("DisplayingResult");
                OnPropertyChanged("DisplayingSearchSuggestion");
            }
        }

        public static readonly BindableProperty IsLoadingMoreProperty = BindableProperty.Create(nameof(IsLoadingMore), typeof(bool), typeof(SearchViewModel), false, BindingMode.OneWay);

        public bool IsLoadingMore
        {
            get { return (bool)GetValue(IsLoadingMoreProperty); }
            private set { SetValue(IsLoadingMoreProperty, value); }
        }

        public static readonly BindableProperty CandidatesProperty = BindableProperty.Create(nameof(Candidates), typeof(ObservableCollection<CandidateItemListViewModel>), typeof(SearchViewModel), null, BindingMode.OneWay);

        public ObservableCollection<CandidateItemListViewModel> Candidates
        {
            get { return (ObservableCollection<CandidateItemListViewModel>)GetValue(CandidatesProperty); }
            private set { SetValue(CandidatesProperty, value); }
        }

        /// <summary>
        /// Passed to every candidate item this class creates, on the first page and on each later
        /// page.
        /// </summary>
        public CandidateCacheQueue CacheQueue { get; private set; }

        /// <summary>
        /// TwoWay, so typing in the view updates it. HandleSearchTextChangedDelegate clears results
        /// when the text goes from non-empty to empty.
        /// </summary>
        public static readonly BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(SearchViewModel), null, BindingMode.TwoWay, null, HandleSearchTextChangedDelegate);

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public ICommand SearchCommand { get; private set; }

        public static readonly BindableProperty CampaignsProperty = BindableProperty.Create(nameof(Campaigns), typeof(List<CampaignItemListViewModel>), typeof(SearchViewModel), null, BindingMode.OneWay);

        public List<CampaignItemListViewModel> Campaigns
        {
            private set { SetValue(CampaignsProperty, value); }
            get { return (List<CampaignItemListViewModel>)GetValue(CampaignsProperty); }
        }

        /// <summary>
        /// Total reported by the latest first-page search. Paging stops once Candidates.Count
        /// reaches it.
        /// </summary>
        private int _nbResults;
        
        /// <summary>
        /// Rows received so far for the current query, and the offset of the next page request.
        /// Search resets it to the first page's row count.
        /// </summary>
        private int _currentOffset;

        /// <summary>
        /// Both this and DisplayingSearchSuggestion are false while busy. Otherwise exactly one is
        /// true, depending on whether SearchText is empty.
        /// </summary>
        public bool DisplayingResult
        {
            get { return SearchText != null && SearchText.Length > 0 && !IsBusy; }
        }

        public bool DisplayingSearchSuggestion
        {
            get { return (SearchText == null || SearchText.Length == 0) && !IsBusy; }
        }

        public ICommand HideCommand { get; private set; }

        public RecruiterModel Recruiter { get; private set; }

        public CandidateMasterPage MasterPage { get; private set; }

        /// <summary>
        /// RecruiterSetup runs before the commands are created, so IsBusy is already cleared by the
        /// time either command can fire.
        /// </summary>
        public SearchViewModel(CandidateMasterPage masterPage, RecruiterModel recruiter,
                               CandidateCacheQueue cacheQueue, INavigation navigation)
            : base(navigation)
        {
            MasterPage = masterPage;
            CacheQueue = cacheQueue;
            RecruiterSetup(null, recruiter);
            CurrentUserService.Instance.CurrentUser.RecruiterChanged += RecruiterChanged;
            SearchCommand = new Command(Search);
            HideCommand = new Command(StopSearching);
        }

        /// <summary>
        /// The old recruiter is unsubscribed so its campaign changes no longer rebuild this list.
        /// The direct CampaignChanged call builds the list now and clears the IsBusy set just
        /// above.
        /// </summary>
        private void RecruiterSetup(RecruiterModel oldRecruiter, RecruiterModel recruiter)
        {
            Recruiter = recruiter;
            IsBusy = true;
            if (oldRecruiter != null)
            {
                oldRecruiter.CampaignsChangedHandler -= CampaignChanged;
            }
            recruiter.CampaignsChangedHandler += CampaignChanged;
            CampaignChanged(null, null);
        }
        

        /// <summary>
        /// Indices follow campaign order from 0, so three campaigns get 0, 1 and 2. If Campaigns is
        /// null the previous list stays, but IsBusy is still cleared.
        /// </summary>
        private void CampaignChanged(object sender, EventArgs e)
        {
            int campaignIndex = 0;
            if (Recruiter.Campaigns != null)
            {
                Campaigns = (from model in Recruiter.Campaigns
                             select new CampaignItemListViewModel(model, campaignIndex++, this.Navigation)).ToList();
            }
            IsBusy = false;
        }

        /// <summary>
        /// RecruiterSetup already calls CampaignChanged, so the campaign list is built there and
        /// again on the next line.
        /// </summary>
        private void RecruiterChanged(RecruiterModel oldRecruiter, RecruiterModel newRecruiter)
        {
            RecruiterSetup(oldRecruiter, newRecruiter);
            CampaignChanged(this, null);
        }

        /// <summary>
        /// The guard stops recursion. Setting "" over non-empty text fires
        /// HandleSearchTextChangedDelegate, which calls back here, and that nested call finds ""
        /// and skips the write. From null, the callback does not re-enter. HasResults is left
        /// unchanged.
        /// </summary>
        public void CancelSearch()
        {
            if (SearchText != "") {
                SearchText = "";
            }
            OnPropertyChanged("DisplayingResult");
            OnPropertyChanged("DisplayingSearchSuggestion");
            // Cleared in place rather than replaced, so a page still loading for this collection
            // passes its staleness check and is appended.
            if (Candidates != null)
            {
                Candidates.Clear();
            }
        }

        public void CandidateSelected(CandidateItemListViewModel candidate)
        {
            MasterPage.CandidateChanged(candidate.Application);
        }

        /// <summary>
        /// Also returns while campaigns are being rebuilt, since that sets IsBusy too. Item1 of the
        /// result is the total and Item2 the first page. On failure the earlier results stay.
        /// </summary>
        public void Search()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;
            AnalyticsService.LogEvent("ConfirmSearch");
            // The results replace bound properties and the list, so they are handled on the main
            // thread.
            Recruiter.SearchCandidates(SearchText, 0, 50).ContinueWith(
                arg => Device.BeginInvokeOnMainThread(() =>
                {
                    if (arg.IsFaulted)
                    {
                        Logger.Debug(arg.Exception.ToString());
                        IsBusy = false;
                        return;
                    }
                    _nbResults = arg.Result.Item1;
                    _currentOffset = arg.Result.Item2.Count;
                    // A new collection instance is assigned, which is what ItemListAppearing
                    // compares against to drop pages from an earlier query.
                    Candidates = new ObservableCollection<CandidateItemListViewModel>((from a in arg.Result.Item2
                                                                                       select CreateCandidate(a)).ToList());
                    HasResults = Candidates.Count > 0;
                    IsBusy = false;
                }));
        }

        /// <summary>
        /// Selection is forwarded through CandidateSelected to the master page, which receives the
        /// item's Application.
        /// </summary>
        private CandidateItemListViewModel CreateCandidate(ApplicationModel application)
        {
            CandidateItemListViewModel candidate = new CandidateItemListViewModel(application, CacheQueue, Navigation);
            candidate.CandidateSelectionHandler += CandidateSelected;
            return candidate;
        }

        /// <summary>
        /// Bound to HideCommand. It hides the view, then empties the text and the list.
        /// </summary>
        internal void StopSearching()
        {
            IsVisible = false;
            CancelSearch();
        }

        /// <summary>
        /// Cancels only on a non-empty to empty change, such as "abc" to "". A change from null to
        /// "" does nothing.
        /// </summary>
        static void HandleSearchTextChangedDelegate(BindableObject bindable, object oldValue, object newValue)
        {
            if (((string) newValue).Length == 0 && oldValue != null && ((string) oldValue).Length > 0)
            {
                (bindable as SearchViewModel).CancelSearch();
            }
        }

        public void ItemListAppearing(CandidateItemListViewModel item)
        {
            // Fetches the next page when the third-from-last row appears, and only after a full
            // first page of 50, with no search or next page running and fewer rows loaded than the
            // reported total. For example, with 50 of 120 loaded, showing the row at index 47
            // requests rows from offset 50.
            if (Candidates.Count > 2 && item == Candidates[Candidates.Count - 3] && Candidates.Count >= 50 && !IsBusy && !IsLoadingMore && Candidates.Count < _nbResults)
            {
                IsLoadingMore = true;
                // Keeps the collection instance this request belongs to, for the comparison after
                // the page arrives.
                var candidates = Candidates;
                // The page is added to the bound list, so it is handled on the main thread.
                Recruiter.SearchCandidates(SearchText, _currentOffset, 50).ContinueWith(
                    arg => Device.BeginInvokeOnMainThread(() =>
                    {
                        if (arg.IsFaulted)
                        {
                            Logger.Debug(arg.Exception.ToString());
                            IsLoadingMore = false;
                            return;
                        }
                        // Cleared before the staleness check, so a discarded page does not block
                        // later paging.
                        IsLoadingMore = false;
                        // A search started meanwhile has replaced the results: this page is the
                        // previous query's.
                        if (candidates != Candidates)
                        {
                            return;
                        }
                        // Advances by the rows actually returned. For example, 50 loaded plus a
                        // page of 50 gives the next offset 100.
                        _currentOffset += arg.Result.Item2.Count;
                        foreach (var application in arg.Result.Item2)
                        {
                            // Same wiring as CreateCandidate, so selection works on appended rows
                            // too.
                            CandidateItemListViewModel candidate = new CandidateItemListViewModel(application, CacheQueue, Navigation);
                            candidate.CandidateSelectionHandler += CandidateSelected;
                            Candidates.Add(candidate);
                        }
                    }));
            }
        }
    }
}
