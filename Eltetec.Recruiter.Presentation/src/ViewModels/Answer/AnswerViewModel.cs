/*
 * Wraps one answer for display: the question's text, the answer's position among the candidate's
 * answers, and the content view model chosen for its type.
 */
using System;
using Eltetec.Common.Helpers.File;
using Eltetec.Common.Presentation.ViewModels;
using Eltetec.Recruiter.Business.Models;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
    public class AnswerViewModel : ViewModel
    {
        public AnswerContentViewModel AnswerContent { get; private set; }
        public string QuestionNumberLabel
        {
            get
            {
                // The answer number and the candidate's answer count are passed as format
                // arguments of the localized label.
                return App.Current.LocalizationManager.Localize("applications_details.questionnumber_label", Answer.Number, Answer.Candidate.Answers.Count);
            }
        }
        public string QuestionNumber
        {
            get
            {
                // Answer 3 of a candidate with 10 answers gives 3/10; the count is read again on
                // each get, not stored.
                return Answer.Number.ToString() + "/" + Answer.Candidate.Answers.Count.ToString();
            }
        }
        public string QuestionContent
        {
            get
            {
                return Answer.Question.Text;
            }
        }

        private AnswerModel Answer;

        public AnswerViewModel(AnswerModel answer, INavigation navigation) : base(navigation)
        {
            this.Answer = answer;
            // The field is set first because the getters read it; AnswerContent is null when
            // FromAnswer matches no case for the type.
            this.AnswerContent = AnswerContentViewModel.FromAnswer(answer);
        }
    }
}
