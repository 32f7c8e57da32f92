/*
 * Attached properties for Xamarin.Forms buttons. DisabledTextColor adds a DisabledTextColorEffect
 * to a button whenever its value changes. DisabledStyle and EnabledStyle together swap the
 * button's Style as IsEnabled changes. Setting DisabledStyle from null records the button's
 * current Style as EnabledStyle and hooks ButtonPropertyChanged. From then on, each IsEnabled
 * change re-runs UpdateButtonStyle, which picks the style matching the enabled state.
 */
using Eltetec.Common.Presentation.Effects;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public static class ButtonExtension
    {
        public static readonly BindableProperty DisabledTextColorProperty =
            BindableProperty.CreateAttached(
                "DisabledTextColor",
                typeof(Color),
                typeof(ButtonExtension),
                Color.Gray,
                BindingMode.TwoWay, 
                null,
                DisabledTextColorChanged);

        private static void DisabledTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only Button targets get the effect, and a new effect instance is added on each value
            // change.
            if (bindable is Button button)
                button.Effects.Add(new DisabledTextColorEffect());
        }

        public static Color GetDisabledTextColor(this BindableObject bindableObject)
        {
            return (Color)bindableObject.GetValue(DisabledTextColorProperty);
        }

        public static void SetDisabledTextColor(BindableObject bindableObject, Color value)
        {
            bindableObject.SetValue(DisabledTextColorProperty, value);
        }

        /// <summary>
        /// The default is null, which leaves the style swapping switched off until a style is set.
        /// </summary>
        public static readonly BindableProperty DisabledStyleProperty =
            BindableProperty.CreateAttached(
                "DisabledStyle",
                typeof(Style),
                typeof(Button),
                default(Style),
                BindingMode.TwoWay,
                null,
                DisabledStylePropertyChanged);

        public static readonly BindableProperty EnabledStyleProperty =
            BindableProperty.CreateAttached(
                "EnabledStyle",
                typeof(Style),
                typeof(Button),
                default(Style),
                BindingMode.TwoWay);

        public static Style GetDisabledStyle(BindableObject bindableObject)
        {
            return (Style)bindableObject.GetValue(DisabledStyleProperty);
        }

        public static void SetDisabledStyle(BindableObject bindableObject, Style style)
        {
            bindableObject.SetValue(DisabledStyleProperty, style);
        }

        public static Style GetEnabledStyle(BindableObject bindableObject)
        {
            return (Style)bindableObject.GetValue(EnabledStyleProperty);
        }

        public static void SetEnabledStyle(BindableObject bindableObject, Style style)
        {
            bindableObject.SetValue(EnabledStyleProperty, style);
        }

        /// <summary>
        /// The listener is hooked when a style arrives after none, and the current style is
        /// remembered then as the enabled style.
        /// </summary>
        private static void DisabledStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Clearing the style unhooks the listener, so setting one again hooks it only once.
            if (bindable is Button button)
            {
                if (newValue == null && oldValue != null)
                {
                    button.PropertyChanged -= ButtonPropertyChanged;
                }

                // For example, when DisabledStyle goes from null to S on a button styled E, E is
                // saved as EnabledStyle, the listener is attached, and S is applied if the button
                // is disabled. A later change from S to S2 skips this block and only updates the
                // style.
                if (oldValue == null)
                {
                    SetEnabledStyle(button, button.Style);
                    button.PropertyChanged += ButtonPropertyChanged;
                }

                UpdateButtonStyle(button);
            }
        }

        private static void ButtonPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is Button button)
            {
                if (e.PropertyName == Button.IsEnabledProperty.PropertyName)
                {
                    UpdateButtonStyle(button);
                }
                else if (e.PropertyName == Button.StyleProperty.PropertyName && GetEnabledStyle(button) == null && button.IsEnabled)
                {
                    SetEnabledStyle(button, button.Style);
                }
            }
        }

        private static void UpdateButtonStyle(Button button)
        {
            // Without a disabled style nothing changes. If no enabled style is recorded, an
            // enabled button keeps whatever Style it currently has, possibly the disabled one.
            if (GetDisabledStyle(button) != null)
            {
                if (!button.IsEnabled)
                {
                    // Assigning Style raises PropertyChanged again, which ButtonPropertyChanged
                    // sees but ignores because the button is disabled.
                    button.Style = GetDisabledStyle(button);
                }
                else if (GetEnabledStyle(button) != null)
                {
                    button.Style = GetEnabledStyle(button);
                }
            }
        }
    }
}
