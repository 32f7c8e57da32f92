/*
 * Answer content that holds plain text, set through the constructor and writable later.
 */
namespace Eltetec.Recruiter.Entities.AnswerContent
{
    public class TextAnswerContentEntity : AnswerContentEntity
    {
        public string Text { get; set; }

        public TextAnswerContentEntity(string text)
        {
            Text = text;
        }
    }
}
