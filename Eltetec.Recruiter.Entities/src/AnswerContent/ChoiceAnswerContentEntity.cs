using System.Collections.Generic;
using System.Linq;

namespace Eltetec.Recruiter.Entities.AnswerContent
{
    /// <summary>
    /// Every offered choice, in order, each marked selected or not. UseScore tells whether the
    /// choices' scores are shown. The constructor parameters are named after the properties, so
    /// the JSON that the local cache writes reads back through the constructor.
    /// </summary>
    public abstract class ChoiceAnswerContentEntity : AnswerContentEntity
    {
        public List<ChoiceEntity> Choices { get; set; }
        public bool UseScore { get; set; }

        protected ChoiceAnswerContentEntity(IEnumerable<ChoiceEntity> choices, bool useScore)
        {
            Choices = choices.ToList();
            UseScore = useScore;
        }
    }

    public class SimpleChoiceAnswerContentEntity : ChoiceAnswerContentEntity
    {
        public SimpleChoiceAnswerContentEntity(IEnumerable<ChoiceEntity> choices, bool useScore) : base(choices, useScore)
        {
        }
    }

    public class MultipleChoiceAnswerContentEntity : ChoiceAnswerContentEntity
    {
        public MultipleChoiceAnswerContentEntity(IEnumerable<ChoiceEntity> choices, bool useScore) : base(choices, useScore)
        {
        }
    }
}
