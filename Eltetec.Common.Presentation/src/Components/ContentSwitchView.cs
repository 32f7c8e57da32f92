/*
 * Switches between two templates on a nullable boolean, building a new view each time the value
 * changes.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	/// <summary>
	/// Shows ContentTrue or ContentFalse according to TestValue; a null TestValue leaves Content as
	/// it is.
	/// </summary>
	public class ContentSwitchView : ContentView
	{
		public static readonly BindableProperty TestValueProperty = BindableProperty.Create(nameof(TestValue), typeof(bool?), typeof(ContentSwitchView), null,
			 propertyChanged: TestValuePropertyChanged);
		public DataTemplate ContentTrue { get; set; }
		public DataTemplate ContentFalse { get; set; }
		public bool? TestValue
		{
			get => (bool?)GetValue(TestValueProperty);
			set => SetValue(TestValueProperty, value);

		}

		static void TestValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (newValue == null)
				return;
			// A non-null boxed bool? is a boxed bool, so either branch yields the same result.
			bool boolValue = (newValue is bool? ? ((bool?)newValue).Value : (bool)newValue);
			(bindable as ContentSwitchView).TestValueChanged(boolValue);
		}

		void TestValueChanged(bool newValue)
		{
			// Builds a fresh view from the template on every change and drops the previous
			// Content. The template for the branch taken must be set.
			Content = newValue ? (View)ContentTrue.CreateContent() : (View)ContentFalse.CreateContent();
		}
	}
}
