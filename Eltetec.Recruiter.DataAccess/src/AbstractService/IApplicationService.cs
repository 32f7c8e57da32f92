/*
 * Declares the application operations open to a recruiter: paged, filtered and searchable listing,
 * listing by date, fetching one application, moving it to a folder, reading last-update records
 * for several ids, and checking evaluation rights.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.Entities;
using Eltetec.Recruiter.Entities;

namespace Eltetec.Recruiter.DataAccess.AbstractService
{
    public interface IApplicationService : IBusinessService
    {
        /// <summary>
        /// Each call takes a session token; quantity and offset select the page, and search is
        /// optional, defaulting to null.
        /// </summary>
        Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId,
            int quantity, int offset, ApplicationEntity.Filter filter, string search = null);

        Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date);

        Task<ApplicationEntity> FetchApplication(string token, int applicationId);

        Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder);

        Task<List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, List<int> applicationIds);

        Task<bool> CanEvaluate(string token, int candidateId);
    }
}
