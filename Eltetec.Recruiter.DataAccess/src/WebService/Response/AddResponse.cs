/*
 * Response type for add calls; it declares no fields of its own.
 */
using Eltetec.Common.DataAccess.Providers.WebService;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class AddResponse : WebServiceResponse
    {
        public AddResponse()
        {
        }
    }
}
