/*
 * Wraps a CandidateEntity for the recruiter screens. Fill builds one AnswerModel per answer
 * entity, hooks each answer's QuestionOpenHandler, turns scoring on when a choice carries a score,
 * and totals the size of the video answers. Evaluations are edited locally first and
 * EvaluationsChangeHandler is raised. The change is then sent through the evaluation service under
 * the current user's current recruiter token. The owning ApplicationModel is held weakly, so the
 * candidate does not keep it alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.DataAccess.AbstractService;
using Eltetec.Common.Business;
using Eltetec.Recruiter.Business.Service.Proxy;
using Eltetec.Recruiter.Business.Service;
using Eltetec.Recruiter.Entities.AnswerContent;

namespace Eltetec.Recruiter.Business.Models
{
    public class CandidateModel : Model
    {
        /// <summary>
        /// The Application getter yields null when this was never set or when its target has been
        /// collected.
        /// </summary>
        private WeakReference _application;
        protected IEvaluationService _evaluationService;

        public CandidateEntity Entity { get; private set; }
        public int Id { get { return Entity.Id; } }
        public CandidateEntity.CandidateStatus Status { get { return Entity.Status; } }
        public DateTime FinishedDate { get { return Entity.FinishedDate; } }
        public List<AnswerModel> Answers { get; private set; }
        public int Score { get { return Entity.Score; } }
        public bool ScoreEnabled
        {
            get { return Entity.ScoreEnabled; }
            set { Entity.ScoreEnabled = value; }
        }

        /// <summary>
        /// Reads through to the current Entity, so after Fill or Update it is the new entity's list
        /// that AddEvaluation and DeleteEvaluation edit.
        /// </summary>
        public List<EvaluationEntity> Evaluations
        {
            get { return Entity.Evaluations; }
        }

        public delegate void EvaluationsChanged(EvaluationEntity evaluation);

        public ApplicationModel Application
        {
            get
            {
                if (_application != null && _application.IsAlive)
                    return _application.Target as ApplicationModel;
                return null;
            }
            set
            {
                _application = new WeakReference(value);
            }
        }

        public event EvaluationsChanged EvaluationsChangeHandler;

        /// <summary>
        /// Answers stays null until Fill is called; this constructor only stores the entity and the
        /// service.
        /// </summary>
        public CandidateModel(CandidateEntity entity, IEvaluationService evaluationService)
        {
            Entity = entity;
            _evaluationService = evaluationService;
        }

        /// <summary>
        /// Subscribed to every answer by Fill; only video answers make the owning application open.
        /// </summary>
        private void QuestionOpened(CandidateModel candidate, AnswerModel answer)
        {
            if (answer.Type == AnswerEntity.AnswerType.Video)
                Application.Open();
        }
            

        /// <summary>
        /// Each call replaces Answers with fresh models, each pointing back at this candidate
        /// through its Candidate property.
        /// </summary>
        public void Fill(CandidateEntity candidate)
        {
	    Entity = candidate;
            Answers = Entity.Answers.Select(answerEntity => new AnswerModel(answerEntity, BusinessServiceProvider.Instance.GetProxy<QuestionProxyService>(), CurrentUserService.Instance) { Candidate = this }).ToList();
            
            foreach (AnswerModel answer in Answers)
            {
                answer.QuestionOpenHandler += this.QuestionOpened;

                // ScoreEnabled is only ever set to true here, never back to false. One choice with
                // a non-zero score, positive or negative, in any simple or multiple choice answer
                // is enough.
                if (answer.Type == AnswerEntity.AnswerType.SimpleChoice || answer.Type == AnswerEntity.AnswerType.MultipleChoice)
                {
                    ChoiceAnswerContentEntity answerContent = answer.Content as ChoiceAnswerContentEntity;
                    if (answerContent != null)
                    {
                        foreach (var choice in answerContent.Choices)
                        {
                            if (choice.Score != 0)
                                ScoreEnabled = true;
                        }
                    }
                }
            }

            // Example: video answers of size 10 and 20 plus one whose VideoUrl is empty give a
            // TotalAnswersSize of 30; video answers without content are left out.
            var videos = Answers.Where(answer => answer.Type == AnswerEntity.AnswerType.Video
            && answer.Content != null
            && !string.IsNullOrEmpty((answer.Content as VideoAnswerContentEntity).VideoUrl));

            Entity.TotalAnswersSize = videos.Sum(answer => (answer.Content as VideoAnswerContentEntity).Size);
        }

        /// <summary>
        /// Only swaps the entity: Answers and their subscriptions stay those built by the last
        /// Fill, and no score flag or total size is recomputed.
        /// </summary>
        public void Update(CandidateEntity candidate)
        {
            Entity = candidate;
        }

        /// <summary>
        /// A criterion holds at most one evaluation per recruiter: an existing one of the same
        /// recruiter for the same criterion id is replaced. The local list and listeners change
        /// before the remote call, so a failing call leaves them out of step with the server.
        /// </summary>
        public async Task AddEvaluation(EvaluationEntity evaluation)
        {
            // Any and First find the same match, and Remove drops only that first one.
            if (Evaluations.Any(arg => arg.Criterion.Id == evaluation.Criterion.Id && arg.Recruiter == evaluation.Recruiter))
                Evaluations.Remove(Evaluations.First(arg => arg.Criterion.Id == evaluation.Criterion.Id && arg.Recruiter == evaluation.Recruiter));
            Evaluations.Add(evaluation);
            EvaluationsChangeHandler?.Invoke(evaluation);

            // The token comes from the signed-in user's current recruiter, not from
            // evaluation.Recruiter.
            RecruiterModel currentRecruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

            await _evaluationService.AddEvaluation(currentRecruiter.Token, Id, evaluation.Criterion.Id, evaluation.Evaluation);
        }

        /// <summary>
        /// Throws when no evaluation of that recruiter exists for that criterion, before anything is
        /// sent remotely.
        /// </summary>
        public async Task DeleteEvaluation(EvaluationEntity evaluation)
        {
            Evaluations.Remove(Evaluations.First(arg => arg.Criterion.Id == evaluation.Criterion.Id && arg.Recruiter == evaluation.Recruiter));
            // Listeners receive the evaluation passed in, which may be a different instance from
            // the one just removed.
            EvaluationsChangeHandler?.Invoke(evaluation);

            RecruiterModel currentRecruiter = CurrentUserService.Instance.CurrentUser.CurrentRecruiter;

            await _evaluationService.DeleteEvaluation(currentRecruiter.Token, Id, evaluation.Criterion.Id);
        }
    }
}
