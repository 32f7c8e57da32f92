using System;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// Server's last change date of one application; null when the server has none.
    /// </summary>
    public class ApplicationUpdateAtEntity : Entity
    {
        public int Id { get; set; }
        public DateTime? UpdatedDate { get; set; }

        public ApplicationUpdateAtEntity(DateTime? updatedDate, int id)
        {
            UpdatedDate = updatedDate;
            Id = id;
        }
    }
}
