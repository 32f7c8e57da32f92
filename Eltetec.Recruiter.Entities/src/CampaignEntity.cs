/*
 * Campaign entity with an id, a name and its criterion list, built through a nested Builder.
 */
using System.Collections.Generic;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    public class CampaignEntity : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Created directly, an entity has Criterions null; only one built by Builder starts with a
        /// list.
        /// </summary>
        public List<CriterionEntity> Criterions { get; set; }

        /// <summary>
        /// Criterions defaults to an empty list: the list replies send none.
        /// </summary>
        public class Builder
        {
            public int Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Each Builder gets its own empty list, which Build passes on as the same instance,
            /// not a copy.
            /// </summary>
            public List<CriterionEntity> Criterions { get; set; } = new List<CriterionEntity>();

            public CampaignEntity Build()
            {
                return new CampaignEntity
                {
                    Id = Id,
                    Name = Name,
                    Criterions = Criterions
                };
            }
        }
    }
}
