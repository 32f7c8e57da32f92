/*
 * Holds one candidate's application as a mutable entity, with a nested Builder that copies its own
 * properties into a new instance. Beside the candidate data, the entity carries source flags
 * (DetailsFetch, DetailsCached, FromCache) and dates. The class itself enforces no link among
 * them.
 */
using System;
using System.Collections.Generic;
using Eltetec.Common.Entities;

namespace Eltetec.Recruiter.Entities
{
    /// <summary>
    /// One candidate's application to a campaign. Entities from the list carry no Comments,
    /// Opinions, Requisites or answers (null); DetailsFetch tells when the details were read.
    /// </summary>
    public class ApplicationEntity : Entity
    {
        /// <summary>
        /// Folder defaults to OnGoing, the enum's first member (0), on both the entity and the
        /// Builder.
        /// </summary>
        public enum ApplicationFolder
        {
            OnGoing,
            Shortlist,
            Archive
        }

        /// <summary>
        /// New means not yet opened.
        /// </summary>
        public enum Filter
        {
            /// <summary>
            /// All is 0, and so the value of any unset Filter.
            /// </summary>
            All,
            New
        }

        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string UrlPreviewImage { get; set; }
        public CampaignEntity Campaign { get; set; }
        public CandidateEntity Candidate { get; set; }
        public RecruiterEntity Recruiter { get; set; }
        public ApplicationFolder Folder { get; set; }
        public bool Opened { get; set; }
        /// <summary>
        /// Unset dates stay at DateTime.MinValue, both here and after Build when the Builder's date
        /// was not set.
        /// </summary>
        public DateTime OpenedDate { get; set; }
        public bool Evaluable { get; set; }
        public DateTime UpdatedDate { get; set; }
        public DateTime CachedDate { get; set; }
        public bool DetailsFetch { get; set; }
        /// <summary>
        /// Builder has no DetailsCached, so any entity from Build starts with it false; only direct
        /// assignment sets it.
        /// </summary>
        public bool DetailsCached { get; set; }
        public bool FromCache { get; set; }
        public List<CommentEntity> Comments { get; set; }
        public List<OpinionEntity> Opinions { get; set; }
        public List<RequisiteEntity> Requisites { get; set; }

        /// <summary>
        /// All lists start null until assigned.
        /// </summary>
        public ApplicationEntity() { }

        /// <summary>
        /// Builder mirrors every entity property except DetailsCached. Build may be called more
        /// than once, each time giving a new entity.
        /// </summary>
        public class Builder
        {
            public int Id { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }
            public string PhoneNumber { get; set; }
            public string UrlPreviewImage { get; set; }
            public CampaignEntity Campaign { get; set; }
            public CandidateEntity Candidate { get; set; }
            public RecruiterEntity Recruiter { get; set; }
            public ApplicationFolder Folder { get; set; }
            public bool Opened { get; set; }
            public DateTime OpenedDate { get; set; }
            public bool Evaluable { get; set; }
            public DateTime UpdatedDate { get; set; }
            public DateTime CachedDate { get; set; }
            public bool DetailsFetch { get; set; }
            public bool FromCache { get; set; }
            public List<CommentEntity> Comments { get; set; }
            public List<OpinionEntity> Opinions { get; set; }
            public List<RequisiteEntity> Requisites { get; set; }

            public ApplicationEntity Build()
            {
                // Lists and entity references are assigned, not copied. The built entity and the
                // Builder share the same Comments, Opinions and Requisites lists, so adding to one
                // shows in the other and in every entity built from it.
                return new ApplicationEntity
                {
                    Id = Id,
                    FirstName = FirstName,
                    LastName = LastName,
                    Email = Email,
                    PhoneNumber = PhoneNumber,
                    UrlPreviewImage = UrlPreviewImage,
                    Campaign = Campaign,
                    Candidate = Candidate,
                    Recruiter = Recruiter,
                    Folder = Folder,
                    Opened = Opened,
                    OpenedDate = OpenedDate,
                    Evaluable = Evaluable,
                    UpdatedDate = UpdatedDate,
                    CachedDate = CachedDate,
                    DetailsFetch = DetailsFetch,
                    FromCache = FromCache,
                    Comments = Comments,
                    Opinions = Opinions,
                    Requisites = Requisites
                };
            }
        }
    }
}
