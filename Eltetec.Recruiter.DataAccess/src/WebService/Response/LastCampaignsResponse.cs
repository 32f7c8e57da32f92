/*
 * Deserialises the recent-campaigns reply and maps each campaign to a CampaignEntity through its
 * own ToModel, while ToEntity maps the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class LastCampaignsResponse : WebServiceResponse
    {
        public List<Campaign> Campaigns { get; set; }

        public class Campaign
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public string Status { get; set; }

            public DateTime LaunchDate { get; set; }

            public int AnswerPeriod { get; set; }

            public string Locale { get; set; }

            public string ExternalData { get; set; }

            /// <summary>
            /// Only Name and Id are carried into the entity; the other fields stay on the DTO.
            /// </summary>
            public CampaignEntity ToModel()
            {
                return new CampaignEntity.Builder
                {
                    Name = Name,

                    Id = Id
                }.Build();
            }
        }

        public List<CampaignEntity> ToEntity()
        {
            // A missing Campaigns list becomes null, not an empty list.
            return Campaigns != null ? Campaigns.Select(c => c.ToModel()).ToList() : null;
        }
    }
}
