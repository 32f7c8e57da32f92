using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// Client company a recruiter account belongs to; Group and Csm are empty strings when the
    /// server sends no group or account manager.
    /// </summary>
    public class ClientEntity : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public string Csm { get; set; }

        public ClientEntity(int id, string name, string group, string csm)
        {
            Id = id;
            Name = name;
            Group = group;
            Csm = csm;
        }
    }
}
