/*
 * Holds one named set of target values for an element, all as bindable properties so each can be
 * bound or styled from XAML. NaN numbers, a NaN Margin and a null Text mark what the state leaves
 * alone, and TransitionToDuration gives the length of the move into it. The class itself only
 * stores values and raises change notifications; it applies nothing to any element.
 */
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Animations
{
    /// <summary>
    /// One state of a StateAnimation: the values an element takes in it. A NaN value (the default)
    /// leaves that property unchanged, as does a null Text. Every change raises PropertyChanged,
    /// so editing the current state applies it again.
    /// </summary>
    public class ViewState : BindableObject
    {
        /// <summary>
        /// Each BindableProperty is one static descriptor shared by all instances, while the values
        /// themselves live in each ViewState; Key defaults to null.
        /// </summary>
        public static readonly BindableProperty KeyProperty = BindableProperty.Create(nameof(Key), typeof(string), typeof(ViewState), null);
        public static readonly BindableProperty DefaultProperty = BindableProperty.Create(nameof(Default), typeof(bool), typeof(ViewState), false);
        /// <summary>
        /// Typed object so a value of any type can be bound here; nothing in this class compares or
        /// reads it.
        /// </summary>
        public static readonly BindableProperty TriggerValueProperty = BindableProperty.Create(nameof(TriggerValue), typeof(object), typeof(ViewState), null);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(ViewState), double.NaN);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(ViewState), double.NaN);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(ViewState), double.NaN);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(ViewState), double.NaN);
        /// <summary>
        /// Thickness(double.NaN) puts NaN on all four sides, so an unset Margin can be told apart
        /// from any real one, Thickness(0) included.
        /// </summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(ViewState), new Thickness(double.NaN));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ViewState), null);

        /// <summary>
        /// Seconds; 0 applies the state at once.
        /// </summary>
        public static readonly BindableProperty TransitionToDurationProperty = BindableProperty.Create(nameof(TransitionToDuration), typeof(double), typeof(ViewState), 0.0);

        public string Key
        {
            get => (string)GetValue(KeyProperty);
            set => SetValue(KeyProperty, value);
        }

        public bool Default
        {
            get => (bool)GetValue(DefaultProperty);
            set => SetValue(DefaultProperty, value);
        }

        public object TriggerValue
        {
            get => GetValue(TriggerValueProperty);
            set => SetValue(TriggerValueProperty, value);
        }

        public double TranslationX
        {
            // Reads return NaN until a value is set, so a reader must test with double.IsNaN; NaN
            // == NaN is false.
            get => (double)GetValue(TranslationXProperty);
            set => SetValue(TranslationXProperty, value);
        }

        public double TranslationY
        {
            get => (double)GetValue(TranslationYProperty);
            set => SetValue(TranslationYProperty, value);
        }

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public double TransitionToDuration
        {
            get => (double)GetValue(TransitionToDurationProperty);
            set => SetValue(TransitionToDurationProperty, value);
        }
    }
}
