/*
 * Question entity holding an id and a text, both set by its only constructor.
 */
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    public class QuestionEntity : Entity
    {
        public int Id { get; set; }
        public string Text { get; set; }

        public QuestionEntity(int id, string text)
        {
            Id = id;
            Text = text;
        }
    }
}
