/*
 * One recruiter's mark on one criterion, with its date; a plain data holder with an empty and a
 * full constructor.
 */
using System;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// One recruiter's mark (1 to 5) of a candidate on one campaign criterion.
    /// </summary>
    public class EvaluationEntity : Entity
    {
        public CriterionEntity Criterion { get; set; }
        public int Evaluation { get; set; }
        public DateTime CreationDate { get; set; }
        public RecruiterEntity Recruiter { get; set; }

        /// <summary>
        /// Leaves Criterion and Recruiter null and CreationDate at DateTime.MinValue.
        /// </summary>
        public EvaluationEntity() { }

        public EvaluationEntity(CriterionEntity criterion, int evaluation, DateTime creationDate, RecruiterEntity recruiter)
        {
            Criterion = criterion;
            Evaluation = evaluation;
            CreationDate = creationDate;
            Recruiter = recruiter;
        }
    }
}
