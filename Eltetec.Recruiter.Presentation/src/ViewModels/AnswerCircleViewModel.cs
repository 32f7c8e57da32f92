/*
 * A bindable focus flag for one answer circle. IsFocused is stored in a two-way BindableProperty
 * that defaults to false, so a bound view can both read it and set it.
 */
using Xamarin.Forms;

namespace Eltetec.Recruiter.Presentation.ViewModels
{
    public class AnswerCircleViewModel : BindableObject
    {

        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(AnswerCircleViewModel), default(bool), BindingMode.TwoWay);

        public bool IsFocused
        {
            get
            { 
                return (bool)GetValue(IsFocusedProperty); 
            }
            set
            { 
                SetValue(IsFocusedProperty, value); 
            }
        }
    }
}
