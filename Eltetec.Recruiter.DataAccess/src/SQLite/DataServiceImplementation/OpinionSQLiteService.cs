/*
 * Keeps a recruiter's opinion value for an application in SQLite. AddOpinion removes the existing
 * opinions of the application's recruiter through DeleteOpinion, then inserts the new one, so
 * repeated adds replace the earlier value.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using System;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
	[DataAccessService(typeof(IOpinionService), typeof(SQLiteDataProvider))]
	public class OpinionSQLiteService : SQLiteService, IOpinionService
	{
		/// <summary>
		/// Holds the same provider that the constructor also passes to the base class.
		/// </summary>
		private SQLiteDataProvider Provider;

		public OpinionSQLiteService(SQLiteDataProvider provider)
			: base(provider)
		{
			this.Provider = provider;
		}

		public async Task<int> AddOpinion(string token, int applicationId, int opinion)
		{
			var searchedApplication = await this.Provider.Find<Application>(applicationId);
			var searchedRecruiter = await this.Provider.Find<DTO.Recruiter>(searchedApplication.RecruiterId);
			// Deleting first means a second AddOpinion for application 5 leaves one opinion for
			// it, not two.
			await this.DeleteOpinion(token, applicationId);
			return await this.Provider.Insert(new Opinion
			{
				ApplicationId = applicationId,
				RecruiterId = searchedRecruiter.Id,
				RecruiterName = searchedRecruiter.Name,
				Value = opinion
			});
		}

		public async Task<bool> DeleteOpinion(string token, int applicationId)
		{
			var searchedApplication = await this.Provider.Find<Application>(applicationId);
			var currentRecruiter = await this.Provider.Find<DTO.Recruiter>(searchedApplication.RecruiterId);

			// Only opinions by the recruiter recorded on the application are removed; other
			// recruiters' opinions on it remain.
			var applicationOpinions = await this.Provider.FindBy<Opinion>(opinion => 
				   opinion.ApplicationId == applicationId 
				&& opinion.RecruiterId == currentRecruiter.Id);
			foreach (var opinion in applicationOpinions)
			{
				await this.Provider.Delete(opinion);
			}

			await this.Provider.Delete(new Opinion
			{
				ApplicationId = applicationId,
				RecruiterId = currentRecruiter.Id
			});

			return true;
		}
	}
}
