/*
 * Persists one recruiter's score on one criterion of an application, flattening the criterion and
 * recruiter into columns. ToEntity rebuilds both as new entities from those columns, and
 * FromEntity copies them back out. The local key and ApplicationId never appear in the entity.
 */
using System;
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Evaluation : DataTransferObject<EvaluationEntity>
    {
        [PrimaryKey, AutoIncrement]
        public int LocalId { get; set; }
        /// <summary>
        /// Mirrors EvaluationEntity.Evaluation.
        /// </summary>
        public int Value { get; set; }

        public DateTime CreationDate { get; set; }

        public int RecruiterId { get; set; }

        public String RecruiterName { get; set; }

        /// <summary>
        /// The criterion is copied by value and not linked to a Criterion row, so each evaluation
        /// keeps its own copy of the criterion's Id, name and order.
        /// </summary>
        public int CriterionId { get; set; }
        public String CriterionName { get; set; }
        public int CriterionOrder { get; set; }

        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        public override EvaluationEntity ToEntity()
        {
            return new EvaluationEntity(
                new CriterionEntity(CriterionId, CriterionName, CriterionOrder),
                Value, CreationDate,
                new RecruiterEntity.Builder
                {
                    Id = RecruiterId,
                    Name = RecruiterName
                }.Build());
        }

        /// <summary>
        /// Requires entity.Recruiter and entity.Criterion to be non-null, because both are read
        /// directly. applicationId defaults to 0.
        /// </summary>
        internal static Evaluation FromEntity(EvaluationEntity entity, int applicationId = 0)
        {
            return new Evaluation
            {
                Value = entity.Evaluation,
                CreationDate = entity.CreationDate,
                RecruiterId = entity.Recruiter.Id,
                RecruiterName = entity.Recruiter.Name,
                CriterionId = entity.Criterion.Id,
                CriterionName = entity.Criterion.Name,
                CriterionOrder = entity.Criterion.Order,
                ApplicationId = applicationId
            };
        }
    }
}
