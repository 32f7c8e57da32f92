using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
  /// <summary>
  /// Shows a date answer; the date string is displayed exactly as it arrives, with no parsing or
  /// formatting.
  /// </summary>
  public class DateAnswerViewModel : AnswerContentViewModel
  {
    #region Locals

    DateAnswerContentEntity AnswerContent;

    /// <summary>
    /// Gets the date.
    /// </summary>
    /// <value>The date.</value>
    public string Date { get { return AnswerContent.Date; } }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DateAnswerViewModel"/> class.
    /// </summary>
    public DateAnswerViewModel(AnswerModel answer, DateAnswerContentEntity content) : base(answer)
    {
      AnswerContent = content;
      // The view is created here and bound to this instance, so the Date binding resolves against
      // this view model.
      ContentView = new DateAnswerView();
      ContentView.BindingContext = this;
    }
    #endregion

  }
}
