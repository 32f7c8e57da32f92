/*
 * Builds the two item templates for candidate details: a margined answer view, and an 8-unit
 * bullet image whose look is switched by two data triggers on the item's IsFocused value. Each
 * template call creates a new element with its own name scope.
 */
using Eltetec.Common.Presentation.Components;
using Eltetec.Common.Presentation.XamlExtension;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Eltetec.Recruiter.Presentation.Content
{
	public partial class CandidateDetailsContentView : DetailsContentView
	{
		DataTemplate CreateAnswerTemplate()
		{
			return new DataTemplate(() =>
			{
				var view = new AnswerView();
				// A separate name scope per instance keeps names inside one templated view from
				// clashing with those in its siblings.
				NameScope.SetNameScope(view, new NameScope());
				view.SetValue(AnswerView.MarginProperty, new Thickness(0, 10, 0, 10));
				view.SetValue(Element.AutomationIdProperty, "AnswerContentView");
				return view;
			});
		}

		DataTemplate CreateNavigationBulletTemplate()
		{
			return new DataTemplate(() =>
			{
				var bullet = new CachedImage();
				NameScope.SetNameScope(bullet, new NameScope());

				var bulletSource = new ImageResourceExtension { Source = "bullet-nav.png" };
				// Calls the markup extension from code, with no service provider, to turn the
				// resource name into an image source.
				bullet.Source = (ImageSource)((IMarkupExtension)bulletSource).ProvideValue(null);
				bullet.WidthRequest = 8;
				bullet.HeightRequest = 8;
				bullet.HorizontalOptions = LayoutOptions.Center;
				bullet.Transformations.Add(new TintTransformation { EnableSolidColor = true, A = 0 });

				var focusedTrigger = new DataTrigger(typeof(CachedImage))
				{
					Binding = new Binding("IsFocused"),
					Value = "true"
				};
				// Enter actions run when a trigger's condition becomes met, so these paired
				// triggers run the focused or the unfocused action each time IsFocused changes.
				focusedTrigger.EnterActions.Add(new CircleFocusTriggerAction { Focused = true });
				bullet.Triggers.Add(focusedTrigger);

				var unfocusedTrigger = new DataTrigger(typeof(CachedImage))
				{
					Binding = new Binding("IsFocused"),
					Value = "false"
				};
				unfocusedTrigger.EnterActions.Add(new CircleFocusTriggerAction { Focused = false });
				bullet.Triggers.Add(unfocusedTrigger);

				return bullet;
			});
		}
	}
}
