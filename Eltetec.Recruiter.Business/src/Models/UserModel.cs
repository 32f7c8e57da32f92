/*
 * Holds the signed-in user's recruiter accounts and the active recruiter, raising an event
 * whenever either is replaced. SwitchRecruiter trades the current recruiter's token for a login on
 * another recruiter's client. It refuses the login if mobile use is not allowed, otherwise makes
 * it current, logs the connection and starts a campaign fetch without waiting for it.
 * CreateRecruiter wraps an entity, or the raw fields for one, in a RecruiterModel wired to proxies
 * from the shared BusinessServiceProvider.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.Business;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.Business.Models
{
    public class UserModel
    {
        public delegate void RecruiterChangedHandler(RecruiterModel oldRecruiter, RecruiterModel newRecruiter);
        public event RecruiterChangedHandler RecruiterChanged;
        public event EventHandler RecruitersChanged;
        
        public List<RecruiterEntity> Recruiters
        {
            get { return _recruiters; }
            set
            {
                _recruiters = value;
                // Fires only when the list is reassigned; adding to or removing from the existing
                // list raises nothing.
                RecruitersChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private List<RecruiterEntity> _recruiters = new List<RecruiterEntity>();
        
        /// <summary>
        /// Public setter on the backing value, so assigning here directly skips RecruiterChanged.
        /// </summary>
        public RecruiterModel _currentRecruiter { get; set; }

        public RecruiterModel CurrentRecruiter
        {
            get => _currentRecruiter;
            set
            {
                // The old value is captured before overwriting so handlers get both. The event
                // fires even when the same instance is assigned again.
                RecruiterModel oldRecruiter = _currentRecruiter;
                _currentRecruiter = value;
                RecruiterChanged?.Invoke(oldRecruiter, _currentRecruiter);
            }
        }

        public async Task SwitchRecruiter(RecruiterEntity toRecruiter)
        {
            // Needs CurrentRecruiter already set, since its token authorises the login on the
            // target recruiter's client.
            var login = await BusinessServiceProvider.Instance.GetProxy<RecruiterProxyService>().LoginWithToken(CurrentRecruiter.Token, toRecruiter.Client.Id);
            // The throw comes before any assignment, so a refused login leaves the current
            // recruiter and its event untouched.
            if (!login.CanUseMobile) {
                throw new RecruiterEntity.LoginErrorException(new RecruiterEntity.LoginError(RecruiterEntity.LoginError.ErrorType.SECURITY_ERROR));
            }

            CurrentRecruiter = new RecruiterModel(login,
               BusinessServiceProvider.Instance.GetProxy<ApplicationProxyService>(), 
               BusinessServiceProvider.Instance.GetProxy<RecruiterProxyService>(),
               BusinessServiceProvider.Instance.GetProxy<BulletinProxyService>());

            await BusinessServiceProvider.Instance.GetProxy<RecruiterProxyService>().LogConnection(CurrentRecruiter.Token);

            // Not awaited: the method completes once the connection is logged, and a failed fetch
            // is only written to the debug log.
            CurrentRecruiter.FetchCampaigns(RecruiterModel.NbCampaignsFetched).ContinueWith(e =>
            {
                if (e.IsFaulted)
                {
                    Logger.Debug(e.Exception.ToString());
                }
            });
        }

        public RecruiterModel CreateRecruiter(string token, int id, string name, int clientId, string clientName, bool canUseOffline, string clientGroup, string clientCsm, string acl, string email, string local)
        {
            var builder = new RecruiterEntity.Builder
            {
                Token      = token,
                Name       = name,
                Id         = id,
                Acl        = acl,
                Email      = email,
                Local      = local,
                Client     = new ClientEntity(clientId, clientName, clientGroup, clientCsm),
                CanUseOffline = canUseOffline,
            };
            return CreateRecruiter(builder.Build());
        }

        /// <summary>
        /// Builds a new model on every call; neither CurrentRecruiter nor Recruiters is changed.
        /// </summary>
        public RecruiterModel CreateRecruiter(RecruiterEntity entity)
        {
            return new RecruiterModel(entity,
                BusinessServiceProvider.Instance.GetProxy<ApplicationProxyService>(),
                BusinessServiceProvider.Instance.GetProxy<RecruiterProxyService>(),
                BusinessServiceProvider.Instance.GetProxy<BulletinProxyService>()
            );
        }

    }
}
