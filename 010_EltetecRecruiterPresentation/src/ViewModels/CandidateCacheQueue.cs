using System.Collections.Generic;
using Eltetec.Common.Helpers;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    /// <summary>
    /// Caches candidates one at a time in the order they were added. The head of the list is the
    /// one in progress.
    /// </summary>
    public class CandidateCacheQueue
    {
        protected List<CandidateViewModel> ApplicationsCacheInProgress = new List<CandidateViewModel>();

        public CandidateCacheQueue()
        {
        }

        public void Add(CandidateViewModel application)
        {
            ApplicationsCacheInProgress.Add(application);
            // Only the add that finds the list empty starts the chain. Later adds wait for the
            // running continuation to reach them.
            if (ApplicationsCacheInProgress.Count == 1)
            {
                StartCache();
            }
        }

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
                            ApplicationsCacheInProgress.Remove(application);
                            StartCache(); // CALL ALWAYS even on exception
                            return;
                        }
                        );
            }
        }

        public void Remove(CandidateViewModel candidateViewModel)
        {
            ApplicationsCacheInProgress.Remove(candidateViewModel);
        }
    }
}
