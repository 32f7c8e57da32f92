/*
 * Describes one entry of an application-list reply and the list reply itself.
 * ApplicationListItemResponse.ToEntity builds a summary ApplicationEntity with DetailsFetch false.
 * The summary carries only the campaign name, the candidate id and finish date, contact fields,
 * the folder and dates. Answers, evaluations, comments and opinions stay unset in this summary.
 */
using System;
using System.Collections.Generic;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class ApplicationListItemResponse
    {
        public class CampaignApplication
        {
            public string Name { get; set; }
        }

        public class CandidateApplication
        {
            public int Id { get; set; }


            [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter)), JsonProperty("validated_at")]
            public DateTime ValidatedAt { get; set; }
        }

        public bool Read { get; set; }

        public int Id { get; set; }

        public UserApplication User { get; set; }

        public string Avatar { get; set; }

        public string Folder { get; set; }

        public CandidateApplication Candidate { get; set; }

        public CampaignApplication Campaign { get; set; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter)), JsonProperty("updated_at")]
        public DateTime UpdateAt { get; set; }

        public ApplicationEntity ToEntity()
        {
            ApplicationEntity.ApplicationFolder folder;

            // Same mapping as the details reply: "shortlisted" becomes Shortlist, "archived"
            // becomes Archive, and anything else, including null, becomes OnGoing.
            folder = Folder == "shortlisted" ? ApplicationEntity.ApplicationFolder.Shortlist : Folder == "archived" ? ApplicationEntity.ApplicationFolder.Archive : ApplicationEntity.ApplicationFolder.OnGoing;

            // Campaign, Candidate and User are dereferenced without checks, so every list item
            // needs them in the JSON.
            return new ApplicationEntity.Builder()
            {
                DetailsFetch = false,
                Folder = folder,
                Campaign = new CampaignEntity.Builder()
                {
                    Name = this.Campaign.Name
                }.Build(),
                Opened = Read,
                UrlPreviewImage = this.Avatar,
                Candidate = new CandidateEntity.Builder()
                {
                    Id = this.Candidate.Id,
                    FinishedDate = this.Candidate.ValidatedAt
                }.Build(),
                Email = User.Email,
                FirstName = User.FirstName,
                LastName = User.LastName,
                PhoneNumber = User.Phone,
                Id = Id,
                UpdatedDate = UpdateAt,
                FromCache = false
            }.Build();
        }
    }

    public class ApplicationListResponse : WebServiceResponse
    {
        public List<ApplicationListItemResponse> Applications { get; set; }

        /// <summary>
        /// A count sent alongside the list; nothing here ties it to Applications.Count.
        /// </summary>
        public int Total { get; set; }
    }
}
