using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// A document the campaign asks for; Url is the remote file, or the local copy once cached.
    /// </summary>
    public class RequisiteEntity : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public bool Uploaded { get; set; }

        public RequisiteEntity() { }

        public RequisiteEntity(int id, string name, string url, bool uploaded)
        {
            Id = id;
            Name = name;
            Url = url;
            Uploaded = uploaded;
        }
    }
}
