namespace Eltetec.Recruiter.Entities.AnswerContent
{
    /// <summary>
    /// The date is kept as the text received and shown as it is.
    /// </summary>
    public class DateAnswerContentEntity : AnswerContentEntity
    {
        public string Date { get; set; }

        public DateAnswerContentEntity(string date)
        {
            Date = date;
        }
    }
}
