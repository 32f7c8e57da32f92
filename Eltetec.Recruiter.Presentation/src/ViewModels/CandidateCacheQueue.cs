using System.Collections.Generic;
using Eltetec.Common.Helpers;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    /// <summary>
    /// Caches candidates one at a time in the order they were added. The head of the list is the
    /// one in progress. The list is used from the main thread and from the cache continuations,
    /// so it is only touched under its lock.
    /// </summary>
    public class CandidateCacheQueue
    {
        protected List<CandidateViewModel> ApplicationsCacheInProgress = new List<CandidateViewModel>();

        public CandidateCacheQueue()
        {
        }

        public void Add(CandidateViewModel application)
        {
            lock (ApplicationsCacheInProgress)
            {
                ApplicationsCacheInProgress.Add(application);
                // Only the add that finds the list empty starts the chain. Later adds wait for the
                // running continuation to reach them.
                if (ApplicationsCacheInProgress.Count == 1)
                {
                    StartCache();
                }
            }
        }

        /// <summary>
        /// Called with the list's lock held (by Add and by the continuation).
        /// </summary>
        public void StartCache()
        {
            if (ApplicationsCacheInProgress.Count > 0)
            {
                var application = ApplicationsCacheInProgress[0];
                application.Cache()
                    .ContinueWith((arg) =>
                        {
                            if (arg.IsFaulted)
                            {
                                Logger.Debug(arg.Exception.ToString());
                            }
                            // Removing the finished item moves the next one to the head. The chain
                            // ends once the list is empty.
                            lock (ApplicationsCacheInProgress)
                            {
                                ApplicationsCacheInProgress.Remove(application);
                                StartCache(); // CALL ALWAYS even on exception
                            }
                            return;
                        }
                        );
            }
        }

        public void Remove(CandidateViewModel candidateViewModel)
        {
            lock (ApplicationsCacheInProgress)
            {
                // The head is in progress: its continuation removes it and starts the next one, so
                // an add made before then does not start a second chain.
                if (ApplicationsCacheInProgress.IndexOf(candidateViewModel) > 0)
                {
                    ApplicationsCacheInProgress.Remove(candidateViewModel);
                }
            }
        }
    }
}
