/*
 * Wraps a CommentEntity, exposing its recruiter, content and id as properties that read and write
 * straight through to the entity, so changing the model changes the entity.
 */
using Eltetec.Recruiter.Entities;
using System;

namespace Eltetec.Recruiter.Business.Models
{
    public class CommentModel : Model
    {
        public CommentEntity Entity { get; private set; }
        public RecruiterEntity Recruiter
        {
            get { return Entity.Recruiter; }
            set { Entity.Recruiter = value; }
        }
        public DateTime CreationDate { get { return Entity.CreationDate; } }
        public string Content
        {
            get { return Entity.Content; }
            set { Entity.Content = value; }
        }
        public int Id
        {
            get { return Entity.Id; }
            set { Entity.Id = value; }
        }

        public int LocalId { get { return Entity.LocalId; } }

        public CommentModel() : this(new CommentEntity()) { }

        public CommentModel(CommentEntity entity)
        {
            Entity = entity;
        }

        public void UpdateContent(string newContent)
        {
            Content = newContent;
        }

        /// <summary>
        /// True only once Id is non-zero; UpdateContent does not check it.
        /// </summary>
        public bool IsUpdatable { get { return Id != 0; } }
    }
}
