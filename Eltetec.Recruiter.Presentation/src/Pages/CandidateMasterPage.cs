/*
 * Shows a list of candidates beside a details area, and opens one application's details either
 * from the list or from an application id stored on App.Current.StartedApplicationId. Init must be
 * called after the constructor: it builds the list view model and views, uses up any pending
 * started id, and schedules bulletin checks. OpenApplication fetches the application through the
 * recruiter and passes it to CandidateChanged, which pushes a details view model. PoppedDetails
 * clears what CandidateChanged set. The list and every details view model receive the same
 * CandidateCacheQueue.
 */
using System;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;
using Eltetec.Common.Presentation.Components;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Presentation.Content;
using Eltetec.Recruiter.Presentation.ViewModels;
using Xamarin.Forms;
using static Eltetec.Recruiter.Business.Models.ApplicationModel;

namespace Eltetec.Recruiter.Presentation.Pages
{
  public class CandidateMasterPage : FullMasterDetailsPage<CandidateDetailsContentView>
  {
    #region locals

    /// <summary>
    /// Set on entry to CandidateChanged and cleared only in the continuation after the details
    /// push, so a second call made during that time is dropped, not queued.
    /// </summary>
    private bool isOpening = false;
    /// <summary>
    /// Gets or sets the candidate cache queue.
    /// </summary>
    /// <value>The candidate cache queue.</value>
    CandidateCacheQueue CandidateCacheQueue { get; set; }
    /// <summary>
    /// The recruiter.
    /// </summary>
    RecruiterModel _recruiter;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CandidateMasterPage"/> class.
    /// </summary>
    public CandidateMasterPage(RecruiterModel recruiter) : base(Device.Idiom == TargetIdiom.Tablet)
    {
      _recruiter = recruiter;
      // Created once per page; the list view model built in Init and each details view model share
      // this instance.
      CandidateCacheQueue = new CandidateCacheQueue();
      NavigationPage.SetHasNavigationBar(this, false);
    }
    #endregion

    /// <summary>
    /// Raises the appearing event.
    /// </summary>
    protected override void OnAppearing()
    {
      base.OnAppearing();
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
      var viewModel = new CandidateListViewModel(this, CandidateCacheQueue, Navigation);
      Device.BeginInvokeOnMainThread(() =>
      {
        // Posted to the main thread, so the refresh starts after Init returns, by which time
        // Master and its BindingContext are set.
        viewModel.StartRefreshCandidates(false);
      });
      Master = new CandidateListContentView();
      Master.Parent = this;
      // PoppedDetails and CandidateChanged cast Master.BindingContext to CandidateListViewModel,
      // so they depend on this assignment.
      Master.BindingContext = viewModel;

      DefaultDetails = new DefaultDetailsContentView();

      // Run once before subscribing, so an id stored before Init is opened. The handler resets the
      // id to null, so each stored id opens once.
      HandleStartedApplicationIdChanged();
      App.Current.StartedApplicationIdChangeHandler += HandleStartedApplicationIdChanged;

      // The bulletin checks are posted to the main thread (Init returns at once): the popup they
      // show is added to the page's views, which only the main thread may change.
      Device.BeginInvokeOnMainThread(() =>
      {
        CheckBulletin();
      });

      _recruiter.BulletinChanged += (sender, e) =>
      {
        Device.BeginInvokeOnMainThread(CheckBulletin);
      };
    }

    void CheckBulletin()
    {
      bool bulletinHasBeenUpdated = false;

      if (_recruiter.HasBulletin)
      {
        // A bulletin is shown when no id is stored or the stored id differs. For example, stored 7
        // and LastBulletin.Id 8 shows it and stores 8; a later check with 8 shows nothing.
        if (!App.Current.Properties.ContainsKey("LastBulletinId") ||
           ((int)App.Current.Properties["LastBulletinId"] != _recruiter.LastBulletin.Id) ||
            bulletinHasBeenUpdated)
        {
          var bulletin = _recruiter.LastBulletin;
          // The id is stored before the popup is sent, so repeated BulletinChanged events for the
          // same bulletin do not show it again.
          App.Current.Properties["LastBulletinId"] = bulletin.Id;
          App.Current.SavePropertiesAsync();
          var bulletinView = new BulletinContentView();
          bulletinView.BindingContext = new BulletinViewModel(bulletin, Navigation);
          // The popup is not added here; it goes through MessagingCenter under "ShowPopup" with
          // the Application as sender, to whichever subscriber handles that message.
          MessagingCenter.Instance.Send<Application, ContentView>(App.Current, "ShowPopup", bulletinView);
          AnalyticsService.LogEvent("ShowBulletin", new System.Collections.Generic.Dictionary<string, string>
          {
            { "BulletinId",  bulletin.Id.ToString() },
            { "manually", "no" },
          });
        }
      }
    }

    /// <summary>
    /// Handles the started application identifier changed.
    /// </summary>
    void HandleStartedApplicationIdChanged()
    {
      if (App.Current.StartedApplicationId.HasValue)
      {
        OpenApplication(App.Current.StartedApplicationId.Value);
        App.Current.StartedApplicationId = null;
      }
    }

    /// <summary>
    /// Popped the details.
    /// </summary>
    public override void PoppedDetails()
    {
      base.PoppedDetails();
      Details = null;
      (Master.BindingContext as CandidateListViewModel).Details = null;
    }

    /// <summary>
    /// Opens the application.
    /// </summary>
    /// <param name="applicationId">Application identifier.
    /// </param>
    public void OpenApplication(int applicationId)
    {
      AnalyticsService.LogEvent("OpenApplicationAtLaunch", new System.Collections.Generic.Dictionary<string, string> {
          {"ApplicationId", applicationId.ToString()},
        });

      // The continuation may run off the main thread; CandidateChanged and the alert code post
      // their UI work to the main thread themselves.
      _recruiter.FetchApplication(applicationId).ContinueWith((arg) =>
      {
        // A cancelled task is completed but not faulted and has no result: it takes the else
        // branch, where Exception is null.
        if (arg.IsCompleted && !arg.IsFaulted && !arg.IsCanceled)
        {
          CandidateChanged(arg.Result);
        }
        else
        {
          if (arg.IsFaulted)
          {
            Logger.Debug(arg.Exception.ToString());
          }
          Device.BeginInvokeOnMainThread(() =>
          {
            // The fetch failure arrives wrapped, so the inner exception is checked. Only
            // ForbiddenException shows an alert; any other failure is only logged.
            if (arg.Exception?.InnerException != null && arg.Exception.InnerException is ApplicationModel.ForbiddenException)
            {
              // A user with more than one recruiter gets the switch-account alert; one recruiter
              // or a null list gets the access-forbidden alert.
              if (CurrentUserService.Instance.CurrentUser.Recruiters != null && CurrentUserService.Instance.CurrentUser.Recruiters.Count > 1)
              {
                App.Current.DisplayLocalizedAlert(
                                  "applications_details.switchaccount_error.title",
                                  "applications_details.switchaccount_error.content",
                                  "applications_details.switchaccount_error.button_switch",
                                  "applications_details.switchaccount_error.button_cancel"
                                );
              }
              else
              {
                App.Current.DisplayLocalizedAlert(
                                  "applications_details.accessforbidden_error.title",
                                  "applications_details.accessforbidden_error.content",
                                  "applications_details.accessforbidden_error.button"
                                );
              }
            }
          });
        }
      });
    }

    /// <summary>
    /// Candidates the changed.
    /// </summary>
    /// <param name="applicationModel">Application model.</param>
    public void CandidateChanged(ApplicationModel applicationModel)
    {
      if (!isOpening)
      {
        isOpening = true;
        // InitDetails and the back-button handler run on the calling thread. Building the view
        // model and pushing it are posted to the main thread.
        InitDetails();
        Details.NavigationBar.BackButtonPressedHandler += (() =>
        {
          PopDetails();
        });

        Device.BeginInvokeOnMainThread(() =>
        {

          var detailsViewModel = new CandidateDetailsViewModel(applicationModel, CandidateCacheQueue, Navigation);
          (Master.BindingContext as CandidateListViewModel).Details = detailsViewModel;
          PushDetails(detailsViewModel).ContinueWith((detailsResult) =>
          {
            // Details are fetched only after the push has completed. Then the guard is cleared and
            // the list is told which application opened.
            detailsViewModel.FetchDetails();
            isOpening = false;
            (Master.BindingContext as CandidateListViewModel).CandidateOpened(applicationModel);
          });
        });
      }
    }
  }
}
