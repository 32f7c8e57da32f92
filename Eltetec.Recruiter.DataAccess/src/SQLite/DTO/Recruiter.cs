/*
 * Caches a recruiter in one row keyed by the recruiter Id, together with the Id and name of the
 * recruiter's client.
 */
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Recruiter : DataTransferObject<RecruiterEntity>
    {
        /// <summary>
        /// Taken from the entity rather than generated, and returned by GetPrimaryKey.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }

        public int ClientId { get; set; }

        public string ClientName { get; set; }

        public override int GetPrimaryKey()
        {
            return Id;
        }

        /// <summary>
        /// Always builds a ClientEntity and passes empty strings for its last two arguments. For a
        /// recruiter saved without a client, this yields a client with Id 0 and a null name.
        /// </summary>
        public override RecruiterEntity ToEntity()
        {
            return new RecruiterEntity.Builder
            {
                Id = Id,
                Name = Name,
                Client = new ClientEntity(ClientId, ClientName, "", "")
            }.Build();
        }

        public static Recruiter FromEntity(RecruiterEntity entity)
        {
            var recruiter = new Recruiter
            {
                Id = entity.Id,
                Name = entity.Name                
            };

            // Client fields are copied only when a client is present; otherwise ClientId stays 0
            // and ClientName stays null.
            if (entity.Client != null)
            {
                recruiter.ClientId = entity.Client.Id;
                recruiter.ClientName = entity.Client.Name;
            }

            return recruiter;
        }
    }
}
