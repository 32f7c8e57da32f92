/*
 * Backs the side menu shown after login: it follows the current recruiter of CurrentUserService,
 * keeps the client list, the unread candidate count and the bulletin flag up to date, and turns
 * menu commands into navigation. Recruiter-list and recruiter-switch events from the current user
 * feed RecruiterSetup. RecruiterSetup moves the count subscription from the old recruiter to the
 * new one and rebuilds the client list. Page choices are reported through ActionSelectionHandler,
 * where a null name is the same signal HideMenu sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;
using Eltetec.Recruiter.Presentation.Pages;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class MenuViewModel : ViewModel
    {
        public RecruiterModel Recruiter { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ICommand ShowSettingsCommand { get; set; }
        public ICommand ShowCandidateListCommand { get; set; }
        public ICommand HideMenuCommand { get; set; }
        public ICommand SwitchOfflineCommand { get; set; }

        public ICommand ChangeFilterCommand { get; private set; }

        /// <summary>
        /// Holds one entry per recruiter of the current user, in that order, rebuilt as a whole by
        /// RefreshClientsList.
        /// </summary>
        public List<ClientItemListViewModel> ClientList { get; private set; }
        private bool _clientListVisible;

        public bool ClientListVisible
        {
            get { return _clientListVisible;}
            private set
            {
                _clientListVisible = value;
                OnPropertyChanged(nameof(ClientListVisible));
            }
        }

        public CandidateListViewModel CandidateListViewModel { get; private set; }

        /// <summary>
        /// A plain auto-property: NotOpenedCandidateNumberChanged raises the change notification by
        /// hand after setting it.
        /// </summary>
        public int CandidatesNotOpenedNumber { get; set; }
        
        public bool BulletinExists => Recruiter.HasBulletin;

        public event PageSelected ActionSelectionHandler;

        public delegate void PageSelected(string pageName);

        public const string FilterAll = "all";
        public const string FilterNew = "new";

        /// <summary>
        /// Depends on the current recruiter, so RecruiterChanged raises a notification for it after
        /// a switch.
        /// </summary>
        public bool SettingsEnabled => Recruiter.Entity.CanUseOffline;
        
        public MenuViewModel(CandidateListViewModel listViewModel, RecruiterModel recruiter, INavigation navigation) :
            base(navigation)
        {
            CandidateListViewModel = listViewModel;
            Recruiter = recruiter;

            LogoutCommand = new Command(Logout);
            ShowSettingsCommand = new Command(ShowSettings);
            ShowCandidateListCommand = new Command(ShowCandidateList);
            HideMenuCommand = new Command(HideMenu);
            ChangeFilterCommand = new Command(ChangeFilter);

            CurrentUserService.Instance.CurrentUser.RecruitersChanged += RecruitersChanged;
            CurrentUserService.Instance.CurrentUser.RecruiterChanged += RecruiterChanged;

            // Called once directly to fill the client list and subscribe the unread count before
            // any event fires.
            RecruitersChanged(this, EventArgs.Empty);
            
            recruiter.BulletinChanged += BulletinChanged;
        }

        private void BulletinChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(BulletinExists));
        }

        private void RecruitersChanged(object sender, EventArgs e)
        {
            if (CurrentUserService.Instance.CurrentUser.Recruiters != null)
            {
                // The client switcher is shown only when the user has two or more recruiters; with
                // a null list nothing is updated.
                ClientListVisible = CurrentUserService.Instance.CurrentUser.Recruiters.Count > 1;
                
                // The recruiter subscribed so far is unsubscribed first, so repeated
                // RecruitersChanged events leave one count handler.
                RecruiterSetup(Recruiter
                    ,CurrentUserService.Instance.CurrentUser.CurrentRecruiter);
            }
        }

        private void ChangeFilter(object filter)
        {
            // Only the string "new" selects the New filter; any other value, including null or a
            // non-string, selects All.
            CandidateListViewModel.ChangeFilter(filter as string == FilterNew? ApplicationEntity.Filter.New : ApplicationEntity.Filter.All);
            ActionSelectionHandler?.Invoke(null);
        }

        private void RefreshClientsList()
        {
            // Projects each recruiter to its client, so two recruiters of the same client give two
            // entries.
            ClientList = CurrentUserService.Instance.CurrentUser.Recruiters
                .Select(arg => new ClientItemListViewModel(arg.Client)).ToList();

            OnPropertyChanged(nameof(ClientList));
        }

        private void RecruiterSetup(RecruiterModel oldRecruiter,
            RecruiterModel recruiter)
        {
            // On the first call there may be no previous recruiter, so only the new one is
            // subscribed.
            if (oldRecruiter != null)
            {
                oldRecruiter.NotOpenedCandidateNumberChanged -= NotOpenedCandidateNumberChanged;
            }

            recruiter.NotOpenedCandidateNumberChanged += NotOpenedCandidateNumberChanged;
            RefreshClientsList();
        }

        private void NotOpenedCandidateNumberChanged(object sender, int e)
        {
            CandidatesNotOpenedNumber = e;
            OnPropertyChanged(nameof(CandidatesNotOpenedNumber));
        }
        
        private void RecruiterChanged(RecruiterModel oldRecruiter, RecruiterModel newRecruiter)
        {
            // The bulletin shown follows the new recruiter.
            Recruiter.BulletinChanged -= BulletinChanged;
            // From here on, Recruiter is the new recruiter, so BulletinExists and SettingsEnabled
            // now read from it.
            Recruiter = newRecruiter;
            Recruiter.BulletinChanged += BulletinChanged;
            OnPropertyChanged(nameof(BulletinExists));
            
            AnalyticsService.LogEvent("RecruiterChanged",
                new Dictionary<string, string>
                {
                    {"from", oldRecruiter == null ? "" : oldRecruiter.Id.ToString()},
                    {"to", newRecruiter == null ? "" : newRecruiter.Id.ToString()},
                });
            
            // Persists the service's current recruiter, not the newRecruiter argument.
            LocalStorageService.Instance.StoreRecruiter(CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Entity);
            
            RecruiterSetup(oldRecruiter, newRecruiter);

            // After a switch the list is reset to all candidates; ChangeFilter also raises a null
            // selection, which the next line raises again.
            ChangeFilter(FilterAll);
            
            ActionSelectionHandler?.Invoke(null);
            OnPropertyChanged(nameof(SettingsEnabled));
        }

        private void ShowCandidateList(object obj)
        {
            // The pop is not awaited, so the selection event is raised before the stack has
            // reached its root.
            Navigation.PopToRootAsync();
            ActionSelectionHandler?.Invoke("CandidateListPage");
        }

        private void HideMenu(object obj)
        {
            ActionSelectionHandler?.Invoke(null);
        }
        public void ShowSettings(object obj)
        {
            AnalyticsService.LogEvent("ShowSettings");
            Navigation.PushAsync(new SettingsPage());
            ActionSelectionHandler?.Invoke("SettingsPage");

        }
        
        public void Logout(object obj)
        {
            AnalyticsService.LogEvent("Logout", new Dictionary<string, string>() {{"manually","yes"}});
            // Stored data is cleared first; the logout call on the recruiter runs in the
            // background and its faults are only logged.
            LocalStorageService.Instance.RemoveRecruiter();
            Recruiter.Logout().ContinueWith(arg =>
            {
                if (arg.IsFaulted)
                {
                    Logger.Debug(arg.Exception.ToString());
                }
            });

            // The login page is shown at once, without waiting for the logout task.
            App.Current.ShowLoginPage();
        }

        internal void ShowBulletin()
        {
            // Does nothing when the recruiter has no bulletin; LastBulletin is read only after
            // HasBulletin is true.
            if (Recruiter.HasBulletin)
            {
                var bulletinPage = new Content.BulletinContentView();
                bulletinPage.BindingContext = new BulletinViewModel(Recruiter.LastBulletin, Navigation);
                // The popup is sent as a message with App.Current as sender, so the page that
                // shows it must subscribe with those same types and the "ShowPopup" key.
                MessagingCenter.Send<Application, ContentView>(App.Current, "ShowPopup", bulletinPage);
                ActionSelectionHandler?.Invoke("Bulletin");

                AnalyticsService.LogEvent("ShowBulletin", new Dictionary<string, string>()
                {
                    {"BulletinId", Recruiter.LastBulletin.Id.ToString()},
                    {"manually", "yes"}
                });
            }
        }
    }
}
