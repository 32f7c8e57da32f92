using System;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// A recruiter's comment on an application. Id is the server's (0 until the server has it);
    /// LocalId is the local cache's.
    /// </summary>
    public class CommentEntity : Entity
    {
        public int Id { get; set; }
        public int LocalId { get; set; }
        public string Content { get; set; }
        public DateTime CreationDate { get; set; }
        public RecruiterEntity Recruiter { get; set; }

        public CommentEntity() { }

        public class Builder
        {
            public int Id { get; set; }
            public int LocalId { get; set; }
            public string Content { get; set; }
            public DateTime CreationDate { get; set; }
            public RecruiterEntity Recruiter { get; set; }

            public CommentEntity Build()
            {
                return new CommentEntity
                {
                    Id = Id,
                    LocalId = LocalId,
                    Content = Content,
                    CreationDate = CreationDate,
                    Recruiter = Recruiter
                };
            }
        }
    }
}
