/*
 * Stores comments on applications through the SQLite provider. AddComment credits each comment to
 * the recruiter recorded on the application, while DeleteComment and UpdateComment find their row
 * through GetComment, which accepts a local or a remote id.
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
	[DataAccessService(typeof(ICommentService), typeof(SQLiteDataProvider))]
	public class CommentSQLiteService : DataService<SQLiteDataProvider>, ICommentService
	{
		public CommentSQLiteService(SQLiteDataProvider provider)
			: base(provider)
		{
		}

		public async Task<int> AddComment(string token, int applicationId, string comment)
		{
			var searchedApplication = await this.Provider.Find<Application>(applicationId);
			var searchedRecruiter = await this.Provider.Find<DTO.Recruiter>(searchedApplication.RecruiterId);
			var commentDto = new Comment
			{
				ApplicationId = applicationId,
				Content = comment,
				CreationDate = DateTime.Now,
				RecruiterId = searchedRecruiter.Id,
				RecruiterName = searchedRecruiter.Name
			};
			await this.Provider.Insert(commentDto);
			// Returns LocalId as the DTO holds it after the insert.
			return commentDto.LocalId;
		}

		public async Task<bool> DeleteComment(string token, int commentId)
		{
			var searchedComment = await this.GetComment(commentId);
			// Soft delete: the row stays in the table with its Deleted flag set.
			searchedComment.Deleted = true;
			await this.Provider.Update(searchedComment);
			return true;
		}

		protected async Task<Comment> GetComment(int localOrRemoteId)
		{
			var localId = localOrRemoteId;
			// A remote match wins: for input 7, a comment with DistantId 7 and LocalId 3 makes row
			// 3 load; with no such match, 7 itself is used as the local id.
			var searchedByRemote = (await this.Provider.FindBy<Comment>(dto => dto.DistantId == localOrRemoteId)).FirstOrDefault();
			if (searchedByRemote != null)
			{
				localId = searchedByRemote.LocalId;
			}

			var searchedComment = await this.Provider.Find<Comment>(localId);
			return searchedComment;
		}

		public async Task<bool> UpdateComment(string token, int commentId, string newComment)
		{
			var searchedComment = await this.GetComment(commentId);
			searchedComment.Content = newComment;
			await this.Provider.Update(searchedComment);
			return true;
		}
	}
}
