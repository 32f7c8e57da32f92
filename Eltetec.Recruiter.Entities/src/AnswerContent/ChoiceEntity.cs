namespace Eltetec.Recruiter.Entities.AnswerContent
{
    /// <summary>
    /// One offered choice; Selected tells whether the candidate picked it.
    /// </summary>
    public class ChoiceEntity : Eltetec.Common.Entities.Entity
    {
        public string Text { get; set; }
        public bool Selected { get; set; }
        public int Score { get; set; }

        public ChoiceEntity(string text, bool selected, int score)
        {
            Text = text;
            Selected = selected;
            Score = score;
        }
    }
}
