/*
 * Holds one recruiter's working state: the merged and sorted list of candidate applications, the
 * active filter, the latest campaigns and bulletin, and a total candidate count. FetchCandidates
 * loads a page for the current filter and records the time of the load. FetchNewCandidates then
 * asks only for applications since that time and merges them into the same list. MergeApplications
 * is the only place Candidates grows; it matches by Id and keeps the list ordered by the
 * candidate's FinishedDate, newest first. In FetchCandidates and FetchNewCandidates, an
 * UnauthorizedAccessException from the application service is turned into AuthErrorHandler rather
 * than thrown.
 */
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.DataAccess.AbstractService;
using System;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.Business;
using Eltetec.Common.Helpers;
using System.Threading.Tasks;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Common.DataAccess;

namespace Eltetec.Recruiter.Business.Models
{
    public class RecruiterModel : Model
    {
        /// <summary>
        /// Number of campaigns FetchDetails asks for.
        /// </summary>
        public const int NbCampaignsFetched = 5;

        protected IApplicationService _applicationService;
        protected IRecruiterService _recruiterService;
        protected IBulletinService _bulletinService;

        private ApplicationEntity.Filter _currentFilter;

        /// <summary>
        /// Null until a FetchCandidates succeeds; while it is null, FetchNewCandidates returns an
        /// empty result without calling the service.
        /// </summary>
        private DateTime? _lastCandidateListUpdateTime;

        public RecruiterEntity Entity { get; private set; }
        public string Token { get { return Entity.Token; } }
        public int Id { get { return Entity.Id; } }
        public string Email { get { return Entity.Email; } }
        public DateTime TokenExpirationDate { get { return Entity.TokenExpirationDate; } }
        /// <summary>
        /// Set from the count of the last FetchCandidates and increased by each FetchNewCandidates
        /// result; ResetCandidates sets it back to zero.
        /// </summary>
        public int TotalCandidateNumber { get; private set; }

        public delegate void AuthErrorOccured();
        public event AuthErrorOccured AuthErrorHandler;

        public String Name { get { return Entity.Name; } }
        public ClientEntity Client { get { return Entity.Client; } }

        public List<CampaignEntity> Campaigns
        {
            get;
            private set;
        }

        public string Acl { get { return Entity.Acl; } }
        public string Local { get { return Entity.Local; } }
        public bool AnonymizeAnalytics { get { return Entity.AnonymizeAnalytics; } }

        public BulletinEntity LastBulletin
        {
            get;
            private set;
        }

        public bool HasBulletin { get { return LastBulletin != null; } }

        /// <summary>
        /// MergeApplications replaces this list with a newly sorted one, so a reference kept by a
        /// caller stops reflecting later merges.
        /// </summary>
        public List<ApplicationModel> Candidates { get; private set; } = new List<ApplicationModel>();

        public event EventHandler BulletinChanged;
        public event EventHandler<int> NotOpenedCandidateNumberChanged;
        public event EventHandler<ApplicationEntity.Filter> FilterChangedHandler;

        public event EventHandler CampaignsChangedHandler;

        public ApplicationEntity.Filter CurrentFilter
        {
            get
            {
                return _currentFilter;
            }

            set
            {
                _currentFilter = value;

                // The event is raised on every assignment, even when the value is unchanged. The
                // setter itself loads nothing, and candidates already merged stay in Candidates.
                FilterChangedHandler?.Invoke(this, _currentFilter);
            }
        }

        public RecruiterModel(RecruiterEntity entity,
            IApplicationService applicationService,
            IRecruiterService recruiterService,
            IBulletinService bulletinService)
        {
            _applicationService = applicationService;
            _recruiterService = recruiterService;
            _bulletinService = bulletinService;
            _currentFilter = ApplicationEntity.Filter.All;

            Entity = entity;
        }

        public async Task Logout()
        {
            await _recruiterService.Logout(Token, Id); 
        }

        public void AuthError()
        {
            if (AuthErrorHandler != null)
                AuthErrorHandler();
        }

        /// <summary>
        /// None of the five calls is awaited. They start one after another and run concurrently,
        /// and the method returns before they finish. Their tasks are handed to LogExceptions
        /// instead of their errors reaching the caller.
        /// </summary>
        public async Task FetchDetails()
        {
            FetchBulletin().LogExceptions();

            DataAccessService.Instance.CacheManager.CacheData(Entity).LogExceptions();

            _recruiterService.LogConnection(Token).LogExceptions();

            FetchCampaigns(NbCampaignsFetched).LogExceptions();

            FetchSiblings().LogExceptions();
        }

        private async Task FetchBulletin()
        {
            // Any failure leaves LastBulletin null, so HasBulletin turns false. BulletinChanged is
            // raised in both cases.
            try
            {
                LastBulletin = await _bulletinService.FetchLast(Token);
            }
            catch
            {
                LastBulletin = null;
            }
            BulletinChanged?.Invoke(this, EventArgs.Empty);
        }

        public async Task FetchSiblings()
        {

            UserModel user = CurrentUserService.Instance.CurrentUser;

            // Uses the token of the signed-in user's current recruiter, which need not be this
            // model's Token.
            List<RecruiterEntity> siblings = await _recruiterService.GetSiblings(CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Token);

            user.Recruiters = siblings.ToList();

            // Each sibling is cached in turn, one awaited call at a time; an exception stops the
            // remaining ones.
            foreach (RecruiterEntity recruiter in CurrentUserService.Instance.CurrentUser.Recruiters)
                await DataAccessService.Instance.CacheManager.CacheData(recruiter);
        }

        public void ForceLogout()
        {
            CurrentUserService.Instance.ForceLogout();
        }

        public async Task<Tuple<int, IEnumerable<ApplicationModel>>> FetchNewCandidates()
        {
            if (!_lastCandidateListUpdateTime.HasValue)
                return new Tuple<int, IEnumerable<ApplicationModel>>(0, new List<ApplicationModel>());

            // The continuation runs in the caller's context (the main thread), where Candidates is
            // read and changed.
            return await _applicationService.FetchNewApplications(Token, _lastCandidateListUpdateTime.Value).ContinueWith(returnApplications =>
            {
                // The timestamp moves to now whether the call succeeded, failed or was cancelled.
                _lastCandidateListUpdateTime = DateTime.Now;

                if (returnApplications.Status == TaskStatus.RanToCompletion && returnApplications.Result != null)
                {
                    // The list merged here and the list returned below are built separately from
                    // the same entities, so the returned models are not the instances kept in
                    // Candidates.
                    MergeApplications(returnApplications.Result.Item2.Select(arg => CreateApplicationModel(arg)).ToList());

                    // Item1 is added to the total here, whereas FetchCandidates assigns it.
                    TotalCandidateNumber += returnApplications.Result.Item1;

                    return new Tuple<int, IEnumerable<ApplicationModel>>(returnApplications.Result.Item1, returnApplications.Result.Item2.Select(a => CreateApplicationModel(a)).ToList());
                }

                // Only an unauthorized error raises AuthErrorHandler; any other failure, or a null
                // result, ends in the same (0, empty) tuple.
                if (returnApplications.Exception != null && returnApplications.Exception.InnerException != null && returnApplications.Exception.InnerException is System.UnauthorizedAccessException)
                    AuthError();

                return new Tuple<int, IEnumerable<ApplicationModel>>(0, new List<ApplicationModel>());
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public async Task<int> FetchApplicationsToUpdate()
        {
            List<ApplicationEntity> cacheApplications = await DataAccessService.Instance.CacheManager.Get<ApplicationEntity>().GetAll();
            // Only cached applications flagged DetailsFetch are checked against the server.
            List<ApplicationEntity> applicationsToCheck = cacheApplications.Where(a => a.DetailsFetch).ToList();

            if (applicationsToCheck.Count > 0)
            {
                List<int> ids = applicationsToCheck.Select(a => a.Id).ToList();

                List<ApplicationUpdateAtEntity> remoteApplications = await _applicationService.FetchLastUpdate(Token, ids);

                List<ApplicationEntity> applicationsToUpdate = applicationsToCheck.Where(local =>
                {
                    ApplicationUpdateAtEntity remote = remoteApplications.Find(r => r.Id == local.Id);

                    // Example: a local UpdatedDate of 10:00 and a remote one of 11:00 selects the
                    // application. An equal time, a null remote date or an id missing from the
                    // reply skips it.
                    return remote != null && remote.UpdatedDate.HasValue && local.UpdatedDate < remote.UpdatedDate.Value;
                }).ToList();

                // Each stale application is fetched and recached in turn; an exception stops the
                // loop and no count is returned.
                foreach (ApplicationEntity applicationToFetch in applicationsToUpdate)
                {
                    ApplicationModel model = CreateApplicationModel(applicationToFetch);

                    await model.FetchDetails();

                    // Cached again with its video and documents: the fetched details point at the
                    // server's files.
                    await model.CacheDetails();
                }

                return applicationsToUpdate.Count;
            }

            return 0;
        }

        /// <summary>
        /// _lastCandidateListUpdateTime is kept, so after a reset FetchNewCandidates still asks
        /// from the previous load time.
        /// </summary>
        public void ResetCandidates()
        {
            TotalCandidateNumber = 0;
            Candidates.Clear();
        }

        /// <summary>
        /// Recruiter is left unset here; each caller, or MergeApplications for new entries, assigns
        /// it.
        /// </summary>
        private ApplicationModel CreateApplicationModel(ApplicationEntity entity)
        {
            return new ApplicationModel(
                entity,
                _applicationService,
                BusinessServiceProvider.Instance.GetProxy<QuestionProxyService>(),
                BusinessServiceProvider.Instance.GetProxy<OpinionProxyService>(),
                BusinessServiceProvider.Instance.GetProxy<CommentProxyService>()
                );
        }

        /// <summary>
        /// Example: with 20 candidates already held, nb 10 asks for the page at offset 20.
        /// </summary>
        public Task FetchMoreCandidates(int nb)
        {
            return this.FetchCandidates(nb, Candidates.Count());
        }

        public async Task FetchCandidates(int nb, int offset)
        {
            try
            {
               
                // Holds the count reported for the New filter, taken from the main query when
                // that filter is active or from a second count-only query otherwise.
                var nbApplicationNotOpened = 0;
                (int nbResult, List<ApplicationEntity> returnApplications) = await _applicationService.FetchApplications(Token, Id, nb, offset, _currentFilter, null);
                // nbResult is the count the service reports for the current filter and is later
                // stored as TotalCandidateNumber, while the page itself holds the returned
                // entities.
                IEnumerable<ApplicationModel> applications = returnApplications.Select(a => { var app  = CreateApplicationModel(a); app.Recruiter = Entity; return app; }).ToList();

                if (_currentFilter == ApplicationEntity.Filter.New)
                {
                    nbApplicationNotOpened = nbResult;
                    
                    foreach (ApplicationModel app in applications)
                    {
                        if (app.Opened)
                        {
                            // An opened application without a date is dated today under the New
                            // filter and yesterday otherwise.
                            if (app.OpenedDate == DateTime.MinValue)
                                app.OpenedDate = DateTime.Today;
                        }
                    }
                }
                else
                {
                    (int resultCount, List<ApplicationEntity> _) = await _applicationService.FetchApplications(Token, Id, 0, 0, ApplicationEntity.Filter.New, null);

                    // The second call asks for zero items at offset zero under the New filter, so
                    // only its count is used.
                    nbApplicationNotOpened = resultCount;

                    foreach (ApplicationModel app in applications)
                    {
                        if (app.Opened)
                        {
                            if (app.OpenedDate == DateTime.MinValue)
                                app.OpenedDate = (DateTime.Today - TimeSpan.FromDays(1));
                        }
                    }
                }
                    

                // Listeners get the not-opened count before the page is merged into Candidates.
                NotOpenedCandidateNumberChanged?.Invoke(this, nbApplicationNotOpened);

                _lastCandidateListUpdateTime = DateTime.Now;

                MergeApplications(applications);

                // Assigned after the merge, replacing any value added by FetchNewCandidates.
                TotalCandidateNumber = nbResult;
            }
            catch(UnauthorizedAccessException)
            {
                // Only an unauthorized error is absorbed here; other exceptions reach the caller.
                // When either query fails, no event is raised, no timestamp is set and nothing is
                // merged.
                AuthError();
            }
        }

        /// <summary>
        /// The application is returned alone: it is not merged into Candidates and its cache state
        /// is not checked.
        /// </summary>
        public async Task<ApplicationModel> FetchApplication(int applicationId)
        {
            ApplicationEntity applicationEntity = await _applicationService.FetchApplication(Token, applicationId);

            var application = CreateApplicationModel(applicationEntity);
            application.Recruiter = Entity;

            return application;
        }

        private void MergeApplications(IEnumerable<ApplicationModel> newApplications)
        {
            foreach (ApplicationModel application in newApplications)
            {
                // Example: a held model with FinishedDate day 1 is updated in place when an
                // application with the same Id arrives with day 2. If the new one has day 1 or
                // earlier, it is dropped.
                ApplicationModel existingModel = Candidates.FirstOrDefault(c => c.Id == application.Id);

                if (existingModel == null)
                {
                    application.Recruiter = Entity;
                    application.CheckIfDetailsCached();
                    Candidates.Add(application);
                }
                else if (existingModel.Candidate.FinishedDate < application.Candidate.FinishedDate)
                {
                    existingModel.Update(application.Entity);
                    existingModel.CheckIfDetailsCached();
                }
            }

            // Sorting by FinishedDate descending keeps the most recently finished candidates first
            // after every merge.
            Candidates = Candidates.OrderByDescending(c => c.Candidate.FinishedDate).ToList();
        }

        /// <summary>
        /// Searches across all applications through the application proxy, not _applicationService.
        /// Results are neither merged into Candidates nor counted in TotalCandidateNumber.
        /// </summary>
        public async Task<Tuple<int, List<ApplicationModel>>> SearchCandidates(string searchText, int offset = 0, int quantity = 50)
        {
            (int appCount, List<ApplicationEntity> applicationsEntity) = await BusinessServiceProvider.Instance.GetProxy<ApplicationProxyService>().FetchApplications(Token, Id, quantity, offset, ApplicationEntity.Filter.All, searchText);

            List<ApplicationModel> applications = new List<ApplicationModel>();

            foreach (ApplicationEntity applicationEntity in applicationsEntity)
            {
                ApplicationModel application = CreateApplicationModel(applicationEntity);
                application.Recruiter = Entity;
                application.CheckIfDetailsCached();
                applications.Add(application);
            }

            return new Tuple<int, List<ApplicationModel>>(appCount, applications);
        }

        public async Task<List<CampaignEntity>> FetchCampaigns(int quantity)
        {
            // Replaces the whole list with the result of FetchLastCampaigns for the given
            // quantity, then raises CampaignsChangedHandler.
            Campaigns = await BusinessServiceProvider.Instance.GetProxy<CampaignProxyService>().FetchLastCampaigns(Token, quantity);

            CampaignsChangedHandler?.Invoke(this, new EventArgs());

            return Campaigns;
        }

        /// <summary>
        /// Makes another instance with the same Id held in Candidates refresh its cache state; when
        /// the argument is that same instance, nothing is done.
        /// </summary>
        public void CheckApplicationCache(ApplicationModel applicationModel)
        {
            ApplicationModel applicationFound = Candidates.FirstOrDefault(a => a.Id == applicationModel.Id);

            if (applicationFound != null && applicationFound != applicationModel)
                applicationFound.CheckIfDetailsCached();
        }
    }
}
