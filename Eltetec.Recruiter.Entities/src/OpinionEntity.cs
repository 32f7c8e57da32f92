using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// A recruiter's opinion of an application: +1 (up) or -1 (down).
    /// </summary>
    public class OpinionEntity : Entity
    {
        public RecruiterEntity Recruiter { get; set; }
        public int Opinion { get; set; }

        public OpinionEntity() { }

        public OpinionEntity(RecruiterEntity recruiter, int opinion)
        {
            Recruiter = recruiter;
            Opinion = opinion;
        }
    }
}
