/*
 * Describes a recruiter as the server sends it and converts it into a RecruiterEntity. The nested
 * client, security, group, license and user descriptions are all optional, and ToEntity reads each
 * one only when it is present, falling back to null, false or empty strings. The client part
 * becomes its own ClientEntity, and its security flags control offline and mobile use.
 */
using Eltetec.Recruiter.Entities;
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class RecruiterDescription
    {
        public int Id { get; set; }

        public UserDescription User { get; set; }

        public string Name { get; set; }

        public ClientDescription Client { get; set; }

        public string Token { get; set; }

        public string Acl { get; set; }

        public RecruiterEntity ToEntity()
        {
            // Analytics are anonymised only when a client is present and its
            // MixpanelDirectIdentification is false; a recruiter with no client is not anonymised.
            bool anonymizeAnalytics = Client != null && !Client.MixpanelDirectIdentification;
            RecruiterEntity.Builder builder = new RecruiterEntity.Builder
            {
                Name = Name,
                Id = Id,
                Token = Token,
                Acl = Acl,
                Email = User?.Email,
                Local = User?.Locale,
                AnonymizeAnalytics = anonymizeAnalytics,
            };

            // Without a client, Client, CanUseOffline and CanUseMobile keep whatever defaults the
            // builder has; the security flags are copied only when Security is also present.
            if (Client != null)
            {
                builder.Client = Client.ToEntity();

                if (Client.Security != null)
                {
                    builder.CanUseOffline = Client.Security.Offline;
                    builder.CanUseMobile = Client.Security.Mobile;
                }
            }

            return builder.Build();
        }

        public class ClientDescription
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public SecurityDescription Security { get; set; }

            public GroupDescription Group { get; set; }

            public LicenseDescription License { get; set; }

            public bool MixpanelDirectIdentification { get; set; }

            public ClientEntity ToEntity()
            {
                // A missing Group or License gives an empty string for that name; a License whose
                // Manager is null is not guarded here.
                return new ClientEntity(Id, Name, Group != null ? Group.Name : string.Empty, License != null ? License.Manager.Name : string.Empty);
            }

            public class SecurityDescription
            {
                public bool Offline { get; set; }

                public bool Mobile { get; set; }
            }

            public class GroupDescription
            {
                public string Name { get; set; }
            }

            public class LicenseDescription
            {
                public ManagerDescription Manager { get; set; }

                public class ManagerDescription
                {
                    public string Name { get; set; }
                }
            }
        }

        public class UserDescription
        {
            public string Email { get; set; }

            public string Locale { get; set; }
        }
    }
}
