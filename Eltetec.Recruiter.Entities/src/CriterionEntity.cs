using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// A campaign's evaluation criterion; Order is its position, which the server's evaluations
    /// refer to.
    /// </summary>
    public class CriterionEntity : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }

        public CriterionEntity() { }

        public CriterionEntity(int id, string name, int order)
        {
            Id = id;
            Name = name;
            Order = order;
        }
    }
}
