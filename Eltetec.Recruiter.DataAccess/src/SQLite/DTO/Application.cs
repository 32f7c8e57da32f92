/*
 * Maps a cached job application between its SQLite row and the domain ApplicationEntity. The row
 * flattens the candidate, campaign name and recruiter Id into scalar columns. Opinions, comments,
 * requisites, answers, evaluations and criteria are kept in child tables that point back through
 * their ApplicationId foreign key. FromEntity builds the row and its child rows, passing the
 * application Id to each child's FromEntity. ToEntity reverses this by calling each child's
 * ToEntity and marks the result as read from cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.DataAccess.Providers.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Eltetec.Recruiter.DataAccess.SQLite.DTO
{
    public class Application : DataTransferObject<ApplicationEntity>
    {
        /// <summary>
        /// Not auto-incremented: the key is the application Id taken from the entity, which
        /// GetPrimaryKey also returns.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public String FirstName { get; set; }

        public String LastName { get; set; }

        public String Email { get; set; }

        public String PhoneNumber { get; set; }

        /// <summary>
        /// Holds the ApplicationFolder name; ToEntity maps "Shortlist" and "Archive" back and
        /// treats any other value, null included, as OnGoing.
        /// </summary>
        public String Folder { get; set; }

        public String UrlPreviewImage { get; set; }

        public Boolean Opened { get; set; }

        public DateTime OpenedDate { get; set; }

        public Boolean Evaluable { get; set; }

        /// <summary>
        /// Stores the entity's DetailsFetch flag under another name.
        /// </summary>
        public Boolean HasDetails { get; set; }

        public DateTime CachedDate { get; set; }

        public DateTime UpdatedDate { get; set; }

        public bool Available { get; set; }

        /// <summary>
        /// Each child list lives in its own table, linked by ApplicationId; full cascade lets
        /// SQLiteNetExtensions' cascading operations carry the children along with this row.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Opinion> Opinions { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Comment> Comments { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Requisite> Requisites { get; set; }

        /// <summary>
        /// Together with Available, the columns from CandidateId through ScoreEnabled hold the
        /// flattened candidate, which ToEntity rebuilds into a CandidateEntity.
        /// </summary>
        public int CandidateId { get; set; }

        public int Score { get; set; }

        /// <summary>
        /// The candidate status by its enum name.
        /// </summary>
        public String Status { get; set; }

        public DateTime FinishedDate { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Answer> Answers { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Evaluation> Evaluations { get; set; }

        public bool ScoreEnabled { get; set; }

        /// <summary>
        /// Only the campaign name is kept here; the campaign's criteria go to the Criterions child
        /// table.
        /// </summary>
        public String CampaignName { get; set; }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<Criterion> Criterions { get; set; }

        /// <summary>
        /// Only the recruiter Id is stored, so the rebuilt RecruiterEntity carries nothing but this
        /// Id.
        /// </summary>
        public int RecruiterId { get; set; }

        /// <summary>
        /// Status must hold a CandidateStatus name, because Enum.Parse throws on null or unknown
        /// text. Every child list must also be populated, because LINQ Select throws on a null
        /// source.
        /// </summary>
        public override ApplicationEntity ToEntity()
        {
            var candidateEntity = new CandidateEntity.Builder
            {
                Id = CandidateId,
                Score = Score,
                Status = (CandidateEntity.CandidateStatus)Enum.Parse(typeof(CandidateEntity.CandidateStatus), Status),
                FinishedDate = FinishedDate,
                ScoreEnabled = ScoreEnabled,
                Answers = Answers.Select(dto => dto.ToEntity()).ToList(),
                Evaluations = Evaluations.Select(dto => dto.ToEntity()).ToList(),
                Available = Available
            }.Build();

            // Comments flagged Deleted are filtered out, so such a row stays in its table but no
            // longer appears on the entity. FromCache is always true for entities built here.
            return new ApplicationEntity.Builder
            {
                Id = Id,
                Campaign = new CampaignEntity.Builder
                {
                    Name = CampaignName,
                    Criterions = Criterions.Select(dto => dto.ToEntity()).ToList()
                }.Build(),
                Candidate = candidateEntity,
                Recruiter = new RecruiterEntity.Builder
                {
                    Id = RecruiterId
                }.Build(),
                Email = Email,
                Evaluable = Evaluable,
                FirstName = FirstName,
                LastName = LastName,
                Folder = Folder == "Shortlist"
                    ? ApplicationEntity.ApplicationFolder.Shortlist
                    : Folder == "Archive"
                        ? ApplicationEntity.ApplicationFolder.Archive
                        : ApplicationEntity.ApplicationFolder.OnGoing,
                Opened = Opened,
                PhoneNumber = PhoneNumber,
                UrlPreviewImage = UrlPreviewImage,
                Comments = Comments.Where(dto => !dto.Deleted).Select(dto => dto.ToEntity()).ToList(),
                Opinions = Opinions.Select(dto => dto.ToEntity()).ToList(),
                CachedDate = CachedDate,
                UpdatedDate = UpdatedDate,
                DetailsFetch = HasDetails,
                OpenedDate = OpenedDate,
                FromCache = true,
                Requisites = Requisites.Select(r => r.ToEntity()).ToList()
            }.Build();
        }

        /// <summary>
        /// Copies scalars straight across and writes Status and Folder as enum names, which
        /// ToEntity parses back.
        /// </summary>
        public static Application FromEntity(ApplicationEntity entity)
        {
            var application = new Application
            {
                Id = entity.Id,
                RecruiterId = entity.Recruiter.Id,
                CampaignName = entity.Campaign.Name,
                CandidateId = entity.Candidate.Id,
                Score = entity.Candidate.Score,
                Status = entity.Candidate.Status.ToString(),
                FinishedDate = entity.Candidate.FinishedDate,
                ScoreEnabled = entity.Candidate.ScoreEnabled,
                Available = entity.Candidate.Available,
                Email = entity.Email,
                Evaluable = entity.Evaluable,
                FirstName = entity.FirstName,
                LastName = entity.LastName,
                Folder = entity.Folder.ToString(),
                Opened = entity.Opened,
                PhoneNumber = entity.PhoneNumber,
                UrlPreviewImage = entity.UrlPreviewImage,
                CachedDate = entity.CachedDate,
                UpdatedDate = entity.UpdatedDate,
                HasDetails = entity.DetailsFetch,
                OpenedDate = entity.OpenedDate
            };

            // Child rows are built only when the candidate has Answers; otherwise every child list
            // stays null. Each child takes application.Id as its ApplicationId foreign key.
            if (entity.Candidate.Answers != null)
            {
                application.Requisites = entity.Requisites.Select(r => Requisite.FromEntity(r, application.Id)).ToList();
                application.Answers = entity.Candidate.Answers.Select(m => Answer.FromEntity(m, application.Id)).ToList();
                application.Evaluations =
                    entity.Candidate.Evaluations.Select(m => Evaluation.FromEntity(m, application.Id)).ToList();
                application.Opinions = entity.Opinions.Select(m => Opinion.FromEntity(m, application.Id)).ToList();
                application.Comments = entity.Comments.Select(m => Comment.FromEntity(m, application.Id)).ToList();
                application.Criterions =
                    entity.Campaign.Criterions.Select(m => Criterion.FromEntity(m, application.Id)).ToList();
            }

            return application;
        }

        public override int GetPrimaryKey()
        {
            return Id;
        }
    }
}
