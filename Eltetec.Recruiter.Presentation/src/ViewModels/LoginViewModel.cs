/*
 * Drives the login screen: manual login with email and password, automatic login from a stored
 * token, and the move to the main candidate pages on success. IsBusy is the shared gate. It
 * disables the login command, blocks automatic login while localization or a login is running, and
 * mirrors the offline state after a connectivity check. Connectivity changes trigger a check and
 * then an automatic login attempt, until a successful login unsubscribes. Both login paths end in
 * LoginSuccess, which stores the recruiter, sets analytics, fetches translations when online and
 * replaces this page with the master-detail page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Eltetec.Common.Business.Localization;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.DataAccess;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Helpers;
using Eltetec.Recruiter.Helpers.Config;
using Eltetec.Recruiter.Presentation.Pages;
using FFImageLoading;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class LoginViewModel : ViewModel
    {
        /// <summary>
        /// Backs IsBusy so the view can bind to it one way; the default false is replaced in the
        /// constructor.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create("IsBusy", typeof(bool), typeof(CandidateListViewModel), false, BindingMode.OneWay);

        /// <summary>
        /// Captures whether localization was already loaded when this view model was built;
        /// LocalizationLoadingFinished reads it to decide whether the login page must be rebuilt.
        /// </summary>
        private bool _localizationLoaded;

        public LoginViewModel(INavigation navigation, ConfigManager configManager) : base(navigation)
        {
            ConfigManager = configManager;
            // The can-execute lambda reads IsBusy, which is why the IsBusy setter calls
            // ChangeCanExecute.
            TryToLoginCommand = new Command(async () => { await TryToLogin(); }, () => !IsBusy);
            PasswordForgotCommand = new Command(PasswordForgot);

            // Subscribes to process-wide events, so this instance stays reachable from them until
            // LoginSuccess and LocalizationLoadingFinished remove the handlers.
            CrossConnectivity.Current.ConnectivityChanged += ConnectivityChanged;

            App.Current.LocalizationManager.LoadingFinishHandler += LocalizationLoadingFinished;
            _localizationLoaded = App.Current.LocalizationManager.IsLoaded;

            // While translations are still loading, the login command stays disabled and automatic
            // login keeps deferring.
            IsBusy = !_localizationLoaded;

            VersionNumber = DependencyService.Get<ILocalizationManager>().Localize("login.version_label", new object[]
            {
                DependencyService.Get<IVersionService>().VersionPublic
            });
        }

        public bool IsBusy
        {
            get => (bool) GetValue(IsBusyProperty);
            set
            {
                // ChangeCanExecute makes bound buttons re-query the command, so they enable or
                // disable as soon as the flag flips.
                SetValue(IsBusyProperty, value);
                (TryToLoginCommand as Command).ChangeCanExecute();
            }
        }

        public string Email { get; set; }
        public string Password { get; set; }
        public string VersionNumber { get; private set; }

        public ICommand TryToLoginCommand { get; private set; }
        public ICommand PasswordForgotCommand { get; private set; }
        public ConfigManager ConfigManager { get; }

        public event LoginErrorOccured LoginErrorHandler;
        public event LoginSucceed LoginSuccessHandler;

        public delegate void LoginErrorOccured(LoginErrorViewModel e);

        public delegate void LoginSucceed(RecruiterModel recruiter);

        private void LocalizationLoadingFinished()
        {
            // When localization finished after construction, this page was built with untranslated
            // texts, so the login page is shown again on the UI thread.
            if (!_localizationLoaded)
            {
                Device.BeginInvokeOnMainThread(() => { App.Current.ShowLoginPage(); });
            }

            // Unsubscribes after the first notification, so this runs once per instance.
            App.Current.LocalizationManager.LoadingFinishHandler -= LocalizationLoadingFinished;
        }

        private async void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            await TestConnection();
            // TestConnection leaves IsBusy false only when online, so automatic login is attempted
            // only after a successful check.
            if (!IsBusy)
            {
                await TryAutomaticLogin();
            }
        }

        public async Task TestConnection()
        {
            // The remote reachability probe, with a 5000 ms timeout, runs only when the platform
            // reports no connection; if either check succeeds, offline is false.
            var offline = !CrossConnectivity.Current.IsConnected;
            if (offline)
            {
                offline = !await CrossConnectivity.Current.IsRemoteReachable("connectivity-check.example", 80, 5000);
            }

            // Being offline is expressed as busy, which disables manual login until connectivity
            // returns.
            IsBusy = offline;
        }

        public void PasswordForgot()
        {
            // Without a recovery URL from the remote config, the command does nothing and logs no
            // event.
            if (String.IsNullOrEmpty(ConfigManager.RemoteConfig.PasswordRecoveryUrl)) return;

            AnalyticsService.LogEvent("ForgotPassword");
            Device.OpenUri(new Uri(ConfigManager.RemoteConfig.PasswordRecoveryUrl));
        }

        public async Task TryAutomaticLogin()
        {
            // Without a stored token there is nothing to restore, and the method returns before
            // touching IsBusy.
            if (!LocalStorageService.Instance.KeyExists("RecruiterToken")) return;

            if (!IsBusy)
            {
                // Set before the service call so that a concurrent call takes the retry branch
                // instead of logging in twice.
                IsBusy = true;
                var recruiter = CurrentUserService.Instance.AutoLogin(
                    LocalStorageService.Instance.GetString("RecruiterToken"),
                    LocalStorageService.Instance.GetInt("RecruiterId"),
                    LocalStorageService.Instance.GetString("RecruiterName"),
                    LocalStorageService.Instance.GetInt("ClientId"),
                    LocalStorageService.Instance.GetString("ClientName"),
                    LocalStorageService.Instance.KeyExists("CanUseOffline")
                        ? LocalStorageService.Instance.GetBool("CanUseOffline")
                        : true,
                    LocalStorageService.Instance.KeyExists("ClientGroup")
                        ? LocalStorageService.Instance.GetString("ClientGroup")
                        : "",
                    LocalStorageService.Instance.KeyExists("ClientCsm")
                        ? LocalStorageService.Instance.GetString("ClientCsm")
                        : "",
                    LocalStorageService.Instance.KeyExists("RecruiterAcl")
                        ? LocalStorageService.Instance.GetString("RecruiterAcl")
                        : "",
                    LocalStorageService.Instance.KeyExists("RecruiterEmail")
                        ? LocalStorageService.Instance.GetString("RecruiterEmail")
                        : "",
                    LocalStorageService.Instance.KeyExists("RecruiterLocal")
                        ? LocalStorageService.Instance.GetString("RecruiterLocal")
                        : "");

                try
                {
                    // A recruiter not allowed to work offline is rejected when there is no
                    // connection; the exception goes to the catch below, like any other failure.
                    if (!LocalStorageService.Instance.GetBool("CanUseOffline") &&
                        !CrossConnectivity.Current.IsConnected)
                    {
                        throw new RecruiterEntity.LoginErrorException(
                            new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.NETWORK_ERROR));
                    }

                    await recruiter.FetchDetails();

                    AnalyticsService.LogEvent("AutomaticLoginSuccess");

                    await LoginSuccess(recruiter);
                }
                catch
                {
                    // Every failure is swallowed: IsBusy is cleared so the user can log in
                    // manually, and only an analytics event records it.
                    IsBusy = false;
                    AnalyticsService.LogEvent("AutomaticLoginFailed");
                }
            }
            else
            {
                // When busy, it waits 2 s and tries again on the main thread, as a login sets bound
                // state and pushes pages, repeating until not busy or no token. Faults from the
                // retry are only logged, because nothing awaits its result.
                await Task.Delay(TimeSpan.FromSeconds(2))
                    .ContinueWith(arg => Device.BeginInvokeOnMainThread(() =>
                        TryAutomaticLogin()
                            .ContinueWith(loginTask =>
                            {
                                if (loginTask.IsFaulted)
                                {
                                    Logger.Debug(loginTask.Exception.ToString());
                                }
                            }))
                    );
            }
        }

        private async Task LoginSuccess(RecruiterModel recruiter)
        {
            // Stays busy for the whole transition so neither login path can start again while
            // pages are being swapped.
            IsBusy = true;

            // Once logged in, connectivity changes must no longer trigger automatic login.
            CrossConnectivity.Current.ConnectivityChanged -= ConnectivityChanged;

            // Storing runs without being awaited; failures are only logged through LogExceptions.
            LocalStorageService.Instance.StoreRecruiter(recruiter.Entity).LogExceptions();

            AnalyticsService.UserId = recruiter.Id.ToString();
            // When AnonymizeAnalytics is set, email and name are sent as "N/A"; ids, client data,
            // ACL and locale are always sent.
            AnalyticsService.SetUserProperties(new System.Collections.Generic.Dictionary<string, string>
            {
                {"ClientGroup", recruiter.Client.Group},
                {"ClientID", recruiter.Client.Id.ToString()},
                {"ClientName", recruiter.Client.Name},
                {"CsmName", recruiter.Client.Csm},
                {"RecruiterACL", recruiter.Acl},
                {"recruiterEmail", recruiter.AnonymizeAnalytics ? "N/A" : recruiter.Email},
                {"RecruiterId", recruiter.Id.ToString()},
                {"recruiterLocale", recruiter.Local},
                {"recruiterName", recruiter.AnonymizeAnalytics ? "N/A" : recruiter.Name}
            });
            AnalyticsService.LogEvent("LoginSuccess");

            DependencyService.Get<ICrashReportService>().AddTag("LiverId", recruiter.Id.ToString());

            // récupération de la version distante des traductions
            if (CrossConnectivity.Current.IsConnected)
            {
                await (DependencyService.Get<ILocalizationManager>() as
                        LocalizationManager)
                    .FetchRemoteFromArgAsync(PlatformCulture.Current, "recruiter_id=" + recruiter.Id);
            }

            // affichage de la page de candidat
            var masterPage = new MasterDetailPage();
            // Gesture opening of the menu is off; in landscape the menu and detail are shown side
            // by side.
            masterPage.IsGestureEnabled = false;
            masterPage.MasterBehavior = MasterBehavior.SplitOnLandscape;
            masterPage.Master = new MenuContentPage();
            var candidateListMasterPage = new CandidateMasterPage(recruiter);

            masterPage.Detail = new Eltetec.Common.Presentation.Components.FullScreenNavigationPage(candidateListMasterPage);
            // Init runs before the menu view model is built, because MenuViewModel takes the list
            // page's master binding context as its CandidateListViewModel.
            candidateListMasterPage.Init();
            masterPage.Master.BindingContext =
                new MenuViewModel(
                    candidateListMasterPage.Master.BindingContext as CandidateListViewModel,
                    recruiter, masterPage.Navigation);

            // Yields once before reading the navigation stack and pushing pages.
            await Task.Yield();
            // The top page, this login page, is captured before the push, because after it the
            // last entry would be the new master page.
            var currentPage = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];
            NavigationPage.SetHasNavigationBar(masterPage, false);
            await Navigation.PushAsync(masterPage);
            // Removing the login page leaves the master-detail page alone on the stack, so back
            // navigation cannot return to login.
            Navigation.RemovePage(currentPage);

            IsBusy = false;
            // Raised only after navigation is done and IsBusy is cleared.
            LoginSuccessHandler?.Invoke(recruiter);
        }

        private void LoginFailed(RecruiterEntity.LoginError error)
        {
            AnalyticsService.LogEvent("LoginError");
            LoginErrorHandler?.Invoke(new LoginErrorViewModel(error));
        }

        /// <summary>
        /// An unexpected exception is reported as BAD_LOGIN. Only LoginErrorException carries
        /// its own error type.
        /// </summary>
        private async Task TryToLogin()
        {
            // Disables the login command at once, which blocks a second tap while the request is
            // running.
            IsBusy = true;
            try
            {
                // Email and Password are passed exactly as bound, with no check for empty values
                // here.
                var recruiter = await CurrentUserService.Instance.Login(Email, Password);
                await recruiter.FetchDetails();
                await LoginSuccess(recruiter);
            }
            catch (RecruiterEntity.LoginErrorException e)
            {
                LoginFailed(e.Error);
                // IsBusy is cleared only after the error is raised, so handlers see the page still
                // busy.
                IsBusy = false;
            }
            catch (Exception)
            {
                LoginFailed(new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.BAD_LOGIN));
                IsBusy = false;
            }
        }
    }
}
