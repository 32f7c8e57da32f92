/*
 * Defines a view that only stores the settings of a circular progress bar: fill and empty colors,
 * bar width, start angle, direction and a percentage value. Each setting is a BindableProperty, so
 * it can be bound from XAML or view models. No drawing happens in this class.
 */
using System;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	public class CircleProgressBar : View
	{
		/// <summary>
		/// Direction flag; defaults to true when never set.
		/// </summary>
		public static readonly BindableProperty IsClockWiseProperty = BindableProperty.Create(nameof(IsClockWise), typeof(bool), typeof(CircleProgressBar), true);

        public static readonly BindableProperty FillColorProperty
	                = BindableProperty.Create (nameof(FillColor), typeof(Color), typeof(CircleProgressBar), Color.Green);
        
        public static readonly BindableProperty EmptyColorProperty
	                = BindableProperty.Create (nameof(EmptyColor), typeof(Color), typeof(CircleProgressBar), Color.Blue);

        public static readonly BindableProperty BarWidthProperty
	                = BindableProperty.Create(nameof(BarWidth), typeof(float), typeof(CircleProgressBar), 25f);

		/// <summary>
		/// The default is π/2 cast to float, about 1.5708.
		/// </summary>
		public static readonly BindableProperty BeginAngleProperty
					= BindableProperty.Create(nameof(BeginAngle), typeof(float), typeof(CircleProgressBar), (float)(Math.PI / 2)); 
		public static readonly BindableProperty PercentageValueProperty
                        = BindableProperty.Create (nameof(PercentageValue), typeof(float), typeof(CircleProgressBar), 0.0f);

		public CircleProgressBar()
		{
			// These assignments replace the Green and Blue defaults declared above, so a new
			// instance starts with these RGBA colors, channels on a 0 to 255 scale.
			FillColor = Color.FromRgba (239, 143, 6, 255);
			EmptyColor = Color.FromRgba (135, 164, 25, 255);
		}
		
		public float PercentageValue 
		{ 
		    get => (float) GetValue(PercentageValueProperty);
		    set => SetValue (PercentageValueProperty, value); 
		}

		public float BeginAngle
		{
			get => (float)GetValue(BeginAngleProperty); 
			set => SetValue(BeginAngleProperty, value);
		}

		public float BarWidth
		{
			get => (float)GetValue(BarWidthProperty); 
			set => SetValue(BarWidthProperty, value); 
		}

		public Color EmptyColor 
		{ 
		    get => (Color) GetValue (EmptyColorProperty); 
		    set => SetValue (EmptyColorProperty, value); 
		}

		public Color FillColor 
		{ 
		    get => (Color) GetValue (FillColorProperty); 
		    set => SetValue (FillColorProperty, value); 
		}

        public bool IsClockWise
        {
            get => (bool)GetValue(IsClockWiseProperty);
            set => SetValue(IsClockWiseProperty, value);
        }
    }
}
