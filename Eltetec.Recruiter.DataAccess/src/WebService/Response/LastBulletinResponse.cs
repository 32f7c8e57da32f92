/*
 * Deserialises the latest-bulletin reply and turns it into a BulletinEntity. ToEntity takes the
 * title and id from the nested content and bulletin, then adds every content page to the builder
 * before building. The nested classes mirror the JSON shape, with snake_case keys mapped through
 * JsonProperty.
 */
using System;
using System.Collections.Generic;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class LastBulletinResponse : WebServiceResponse
    {
        [JsonProperty("bulletin_content")]
        public BulletinContentT BulletinContent { get; set; }

        public BulletinEntity ToEntity()
        {
            // A reply without bulletin_content produces null rather than an empty bulletin.
            if (BulletinContent != null)
            {
                BulletinEntity.Builder builder = new BulletinEntity.Builder
                {
                    Title = BulletinContent.Title,
                    Id = BulletinContent.Bulletin.Id
                };

                // Pages are added in list order, each with its own Order value, so their position
                // in the JSON array and their Order number can differ.
                foreach (Page p in BulletinContent.BulletinContentPages)
                {
                    builder.AddPage(p.Content, p.Order);
                }

                return builder.Build();
            }

            return null;
        }

        public class Bulletin
        {
            /// <summary>
            /// IsoDateTimeConverter reads the activation time as ISO 8601 text.
            /// </summary>
            [JsonConverter(typeof(IsoDateTimeConverter))]
            public DateTime ActivatedAt { get; set; }

            public bool HasMore { get; set; }

            public int Id { get; set; }
        }

        public class BulletinContentT
        {
            public string Title { get; set; }

            public string Page { get; set; }

            public string Locale { get; set; }

            public Bulletin Bulletin { get; set; }

            [JsonProperty("bulletin_content_pages")]
            public List<Page> BulletinContentPages { get; set; }
        }

        public class Page
        {
            public int Order { get; set; }

            public string Content { get; set; }
        }
    }
}
