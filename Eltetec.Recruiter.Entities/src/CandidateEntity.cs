using System;
using System.Collections.Generic;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// The candidate side of an application: answers, evaluations and score. Answers and
    /// Evaluations stay null for entities read from the list.
    /// </summary>
    public class CandidateEntity : Entity
    {
        public enum CandidateStatus
        {
            Qualification,
            NotInterested,
            FINISH
        }

        public int Id { get; set; }
        public CandidateStatus Status { get; set; }
        public DateTime FinishedDate { get; set; }
        public int Score { get; set; }
        public bool ScoreEnabled { get; set; }
        /// <summary>
        /// False when the candidate's videos can no longer be watched.
        /// </summary>
        public bool Available { get; set; }
        public List<AnswerEntity> Answers { get; set; }
        public List<EvaluationEntity> Evaluations { get; set; }
        /// <summary>
        /// Sum of the video answer sizes in bytes, set when the answers are read.
        /// </summary>
        public int TotalAnswersSize { get; set; }

        /// <summary>
        /// Available defaults to true: only the details reply says otherwise.
        /// </summary>
        public class Builder
        {
            public int Id { get; set; }
            public DateTime FinishedDate { get; set; }
            public CandidateStatus Status { get; set; }
            public List<AnswerEntity> Answers { get; set; }
            public List<EvaluationEntity> Evaluations { get; set; }
            public int Score { get; set; }
            public bool ScoreEnabled { get; set; }
            public bool Available { get; set; } = true;

            public CandidateEntity Build()
            {
                return new CandidateEntity
                {
                    Id = Id,
                    FinishedDate = FinishedDate,
                    Status = Status,
                    Answers = Answers,
                    Evaluations = Evaluations,
                    Score = Score,
                    ScoreEnabled = ScoreEnabled,
                    Available = Available
                };
            }
        }
    }
}
