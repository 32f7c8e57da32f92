/*
 * Wraps one AnswerEntity, reading most values straight from it, and reports when the recruiter
 * opens the answer. The owner must set Candidate before Number or SetAsOpenend is used, since both
 * read it.
 */
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;

namespace Eltetec.Recruiter.Business.Models
{
    public class AnswerModel : Model
    {
        public AnswerEntity Entity { get; private set; }
        protected IQuestionService _questionService;
        protected IUserService _userService;

        public int Id => Entity.Id;
        public AnswerEntity.AnswerType Type => Entity.Type;
        public AnswerContentEntity Content => Entity.Content;
        public QuestionEntity Question => Entity.Question;
        public CandidateModel Candidate { get; set; }
        public bool Opened
        {
            get => Entity.Opened;
            set => Entity.Opened = value;
        }
        /// <summary>
        /// One-based position in the candidate's answer list. It is 0 if this model is not in that
        /// list, since IndexOf returns -1.
        /// </summary>
        public int Number => Candidate.Answers.IndexOf(this) + 1;

        public event QuestionOpenend QuestionOpenHandler;

        public delegate void QuestionOpenend(CandidateModel candidate, AnswerModel answer);

        public AnswerModel(AnswerEntity entity,
            IQuestionService questionService,
            IUserService userService)
        {
            Entity = entity;
            _questionService = questionService;
            _userService = userService;
        }

        public async Task SetAsOpenend()
        {
            // Opened is set locally before the server call, so it stays true even if the
            // notification fails.
            Opened = true;
            RecruiterModel recruiter = _userService.CurrentUser.CurrentRecruiter;
            await _questionService.NotifyOpened(recruiter.Token, Candidate.Id, Question.Id).ContinueWith((arg) =>
            {
                // A failed notification is only logged. The handler still fires and the awaited
                // continuation completes, so no error reaches the caller.
                if (arg.IsFaulted) Logger.Debug(arg.Exception.ToString());

                QuestionOpenHandler?.Invoke(Candidate, this);
            });
        }
    }
}
