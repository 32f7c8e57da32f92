/*
 * Builds the view model that shows one answer's content. It picks a subclass from the answer's
 * type and hands it the content cast to the matching entity class. Subclasses fill ContentView,
 * the view a page shows for that content, as the choice subclass does.
 */
using System;
using Eltetec.Common.Helpers;
using Eltetec.Common.Helpers.File;
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
    public class AnswerContentViewModel : BindableObject
    {
        public AnswerModel Answer { get; private set; }
        public ContentView ContentView { get; protected set; }

        public AnswerContentViewModel(AnswerModel answer)
        {
            this.Answer = answer;
        }

        /// <summary>
        /// An answer with no content always gets the empty view model, whatever its type. Otherwise
        /// the type picks the subclass. The as cast yields null when the content is not of the
        /// expected class, and a type outside the five cases returns null instead of a view model.
        /// </summary>
        public static AnswerContentViewModel FromAnswer(AnswerModel answer)
        {
            if (answer.Content == null)
                return new EmptyAnswerViewModel(answer);

            switch(answer.Type) {
                case AnswerEntity.AnswerType.Text:
                    return new TextAnswerViewModel(answer, answer.Content as TextAnswerContentEntity);
                case AnswerEntity.AnswerType.Date:
                    return new DateAnswerViewModel(answer, answer.Content as DateAnswerContentEntity);
                case AnswerEntity.AnswerType.SimpleChoice:
                    return new ChoiceAnswerViewModel(answer, answer.Content as SimpleChoiceAnswerContentEntity);
                case AnswerEntity.AnswerType.MultipleChoice:
                    return new ChoiceAnswerViewModel(answer, answer.Content  as MultipleChoiceAnswerContentEntity);
                case AnswerEntity.AnswerType.Video:
                    return new VideoAnswerViewModel(answer, answer.Content as VideoAnswerContentEntity);
                default:
                    return null;
            }

        }
    }
}
