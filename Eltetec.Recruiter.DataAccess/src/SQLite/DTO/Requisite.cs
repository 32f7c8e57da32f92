/*
 * Persists a requisite attached to an application, with an auto-incremented local key kept beside
 * the entity's Id.
 */
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Requisite : DataTransferObject<RequisiteEntity>
    {
        [PrimaryKey, AutoIncrement]
        public int LocalId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }

        public bool Uploaded { get; set; }

        /// <summary>
        /// Id comes from the entity. ToEntity passes Id, Name, Url and Uploaded, so the local key
        /// never leaves the database.
        /// </summary>
        public int Id { get; set; }
        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        public override RequisiteEntity ToEntity()
        {
            return new RequisiteEntity(Id, Name, Url, Uploaded);
        }

        /// <summary>
        /// Unlike the other child rows, applicationId has no default and must be supplied.
        /// </summary>
        public static Requisite FromEntity(RequisiteEntity entity, int applicationId)
        {
            return new Requisite
            {
                Id = entity.Id,
                Url = entity.Url,
                Name = entity.Name,
                ApplicationId = applicationId,
                Uploaded = entity.Uploaded

            };
        }
    }
}
