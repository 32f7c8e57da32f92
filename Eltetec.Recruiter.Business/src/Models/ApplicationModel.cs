/*
 * Wraps one ApplicationEntity, builds its CandidateModel, and mirrors recruiter actions on the
 * application: comments, opinions, folder moves and opening. These actions change local state and
 * raise their event first, then await the injected service call, so handlers see the change even
 * if the call fails. Caching goes through DataAccessService's cache manager. The caching methods
 * keep DetailsCached and CachedDate in step and tell the current recruiter through
 * CheckApplicationCache. FetchDetails and Update replace Entity, so every property that reads
 * through it follows the new entity.
 */
using System;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Eltetec.Common.Business;
using Eltetec.Common.DataAccess;
using System.Diagnostics;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.DataAccess;

namespace Eltetec.Recruiter.Business.Models
{
    public class ApplicationModel : Model
    {
        protected IApplicationService _applicationService;
        protected IQuestionService _questionService;
        protected IOpinionService _opinionService;
        protected ICommentService _commentService;

        public ApplicationEntity Entity { get; private set; }

        public int Id => Entity.Id;

        public CandidateModel Candidate { get; private set; }
        public string FirstName => Entity.FirstName;
        public string LastName => Entity.LastName;
        public string Email => Entity.Email;
        public string PhoneNumber => Entity.PhoneNumber;
        public CampaignEntity Campaign => Entity.Campaign;
        public List<RequisiteEntity> FilledRequisites { get; set; }
        public ApplicationEntity.ApplicationFolder Folder { get => Entity.Folder; set => Entity.Folder = value; }
        public string UrlPreviewImage => Entity.UrlPreviewImage;
        public bool Opened { get => Entity.Opened; set => Entity.Opened = value; }
        public List<CommentModel> Comments { get; private set; }
        public List<OpinionEntity> Opinions => Entity.Opinions;
        public bool Evaluable { get => Entity.Evaluable; set => Entity.Evaluable = value; }
        public DateTime UpdatedDate => Entity.UpdatedDate;
        public DateTime OpenedDate { get => Entity.OpenedDate; set => Entity.OpenedDate = value; }
        public bool DetailsFetch { get => Entity.DetailsFetch; private set => Entity.DetailsFetch = value; }
        public DateTime CachedDate { get => Entity.CachedDate; private set => Entity.CachedDate = value; }
        public bool FromCache { get; private set; }
        public bool DetailsCached { get => Entity.DetailsCached; set => Entity.DetailsCached = value; }
        /// <summary>
        /// This is the opinion left by the recruiter now logged in, matched by recruiter Id. It is
        /// null when Opinions is null or holds none from that recruiter.
        /// </summary>
        public OpinionEntity CurrentOpinion
        {
            get
            {
                RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
                return Opinions?.FirstOrDefault(x => x.Recruiter.Id == recruiter.Id);
            }
        }
        public RecruiterEntity Recruiter { get => Entity.Recruiter; set => Entity.Recruiter = value; }

        public enum LoadingError
        {
            Unknown,
            Forbidden
        }

        /// <summary>
        /// Tells CommentsChangeHandler listeners which kind of change was made to a comment.
        /// </summary>
        public enum Action
        {
            Add,
            Update,
            Delete,
            Reset
        }

        public class ForbiddenException : Exception
        {
            public ForbiddenException()
            {
            }
        }

        public event CandidateOpenend CandidateOpenHandler;
        public event CommentsChanged CommentsChangeHandler;
        public event OpinionsChanged OpinionsChangeHandler;
        public event EventHandler CacheChangeHandler;
        public event EventHandler FolderChangeHandler;

        public delegate void CandidateOpenend(ApplicationModel candidate);
        public delegate void CommentsChanged(CommentModel comment, Action action);
        public delegate void OpinionsChanged(OpinionEntity opinion);

        public ApplicationModel(ApplicationEntity entity,
            IApplicationService applicationService,
            IQuestionService questionService,
            IOpinionService opinionService,
            ICommentService commentService)
        {
            _applicationService = applicationService;
            _questionService = questionService;
            _opinionService = opinionService;
            _commentService = commentService;
            Entity = entity;
            // The candidate model gets an evaluation proxy from the provider and is linked back to
            // this application.
            Candidate = new CandidateModel(Entity.Candidate, BusinessServiceProvider.Instance.GetProxy<Service.Proxy.EvaluationProxyService>());
            Candidate.Application = this;
        }

        /// <summary>
        /// Loads the full application for the current recruiter and rebuilds the derived lists from
        /// it. Comments stays null until this runs, and AddComment needs it.
        /// </summary>
        public async Task FetchDetails()
        {
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

            Entity = await _applicationService.FetchApplication(recruiter.Token, Id);

            // The fetched entity replaces the old one, so the recruiter link has to be set again
            // on it.
            Entity.Recruiter = recruiter.Entity;
            try
            {
                // Any failure of the permission check is swallowed. Evaluable then keeps the value
                // the fetched entity came with.
                Evaluable = await _applicationService.CanEvaluate(recruiter.Token, Candidate.Id);
            } catch { }

            Comments = Entity.Comments.Select(commentEntity => new CommentModel(commentEntity)).ToList();
            // Only requisites with a non-empty Url that are marked uploaded are kept. For example,
            // one with Url "" or Uploaded false is dropped.
            FilledRequisites = Entity.Requisites.Where(requisite => requisite.Url != null && requisite.Url.Length > 0 && requisite.Uploaded == true)
                .ToList();

            // The existing CandidateModel is filled from the new data rather than replaced, so
            // references to it stay the same object.
            Candidate.Fill(Entity.Candidate);
            DetailsFetch = Entity.DetailsFetch;
        }

        /// <summary>
        /// Swaps in newer data without a details fetch. Comments and FilledRequisites are not
        /// rebuilt here.
        /// </summary>
        public void Update(ApplicationEntity newApplication)
        {
            Candidate.Update(newApplication.Candidate);
            Entity = newApplication;
        }

        public async Task UpdateCache()
        {
            await DataAccessService.Instance.CacheManager.Get<ApplicationEntity>().UpdateData(Entity);
        }

        public async Task Cache(CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progress = null)
        {
            await DataAccessService.Instance.CacheManager.CacheData(Entity, cancellationToken, progress);
        }

        public async Task CacheDetails(CancellationTokenSource cancellationToken = null, IProgress<DownloadBytesProgress> progress = null)
        {
            // The cache date is stamped before caching starts, so it records when caching began.
            CachedDate = DateTime.Now;
            // ContinueWith hands the finished caching task to CacheCallback, and Unwrap makes the
            // await wait for the callback itself. A caching failure rethrown there surfaces here
            // and skips the recruiter check and the event below.
            await DataAccessService.Instance.CacheManager.Get<IApplicationCacheService, ApplicationEntity>()
                .CacheDetails(Entity, cancellationToken, progress).ContinueWith(CacheCallback).Unwrap();
            CurrentUserService.Instance.CurrentUser.CurrentRecruiter.CheckApplicationCache(this);
            CacheChangeHandler?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// arg is the antecedent caching task that ContinueWith in CacheDetails passes in.
        /// </summary>
        private async Task CacheCallback(object arg)
        {
            // Sets DetailsCached from what was stored. If details had been fetched but did not
            // end up in the cache, the partial entry is removed. A failed caching is then passed
            // on to the caller.
            if (DetailsFetch)
            {
                if (!await CheckIfDetailsCached())
                {
                    await DataAccessService.Instance.CacheManager.RemoveFromCache<ApplicationEntity>(Entity);
                }
            }
            await (Task)arg;
        }

        public async Task RemoveFromCache()
        {
            // The entry is removed only when details are cached. Either way, listeners and the
            // recruiter are told to recheck.
            if (await CheckIfDetailsCached())
            {
                await DataAccessService.Instance.CacheManager.RemoveFromCache<ApplicationEntity>(Entity);
                DetailsCached = false;
            }
            CacheChangeHandler?.Invoke(this, new EventArgs());
            CurrentUserService.Instance.CurrentUser.CurrentRecruiter.CheckApplicationCache(this);
        }

        public async Task<bool> CheckIfDetailsCached()
        {
            bool old = DetailsCached;
            DetailsCached = await DataAccessService.Instance.CacheManager.Get<IApplicationCacheService, ApplicationEntity>().IsDetailsCached(Entity);

            // The event fires only when the flag actually changed, but the recruiter is told on
            // every check.
            if (old != DetailsCached) CacheChangeHandler?.Invoke(this, new EventArgs());

            CurrentUserService.Instance.CurrentUser.CurrentRecruiter.CheckApplicationCache(this);

            return DetailsCached;
        }

        public async Task<bool> CheckIfCached()
        {
            return await DataAccessService.Instance.CacheManager.Get<IApplicationCacheService, ApplicationEntity>().IsCached(Entity);
        }

        public async Task<bool> CheckCacheExpiration()
        {
            // Looked up, not read: a list just fetched is still looking up which are cached.
            if (await CheckIfDetailsCached())
            {
                CachedDate = (await DataAccessService.Instance.CacheManager.GetCached(Entity)).CachedDate;
                // The entry counts as expired once its age passes the setting. For example, cached
                // at 10:00 with a 2-hour duration, it is expired from just after 12:00.
                return CachedDate.Add(SettingsModel.Current.ApplicationCacheDuration) < DateTime.Now;
            }

            // Nothing cached means nothing can expire.
            return false;
        }

        /// <summary>
        /// Marks the application opened and raises the event locally, without contacting the server
        /// as SetAsOpenend does.
        /// </summary>
        public void Open()
        {
            Opened = true;
            OpenedDate = DateTime.Now;
            CandidateOpenHandler?.Invoke(this);
        }

        public async Task SetAsOpenend()
        {
            // Marked opened if it was already opened or the candidate has no answers of type Video;
            // otherwise left unopened.
            Opened = Candidate.Answers.Where(answer => answer.Type == AnswerEntity.AnswerType.Video).Count() == 0 || Opened;
            OpenedDate = DateTime.Now;
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            // The server is notified whatever Opened ends up as. A failed call is only logged, and
            // CandidateOpenHandler still fires.
            await _questionService.NotifyOpened(recruiter.Token, Candidate.Id).ContinueWith((arg) =>
            {
                if (arg.IsFaulted) Logger.Debug(arg.Exception.ToString());

                CandidateOpenHandler?.Invoke(this);
            });
        }

        /// <summary>
        /// The comment joins the list and handlers are told before the server replies, so they see
        /// it before its Id is set. If the server call fails, the comment stays in the list and the
        /// exception reaches the caller.
        /// </summary>
        public async Task AddComment(CommentModel comment)
        {
            RecruiterEntity recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter.Entity;
            comment.Recruiter = recruiter;
            Comments.Add(comment);
            CommentsChangeHandler?.Invoke(comment, Action.Add);
            comment.Id = await _commentService.AddComment(recruiter.Token, Id, comment.Content);
        }

        public async Task RemoveComment(CommentModel comment)
        {
            // Removal is by Id, so a different instance carrying the same Id is removed too.
            Comments.RemoveAll(c => c.Id == comment.Id);
            CommentsChangeHandler?.Invoke(comment, Action.Delete);
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            await _commentService.DeleteComment(recruiter.Token, comment.Id);
        }

        public async Task UpdateComment(CommentModel comment)
        {
            // The list is not touched, and the server gets whatever Content the comment holds at
            // this moment.
            CommentsChangeHandler?.Invoke(comment, Action.Update);
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            await _commentService.UpdateComment(recruiter.Token, comment.Id, comment.Content);
        }

        /// <summary>
        /// Keeps one opinion per recruiter in the local list by replacing any earlier one from the
        /// current recruiter. For example, [A by r1, B by r2] plus a new opinion by r1 gives [B,
        /// new].
        /// </summary>
        public async Task AddOpinion(OpinionEntity opinion)
        {
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            if (Opinions.Any(arg => arg.Recruiter.Id == recruiter.Id)) Opinions.Remove(
                Opinions.First(arg => arg.Recruiter.Id == recruiter.Id));
            Opinions.Add(opinion);
            OpinionsChangeHandler?.Invoke(opinion);
            await _opinionService.AddOpinion(recruiter.Token, Id, opinion.Opinion);
        }

        public async Task DeleteOpinion(OpinionEntity opinion)
        {
            // The opinion is removed locally by reference. The server call names only the token
            // and application Id, not the opinion.
            Opinions.Remove(opinion);
            OpinionsChangeHandler?.Invoke(opinion);
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            await _opinionService.DeleteOpinion(recruiter.Token, Id);
        }

        /// <summary>
        /// The local folder and event come first, then the server call. A failure leaves the local
        /// folder changed and propagates to the caller.
        /// </summary>
        public async Task UpdateFolder(ApplicationEntity.ApplicationFolder newFolder)
        {
            Folder = newFolder;
            RecruiterModel recruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;
            FolderChangeHandler?.Invoke(this, new EventArgs());
            await _applicationService.UpdateFolder(recruiter.Token, Id, Folder);
        }

        /// <summary>
        /// Shortlist, Archive and SetOnGoing each only choose the folder passed to UpdateFolder.
        /// </summary>
        public async Task Shortlist()
        {
            await UpdateFolder(ApplicationEntity.ApplicationFolder.Shortlist);
        }

        public async Task Archive()
        {
            await UpdateFolder(ApplicationEntity.ApplicationFolder.Archive);
        }

        public async Task SetOnGoing()
        {
            await UpdateFolder(ApplicationEntity.ApplicationFolder.OnGoing);
        }
    }
}
