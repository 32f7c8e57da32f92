namespace Eltetec.Recruiter.Entities.AnswerContent
{
    /// <summary>
    /// Base of the answer contents; the concrete class follows AnswerEntity.Type.
    /// </summary>
    public abstract class AnswerContentEntity : Eltetec.Common.Entities.Entity
    {
    }
}
