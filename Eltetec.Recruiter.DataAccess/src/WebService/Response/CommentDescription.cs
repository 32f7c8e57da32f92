/*
 * A deserialized comment with its author, text, id and ISO 8601 date, which ToEntity turns into a
 * CommentEntity.
 */
using System;
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class CommentDescription
    {
        
        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
        public DateTime Date { get; set; }

        public RecruiterDescription Recruiter { get; set; }

        public string Content { get; set; }


        public int Id { get; set; }

        /// <summary>
        /// Recruiter must be present, and the JSON date becomes the entity's creation date.
        /// </summary>
        internal Eltetec.Recruiter.Entities.CommentEntity ToEntity()
        {
            return new Eltetec.Recruiter.Entities.CommentEntity.Builder()
            {
                CreationDate = this.Date,
                Recruiter = this.Recruiter.ToEntity(),
                Content = Content,
                Id = this.Id
            }.Build();
        }
    }
}
