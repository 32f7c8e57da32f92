/*
 * Persists one recruiter's opinion value on an application, storing the recruiter as an Id and a
 * name, which ToEntity turns back into a RecruiterEntity.
 */
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{ 
    public class Opinion : DataTransferObject<OpinionEntity>
    {
        /// <summary>
        /// This key stays local: ToEntity does not pass it on, and FromEntity leaves it unset for
        /// the database to assign.
        /// </summary>
        [PrimaryKey,AutoIncrement]
        public int LocalId { get; set; }
        public int Value { get; set; }
        public int RecruiterId { get; set; }

        public string RecruiterName { get; set; }

        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        public override OpinionEntity ToEntity()
        {
            return new OpinionEntity(
                new RecruiterEntity.Builder
                {
                    Id = RecruiterId,
                    Name = RecruiterName
                }.Build(), Value);
        }

        /// <summary>
        /// Requires entity.Recruiter to be non-null; applicationId defaults to 0 when omitted.
        /// </summary>
        internal static Opinion FromEntity(OpinionEntity entity, int applicationId = 0)
        {
            return new Opinion
            {
                Value = entity.Opinion,
                RecruiterId = entity.Recruiter.Id,
                RecruiterName = entity.Recruiter.Name,
                ApplicationId = applicationId
            };
        }
    }    
}
