using Eltetec.Common.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// A candidate's answer to one question; Content's class follows Type and is null when the
    /// question was not answered.
    /// </summary>
    public class AnswerEntity : Entity
    {
        public enum AnswerType
        {
            Text,
            Date,
            SimpleChoice,
            MultipleChoice,
            Video
        }

        public int Id { get; set; }
        public AnswerType Type { get; set; }
        public AnswerContentEntity Content { get; set; }
        public QuestionEntity Question { get; set; }
        public bool Opened { get; set; }
        /// <summary>
        /// How many choices the question allows; 1 means single choice.
        /// </summary>
        public int MaxChoices { get; set; }

        public AnswerEntity() { }

        public class Builder
        {
            public int Id { get; set; }
            public AnswerType Type { get; set; }
            public AnswerContentEntity Content { get; set; }
            public QuestionEntity Question { get; set; }
            public bool Opened { get; set; }
            public int MaxChoices { get; set; }

            public AnswerEntity Build()
            {
                return new AnswerEntity
                {
                    Id = Id,
                    Type = Type,
                    Content = Content,
                    Question = Question,
                    Opened = Opened,
                    MaxChoices = MaxChoices
                };
            }
        }
    }
}
