/*
 * Records a recruiter's numeric evaluation of one criterion for a candidate in SQLite. Both
 * methods work from the first application found for the candidate and from that application's
 * recruiter. AddEvaluation calls DeleteEvaluation before inserting, so repeated adds for the same
 * criterion replace the earlier evaluation rather than pile up.
 */
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
	[DataAccessService(typeof(IEvaluationService), typeof(SQLiteDataProvider))]
	public class EvaluationSQLiteService : SQLiteService, IEvaluationService
	{
		public EvaluationSQLiteService(SQLiteDataProvider provider)
			: base(provider)
		{
		}

		public async Task<int> AddEvaluation(string token, int candidateId, int idCriterion, int evaluation)
		{
			var searchedApplications = await this.Provider.FindBy<Application>(dto => dto.CandidateId == candidateId);
			// First throws when the candidate has no application; with several, only the first one
			// returned is used.
			var searchedApplication = searchedApplications.First();
			var searchedRecruiter = await this.Provider.Find<DTO.Recruiter>(searchedApplication.RecruiterId);
			// The matching criterion on the application supplies the Order and Name that are
			// copied onto the new evaluation.
			var searchedCriteria = searchedApplication.Criterions.Find(dto => dto.Id == idCriterion);
			await this.DeleteEvaluation(token, candidateId, idCriterion);
			var evaluationDto = new Evaluation
			{
				CreationDate = DateTime.Now,
				CriterionId = idCriterion,
				Value = evaluation,
				CriterionOrder = searchedCriteria.Order,
				CriterionName = searchedCriteria.Name,
				ApplicationId = searchedApplication.Id,
				RecruiterName = searchedRecruiter.Name,
				RecruiterId = searchedRecruiter.Id
			};
			return await this.Provider.Insert(evaluationDto);
		}

		public async Task<bool> DeleteEvaluation(string token, int candidateId, int idCriterion)
		{
			var searchedApplications = await this.Provider.FindBy<Application>(dto => dto.CandidateId == candidateId);
			var searchedApplication = searchedApplications.First();
			var searchedRecruiter = await this.Provider.Find<DTO.Recruiter>(searchedApplication.RecruiterId);
			// Matches on criterion, application and recruiter together, so evaluations by other
			// recruiters or for other criteria stay.
			var evaluations = await this.Provider.FindBy<Evaluation>(evaluation => 
								evaluation.CriterionId == idCriterion
								&& evaluation.ApplicationId == searchedApplication.Id
								&& searchedRecruiter.Id == evaluation.RecruiterId);
			foreach (var evaluation in evaluations)
			{
				await this.Provider.Delete(evaluation);
			}

			return true;
		}
	}
}
