/*
 * Wraps a list of recruiter descriptions returned next to the web service response status.
 */
using System.Collections.Generic;
using Eltetec.Common.DataAccess.Providers.WebService;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class RecruiterSiblingsResponse : WebServiceResponse
    {
        public List<RecruiterDescription> Recruiters { get; set; }
    }
}
