/*
 * Carries pairs of application id and last-update time, and converts each pair to an
 * ApplicationUpdateAtEntity.
 */
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class ApplicationUpdateAtListItemResponse
    {
        public int Id { get; set; }

        /// <summary>
        /// Nullable, so a missing or null updated_at passes through as null rather than as a
        /// default date.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter)), JsonProperty("updated_at")]
        public DateTime? UpdateAt { get; set; }

        public ApplicationUpdateAtEntity ToEntity()
        {
            return new ApplicationUpdateAtEntity(UpdateAt, this.Id);
        }
    }

    public class ApplicationUpdateAtListResponse : WebServiceResponse
    {
        public List<ApplicationUpdateAtListItemResponse> Applications { get; set; }

        public int Total { get; set; }
    }
}
