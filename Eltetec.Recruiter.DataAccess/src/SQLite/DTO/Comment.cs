/*
 * Stores one recruiter comment on an application under its own auto-incremented local key, beside
 * the server id when one is known. A DistantId of 0 marks a comment with no server id. In that
 * case ToEntity exposes LocalId as the entity Id, and FromEntity recognizes this to restore the 0.
 */
using System;
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Comment : DataTransferObject<CommentEntity>
    {
        [PrimaryKey, AutoIncrement]
        public int LocalId { get; set; }
        /// <summary>
        /// Example: LocalId 7 and DistantId 0 give entity Id 7, which maps back to DistantId 0.
        /// LocalId 7 and DistantId 42 give Id 42, which is kept as 42.
        /// </summary>
        public int DistantId { get; set; }
        public int RecruiterId { get; set; }

        public String RecruiterName { get; set; }

        public DateTime CreationDate { get; set; }

        public String Content { get; set; }

        [ForeignKey(typeof(Application))]
        public int ApplicationId { get; set; }

        /// <summary>
        /// FromEntity does not set this, so it starts false; Application.ToEntity leaves out rows
        /// where it is true.
        /// </summary>
        public bool Deleted { get; set; }

        public override CommentEntity ToEntity()
        {
            return new CommentEntity.Builder
            {
                CreationDate = CreationDate,
                Content = Content,
                Id = DistantId == 0 ? LocalId : DistantId,
                LocalId = LocalId,
                Recruiter = new RecruiterEntity.Builder
                {
                    Id = RecruiterId,
                    Name = RecruiterName
                }.Build(),
            }.Build();
        }

        /// <summary>
        /// applicationId defaults to 0; Application.FromEntity passes the owning application's Id.
        /// </summary>
        public static Comment FromEntity(CommentEntity entity, int applicationId = 0)
        {
            return new Comment
            {
                Content = entity.Content,
                CreationDate = entity.CreationDate,
                // An entity read back from a row without a server id carries its local key as Id.
                DistantId = entity.Id == entity.LocalId ? 0 : entity.Id,
                RecruiterId = entity.Recruiter.Id,
                RecruiterName = entity.Recruiter.Name,
                ApplicationId = applicationId,
                LocalId = entity.LocalId
            };
        }
    }
}
