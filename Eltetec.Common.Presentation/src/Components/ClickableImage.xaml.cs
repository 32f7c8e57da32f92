/*
 * Wraps an image and a tap gesture declared in the XAML part of this class. Each bindable property
 * has a static change callback that copies the new value onto one of those children: Command and
 * CommandParameter go to the tap gesture, and ImageSource, Aspect and ImageBackgroundColor go to
 * the image. The layout bounds and flags properties are not bindable; they read and write attached
 * layout values on the image directly. InitializeComponent must run in the constructor before any
 * of these values change, because the callbacks use the Image and TapGesture children it creates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
	public partial class ClickableImage
	{
		#region Bind bale properties
		/// <summary>
		/// Callbacks run only when the value actually changes, so the default null is never pushed
		/// to the gesture.
		/// </summary>
		public static readonly BindableProperty CommandProperty = BindableProperty.Create
			(nameof(Command), typeof(ICommand), typeof(ClickableImage), default(ICommand), BindingMode.OneWay,
				propertyChanged: OnCommandPropertyChanged);

		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create
			(nameof(CommandParameter), typeof(object), typeof(ClickableImage), null, BindingMode.OneWay,
			 propertyChanged: OnCommandParameterPropertyChanged);

		public static readonly BindableProperty AspectProperty =
			BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(ClickableImage), Aspect.AspectFit,
				BindingMode.OneWay, propertyChanged: OnAspectPropertyChanged);

		public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource),
			typeof(ImageSource), typeof(ClickableImage), null, BindingMode.OneWay, propertyChanged: OnImageSourcePropertyChanged);

		public static readonly BindableProperty ImageBackgroundColorProperty =
			BindableProperty.Create(nameof(ImageBackgroundColor), typeof(Color), typeof(ClickableImage), Color.Transparent,
									BindingMode.OneWay, propertyChanged: OnImageBackgroundColorPropertyChanged);
		#endregion

		public ClickableImage()
		{
			InitializeComponent();
		}

		#region Propriétés

		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
			set => SetValue(CommandParameterProperty, value);
		}

		/// <summary>
		/// Reads and writes the AbsoluteLayout attached bounds of the inner image, which only
		/// affect placement while that image sits in an AbsoluteLayout.
		/// </summary>
		public Rectangle ImageBounds 
		{
			get => AbsoluteLayout.GetLayoutBounds(Image);
			set => AbsoluteLayout.SetLayoutBounds(Image, value);
		}
		/// <summary>
		/// Works the same way as ImageBounds but through AdaptativeLayout's static accessors.
		/// </summary>
		public Rectangle AdaptativeImageBounds
		{
			get => AdaptativeLayout.GetLayoutBounds(Image);
			set => AdaptativeLayout.SetLayoutBounds(Image, value);
		}
		
		public AbsoluteLayoutFlags ImageAbsoluteLayoutFlags
		{
			get => AbsoluteLayout.GetLayoutFlags(Image);
			set => AbsoluteLayout.SetLayoutFlags(Image, value);
		}

		public ImageSource ImageSource
		{
			get => (ImageSource)GetValue(ImageSourceProperty);
			set => SetValue(ImageSourceProperty, value);
		}

		public Color ImageBackgroundColor
		{
			get => (Color)GetValue(ImageBackgroundColorProperty);
			set => SetValue(ImageBackgroundColorProperty, value);
		}

		public Aspect Aspect
		{
			get => (Aspect)GetValue(AspectProperty);
			set => SetValue(AspectProperty, value);
		}
		#endregion

		#region Méthodes statiques

		/// <summary>
		/// The value is cast with 'as', so anything that is not an ICommand clears the gesture's
		/// command instead of throwing.
		/// </summary>
		static void OnCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ClickableImage)bindable).TapGesture.Command = newValue as ICommand;
		}

		static void OnCommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ClickableImage)bindable).TapGesture.CommandParameter = newValue;
		}
		
		/// <summary>
		/// A direct cast, so a value of another type throws InvalidCastException here.
		/// </summary>
		static void OnImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ClickableImage)bindable).Image.Source = (ImageSource)newValue;
		}

		/// <summary>
		/// A null value falls back to AspectFit, the same as the property's default.
		/// </summary>
		static void OnAspectPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ClickableImage)bindable).Image.Aspect = newValue as Aspect? ?? Aspect.AspectFit;
		}

		static void OnImageBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			// Any value that is not a Color ends in an InvalidCastException naming the received
			// type.
			if (newValue is Color)
			{
				Color backgroundColor = (Color)newValue;
				((ClickableImage)bindable).Image.BackgroundColor = backgroundColor;
			}
			else
				throw new InvalidCastException($"ButtonBackgroundColor ClickableImage is of type {newValue.GetType()} -> should be of type Color");
		}
		#endregion
	}
}
