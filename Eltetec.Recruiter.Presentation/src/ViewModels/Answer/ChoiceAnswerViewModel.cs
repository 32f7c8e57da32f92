/*
 * Shows a single- or multiple-choice answer, picking the view from the content's class and
 * exposing one ChoiceViewModel per choice.
 */
using System.Collections.Generic;
using System.Linq;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
    public class ChoiceAnswerViewModel : AnswerContentViewModel
    {
        private ChoiceAnswerContentEntity AnswerContent;

        public List<ChoiceViewModel> ChoicesList { get; set; }

        public ChoiceAnswerViewModel(AnswerModel answer, ChoiceAnswerContentEntity content) : base(answer)
        {
            AnswerContent = content;
            if (content is MultipleChoiceAnswerContentEntity)
                ContentView = new MultipleChoiceAnswerView();
            else
                ContentView = new SimpleChoiceAnswerView();
            
            // Every choice view model also gets the whole content entity, which they all share.
            ChoicesList = AnswerContent.Choices.Select(arg => new ChoiceViewModel(arg, AnswerContent)).ToList();

            // Set last: ChoicesList raises no change notice, so it must be filled before the view
            // binds to it.
            ContentView.BindingContext = this;
        }
    }
}
