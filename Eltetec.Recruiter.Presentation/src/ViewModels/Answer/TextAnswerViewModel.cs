using Eltetec.Recruiter.Business.Models;
using Eltetec.Recruiter.Entities.AnswerContent;
using Eltetec.Recruiter.Presentation.Content;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
  /// <summary>
  /// Shows a free-text answer; Text reads through to the content entity on every access, so the
  /// entity must be set before the view binds.
  /// </summary>
  public class TextAnswerViewModel : AnswerContentViewModel
  {
    #region Locals

    TextAnswerContentEntity AnswerContent;

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <value>The text.</value>
    public string Text { get { return AnswerContent.Text; } }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TextAnswerViewModel"/> class.
    /// </summary>
    public TextAnswerViewModel(AnswerModel answer, TextAnswerContentEntity content) : base(answer)
    {
      AnswerContent = content;
      // The content entity is assigned before the view is bound so the first read of Text finds it
      // set.
      ContentView = new TextAnswerView();
      ContentView.BindingContext = this;
    }
    #endregion

  }
}
