/*
 * Shows an answer that has no content, with the view model itself as the binding context of an
 * EmptyTextAnswerView.
 */
using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
  public class EmptyAnswerViewModel : AnswerContentViewModel
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="EmptyAnswerViewModel"/> class.
    /// </summary>
    public EmptyAnswerViewModel(AnswerModel answer) : base(answer)
    {
      ContentView = new EmptyTextAnswerView();
      ContentView.BindingContext = this;
    }
    #endregion

  }
}
