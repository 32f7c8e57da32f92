/*
 * Provides an attached TintColor property that recolors images. On an Image it attaches a routing
 * effect carrying the color; on a CachedImage it adds a solid tint transformation. Each change
 * replaces the earlier effect or transformation rather than stacking another, and elements of
 * other types keep the value without any visual change.
 */
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    public class ImageColoringEffect : RoutingEffect {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color),
                                            typeof(VisualElement),
                                            Color.Transparent, BindingMode.OneWay,
                                            propertyChanged: HandleTintColorPropertyChanged); 

        /// <summary>
        /// Holds the color the platform effect reads; it is set from the attached value when the
        /// effect is created.
        /// </summary>
        public Color Color
        {
            get;
            set;
        }

        /// <summary>
        /// The platform effect must be registered under this resolution-group and effect name for
        /// the routing effect to find it.
        /// </summary>
        public ImageColoringEffect() : base("Eltetec.Presentation.Effects.ImageColoringEffect")
        {
        }

        public static Color GetTintColor(BindableObject view)
        {
            return (Color)view.GetValue(TintColorProperty);
        }

        public static void SetTintColor(BindableObject view, object value)
        {
            view.SetValue(TintColorProperty, value);
        }

        static void HandleTintColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is Image) {
                // Only the first ImageColoringEffect found is removed before the new one is added.
                var effektToRemove = (bindable as VisualElement).Effects.FirstOrDefault(arg => arg is ImageColoringEffect);
                if (effektToRemove != null) {
                    (bindable as VisualElement).Effects.Remove(effektToRemove);
                }
                (bindable as VisualElement).Effects.Add(new ImageColoringEffect() { Color = (Color)newValue });
            } else if (bindable is CachedImage) {
                var transformationToRemove = (bindable as CachedImage).Transformations.FirstOrDefault(arg => arg is TintTransformation);
                if (transformationToRemove != null) {
                    (bindable as CachedImage).Transformations.Remove(transformationToRemove);
                }
                // Builds #AARRGGBB from components in the 0–1 range, scaled by 255 and truncated:
                // A=1, R=0.5, G=0, B=0.25 gives #FF7F003F.
                var c = (Color)newValue;
                (bindable as CachedImage).Transformations.Add(new TintTransformation($"#{(int)(c.A * 255):X2}{(int)(c.R * 255):X2}{(int)(c.G * 255):X2}{(int)(c.B * 255):X2}") { EnableSolidColor = true });
            }
        }
    }
}
