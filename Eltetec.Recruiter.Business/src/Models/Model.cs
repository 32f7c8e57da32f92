/*
 * Empty abstract base that AnswerModel and ApplicationModel derive from.
 */
namespace Eltetec.Recruiter.Business.Models
{
    public abstract class Model
    {
        public Model()
        {
        }
    }
}
