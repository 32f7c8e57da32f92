/*
 * Picks one view out of a list of value-tagged templates. Whenever TestValue changes, the first
 * entry whose Value equals the new TestValue builds its template into Content.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	/// <summary>
	/// Because of ContentProperty, a template written as the XAML child of an entry becomes its
	/// Template.
	/// </summary>
	[ContentProperty("Template")]
	public class DataTemplateSwitch
	{
		public DataTemplate Template { get; set; }
		public object Value { get; set; }
	}

	[ContentProperty("Contents")]
	public class ContentSelectorView : ContentView
	{
		public static readonly BindableProperty TestValueProperty = BindableProperty.Create(nameof(TestValue), typeof(object), typeof(ContentSelectorView), null,
			 propertyChanged: TestValuePropertyChanged);
		public List<DataTemplateSwitch> Contents { get; set; } = new List<DataTemplateSwitch>();

		public object TestValue
		{
			get => GetValue(TestValueProperty);
			set => SetValue(TestValueProperty, value);

		}

		/// <summary>
		/// Compares with object.Equals on the stored property, which already holds the new value. A
		/// boxed int 1 does not match a string "1". If nothing matches, the current Content stays.
		/// </summary>
		void TestValueChanged(object oldValue, object newValue)
		{
			foreach (DataTemplateSwitch template in Contents)
			{
				if (Equals(template.Value, TestValue))
				{
					Content = (View)template.Template.CreateContent();
					break;
				}
			}
		}
		static void TestValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as ContentSelectorView).TestValueChanged(oldValue, newValue);
		}
	}
}
