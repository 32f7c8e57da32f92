using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Common.DataAccess;
using Eltetec.Common.DataAccess.Providers.SQLite;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.File;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.DataAccess.SQLite.DTO;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;

namespace Eltetec.Recruiter.DataAccess.SQLite.DataServiceImplementation
{
    /// <summary>
    /// Registered as the IApplicationService implementation for the SQLite provider; every method
    /// ignores the token argument.
    /// </summary>
    [DataAccessService(typeof(IApplicationService), typeof(SQLiteDataProvider))]
    public class ApplicationSQLiteService : SQLiteService, IApplicationService
    {
        /// <summary> public constructor. </summary>
        /// <param name="provider"> The provider. </param>
        public ApplicationSQLiteService(SQLiteDataProvider provider)
            : base(provider)
        {
            // CreateTables is not awaited, so the constructor returns before the tables exist; a
            // failure of table creation is only logged.
            CreateTables().ContinueWith((faultedTask) =>
            {
                Logger.Debug(faultedTask.Exception.ToString());
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        ///     Create tables : create class that represent tables in database
        /// </summary>
        public async Task CreateTables()
        {
            // Creates one table per DTO type; ends by dumping debug output and the Application
            // table contents.
            await Provider.CreateTableForType<Answer>();
            await Provider.CreateTableForType<Comment>();
            await Provider.CreateTableForType<Evaluation>();
            await Provider.CreateTableForType<Opinion>();
            await Provider.CreateTableForType<Criterion>();
            await Provider.CreateTableForType<Application>();
            await Provider.CreateTableForType<Requisite>();
            await Provider.ShowDebug();
            await Provider.ShowContentForTable<Application>();
        }

        public async Task<ApplicationEntity> FetchApplication(string token, int applicationId)
        {
            // Answer paths are read through FileManagement.GetApplicationPath, so each video URL
            // is rewritten before the entity is returned.
            var application = (await Provider.Find<Application>(applicationId)).ToEntity();
            // Normalize url
            foreach (var answerEntity in application.Candidate.Answers)
                if (answerEntity.Type == AnswerEntity.AnswerType.Video && answerEntity.Content != null)
                    (answerEntity.Content as VideoAnswerContentEntity).VideoUrl = FileManagement.GetApplicationPath((answerEntity.Content as VideoAnswerContentEntity).VideoUrl);
            return application;
        }

        /// <summary>
        ///     Fetches all the applications of a recruiter specified by its identifier.
        /// </summary>
        /// <param name="token">     The token.</param>
        /// <param name="recruiterId"></param>
        /// <param name="quantity">  The quantity.</param>
        /// <param name="offset">    The offset.</param>
        /// <param name="filter">    Specifies the filter to select the applications.</param>
        /// <param name="search">    To search for applications matching a search term. Optional.</param>
        /// <returns> Applications entity list. </returns>
        public async Task<Tuple<int, List<ApplicationEntity>>> FetchApplications(string token, int recruiterId, int quantity, int offset, ApplicationEntity.Filter filter, string search = null)
        {
            // With any filter other than New, every application of the recruiter is kept.
            Func<Application, bool> predicate = arg => true;
            // New means never opened, or opened on the local calendar day of today.
            if (filter == ApplicationEntity.Filter.New)
                predicate = arg => !arg.Opened || arg.OpenedDate.Date == DateTime.Today;

            // All Application rows are loaded and filtered in memory; quantity, offset and search
            // are not applied.
            var apps = (from dto 
                        in await Provider.GetAll<Application>()
                        where dto.RecruiterId == recruiterId
                        where predicate(dto)
                        select dto.ToEntity()).ToList();
            // The count is the size of the returned list, not a total across pages.
            return new Tuple<int, List<ApplicationEntity>>(apps.Count, apps);
        }

        public async Task<Tuple<int, List<ApplicationEntity>>> FetchNewApplications(string token, DateTime date)
        {
            // Always reports zero new applications.
            return await Task.Run(() => new Tuple<int, List<ApplicationEntity>>(0, new List<ApplicationEntity>()));
        }

        public async Task<bool> UpdateFolder(string token, int applicationId, ApplicationEntity.ApplicationFolder folder)
        {
            var application = await Provider.Find<Application>(applicationId);
            // The folder is stored as its enum name text.
            application.Folder = folder.ToString();
            await Provider.Update(application);
            // Returns true whenever Find and Update complete without throwing.
            return true;
        }

        /// <summary>
        /// Checks the candidate can be evaluate and emit a decision about her.
        /// </summary>
        public async Task<bool> CanEvaluate(string token, int candidateId)
        {
            // First throws when the candidate has no application; with several, only the first
            // found decides.
            return (await Provider.FindBy<Application>(dto => dto.CandidateId == candidateId)).First().Evaluable;
        }

        public async Task<List<ApplicationUpdateAtEntity>> FetchLastUpdate(string token, List<int> applicationIds)
        {
            // Always an empty list; no update times are tracked locally.
            return new List<ApplicationUpdateAtEntity>();
        }
    }
}
