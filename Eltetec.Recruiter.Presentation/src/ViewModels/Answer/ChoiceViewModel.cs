using System;
using Eltetec.Common.Helpers;
using Eltetec.Recruiter.Entities.AnswerContent;
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels.Answer
{
  /// <summary>
  /// Display model for one choice of a single- or multiple-choice answer: its text, optional score
  /// suffix, and a checkbox or radio icon.
  /// </summary>
  public class ChoiceViewModel
  {
    #region Locals

    /// <summary>
    /// Gets the checkIcon.
    /// </summary>
    /// <value>The checkIcon.</value>
    public ImageSource Image { get; private set; }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <value>The text.</value>
    public FormattedString FormattedText { get; private set; }

    /// <summary>
    /// Gets the selected.
    /// </summary>
    /// <value>The selected.</value>
    public bool Selected { get; private set; }
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ChoiceViewModel"/> class.
    /// </summary>
    /// <param name="choice">Choice.</param>
    /// <param name="answer">Answer.</param>
    public ChoiceViewModel(ChoiceEntity choice, ChoiceAnswerContentEntity answer)
    {
      Selected = choice.Selected;

      // Text
      FormattedText = new FormattedString();
      FormattedText.Spans.Add(new Span { Text = choice.Text });

      if (answer.UseScore)
      {
        // A positive score gets an explicit plus sign, e.g. 3 shows as "(+3)" and -2 as "(-2)";
        // zero shows as "(0)" in the negative colour.
        var score = choice.Score > 0 ? "+" + choice.Score.ToString() : choice.Score.ToString();
        FormattedText.Spans.Add(new Span
        {
          Text = " (" + score + ")",
          ForegroundColor = choice.Score > 0 ? Color.FromHex("#92c744") : Color.FromHex("#ff4f4f")
        });
      }

      // Multiple-choice answers use checkbox icons; every other answer kind falls back to radio
      // icons.
      if (answer is MultipleChoiceAnswerContentEntity)
      {
        Image = choice.Selected ? ResourceHandler.GetImageSourceFromResource("full-checkbox.png") : ResourceHandler.GetImageSourceFromResource("empty-checkbox.png");
      }
      else
      {
        Image = choice.Selected ? ResourceHandler.GetImageSourceFromResource("full-radio.png") : ResourceHandler.GetImageSourceFromResource("empty-radio.png");
      }
    }
    #endregion

  }
}
