/*
 * Converts a campaign criterion between its entity and a per-application row. The entity carries
 * only Id, Name and Order.
 */
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    /// <summary>
    /// Criterion row of one application, keyed on the device: the applications of a campaign
    /// share its criteria's Ids.
    /// </summary>
    public class Criterion : DataTransferObject<CriterionEntity>
    {
        /// <summary>
        /// sqlite-net generates this key on insert. FromEntity leaves it unset and ToEntity drops
        /// it, so it never reaches the entity.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int LocalId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        public override CriterionEntity ToEntity()
        {
            return new CriterionEntity(Id, Name, Order);
        }

        /// <summary>
        /// applicationId defaults to 0 when omitted; Application.FromEntity passes the owning
        /// application's Id.
        /// </summary>
        public static Criterion FromEntity(CriterionEntity entity, int applicationId = 0)
        {
            return new Criterion
            {
                Id = entity.Id,
                Name = entity.Name,
                Order = entity.Order,
                ApplicationId = applicationId
            };
        }
    }
}
