/*
 * Attached bindable properties that slide a Xamarin.Forms VisualElement between a start and a stop
 * translation. Switching IsLaunch from false to true snaps the element to StartPosition and
 * animates it with TranslateTo to StopPosition; switching it back snaps to StopPosition and
 * animates to StartPosition, each direction with its own duration and easing. Positions can be
 * given in absolute units or as fractions of a container's Width and Height. The fractional paths
 * compute StartPosition or StopPosition on the main thread and watch the container's size so
 * positions are recomputed. VisibleStart and VisibleStop can optionally force IsVisible at each
 * end.
 */
using Eltetec.Common.Presentation.Animations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using static Eltetec.Common.Presentation.Animations.EasingHelper;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// Holds no instance state: all per-element settings live in attached properties on the element
    /// itself, and the only shared state is the two static watcher tables.
    /// </summary>
    public class TranslateAnimation
    {
        /// <summary>
        /// One size watcher per element for its start container and one for its stop container,
        /// each recomputing that element's position.
        /// </summary>
        private static readonly ConditionalWeakTable<BindableObject, PropertyChangedEventHandler> StartWatchers = new ConditionalWeakTable<BindableObject, PropertyChangedEventHandler>();
        /// <summary>
        /// Kept apart from StartWatchers because an element's start and stop containers may differ.
        /// A ConditionalWeakTable holds its keys weakly, so an entry goes away with its element.
        /// Each lookup for the same element returns the same delegate instance, which the later -=
        /// needs to find an earlier subscription.
        /// </summary>
        private static readonly ConditionalWeakTable<BindableObject, PropertyChangedEventHandler> StopWatchers = new ConditionalWeakTable<BindableObject, PropertyChangedEventHandler>();

        /// <summary>
        /// Defaults to false. The callback reacts only to a false-to-true or true-to-false change,
        /// so the element starts out resting at its start position.
        /// </summary>
        public static readonly BindableProperty IsLaunchProperty =
            BindableProperty.CreateAttached("IsLaunch", typeof(bool), typeof(VisualElement),
                false, BindingMode.TwoWay, null, IsLaunchChanged);

        public static bool GetIsLaunch(BindableObject visualElement)
        {
            return (bool)visualElement.GetValue(IsLaunchProperty);
        }

        public static void SetIsLaunch(BindableObject visualElement, bool value)
        {
            visualElement.SetValue(IsLaunchProperty, value);
        }


        /// <summary>
        /// Null leaves IsVisible alone. True or false is applied as the element reaches the start
        /// end: before the forward animation and after the reverse animation finishes.
        /// </summary>
        public static readonly BindableProperty VisibleStartProperty =
            BindableProperty.CreateAttached("VisibleStart", typeof(bool?), typeof(VisualElement),
                null, BindingMode.TwoWay);

        public static bool? GetVisibleStart(BindableObject visualElement)
        {
            return (bool?)visualElement.GetValue(VisibleStartProperty);
        }

        public static void SetVisibleStart(BindableObject visualElement, bool? value)
        {
            visualElement.SetValue(VisibleStartProperty, value);
        }


        /// <summary>
        /// Null leaves IsVisible alone. True or false is applied after the forward animation
        /// finishes and before the reverse animation starts.
        /// </summary>
        public static readonly BindableProperty VisibleStopProperty =
            BindableProperty.CreateAttached("VisibleStop", typeof(bool?), typeof(VisualElement),
                null, BindingMode.TwoWay);

        public static bool? GetVisibleStop(BindableObject visualElement)
        {
            return (bool?)visualElement.GetValue(VisibleStopProperty);
        }

        public static void SetVisibleStop(BindableObject visualElement, bool? value)
        {
            visualElement.SetValue(VisibleStopProperty, value);
        }



        private static void IsLaunchChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Forward run. Snapping to the start first makes every run begin from StartPosition,
            // wherever an earlier, possibly unfinished run left the element.
            if (!(bool)oldValue && (bool)newValue)
            {
                if (GetVisibleStart(bindable).HasValue)
                    (bindable as VisualElement).IsVisible = GetVisibleStart(bindable).Value;
                (bindable as VisualElement).TranslationY = GetStartPosition(bindable).Top;
                (bindable as VisualElement).TranslationX = GetStartPosition(bindable).Left;
                // Only Left and Top of the rectangle are used, as the x and y target of
                // TranslateTo. Width and Height play no part.
                Rectangle stopPosition = (Rectangle)(bindable as VisualElement).GetValue(StopPositionProperty);
                (bindable as VisualElement).TranslateTo(stopPosition.Left, stopPosition.Top,
                    (uint)(GetDurationStartToStop(bindable) * 1000.0), EasingFlagsToEasing(GetEasingStartToStop(bindable))).ContinueWith(arg => {
                        // The ContinueWith continuation can run off the UI thread, so the
                        // visibility change is queued onto the main thread. With no continuation
                        // options, it runs however the animation task ends.
                        Device.BeginInvokeOnMainThread(() => {
                            if (GetVisibleStop(bindable).HasValue)
                                (bindable as VisualElement).IsVisible = GetVisibleStop(bindable).Value;
                        });
                    });
                    
            }
            else if ((bool)oldValue && !(bool)newValue)
            {
                // Reverse run, mirroring the forward one: it forces stop visibility, snaps to
                // StopPosition, then animates back to StartPosition.
                if(GetVisibleStop(bindable).HasValue)
                    (bindable as VisualElement).IsVisible = GetVisibleStop(bindable).Value;
                (bindable as VisualElement).TranslationY = GetStopPosition(bindable).Top;
                (bindable as VisualElement).TranslationX = GetStopPosition(bindable).Left;
                Rectangle startPosition = (Rectangle)(bindable as VisualElement).GetValue(StartPositionProperty);
                (bindable as VisualElement).TranslateTo(startPosition.Left, startPosition.Top,
                    (uint)(GetDurationStopToStart(bindable) * 1000.0), EasingFlagsToEasing(GetEasingStopToStart(bindable))).ContinueWith(arg =>
                    { 
                        Device.BeginInvokeOnMainThread(() =>
                        { 
                            if (GetVisibleStart(bindable).HasValue)
                                (bindable as VisualElement).IsVisible = GetVisibleStart(bindable).Value;
                        });
                    });
            }
        }


        /// <summary>
        /// Absolute start translation. Left becomes TranslationX and Top becomes TranslationY.
        /// </summary>
        public static readonly BindableProperty StartPositionProperty =
            BindableProperty.CreateAttached("StartPosition", typeof(Rectangle), typeof(VisualElement),
                new Rectangle(0.0, 0.0, 0.0, 0.0), BindingMode.TwoWay, null, StartPositionChanged);

        /// <summary>
        /// When IsLaunch is false the element rests at the start, so a new start position is
        /// applied at once. When IsLaunch is true the value is only stored, for the next reverse
        /// run.
        /// </summary>
        private static void StartPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!GetIsLaunch(bindable))
            {
                (bindable as VisualElement).TranslationY = GetStartPosition(bindable).Top;
                (bindable as VisualElement).TranslationX = GetStartPosition(bindable).Left;
            }
        }

        public static Rectangle GetStartPosition(BindableObject visualElement)
        {
            return (Rectangle)visualElement.GetValue(StartPositionProperty);
        }

        public static void SetStartPosition(BindableObject visualElement, Rectangle value)
        {
            visualElement.SetValue(StartPositionProperty, value);
        }


        /// <summary>
        /// Left and Top are fractions of the start container's Width and Height. For example, (0.5,
        /// 1) against a 400 by 800 container yields StartPosition (200, 800).
        /// </summary>
        public static readonly BindableProperty StartPositionProportionalProperty =
            BindableProperty.CreateAttached("StartPositionProportional", typeof(Rectangle), typeof(VisualElement),
                new Rectangle(0.0, 0.0, 0.0, 0.0), BindingMode.TwoWay, null, StartPositionProportionalChanged);

        private static void StartPositionProportionalChanged(BindableObject bindable, object oldValue, object newValue)
        {
            
            // Passes true so that the element also begins watching its container's size.
            SetStartPositionProportional(bindable, true);
        }

        public static Rectangle GetStartPositionProportional(BindableObject visualElement)
        {
            return (Rectangle)visualElement.GetValue(StartPositionProportionalProperty);
        }

        public static void SetStartPositionProportional(BindableObject visualElement, Rectangle value)
        {
            visualElement.SetValue(StartPositionProportionalProperty, value);
        }

        /// <summary>
        /// The work is queued on the main thread, so StartPosition changes only after this call
        /// returns. When newBindable is false the method only recomputes and subscribes nothing.
        /// </summary>
        private static void SetStartPositionProportional(BindableObject visualElement, bool newBindable = false)
        {
            Device.BeginInvokeOnMainThread(() => {
                Rectangle proportion = GetStartPositionProportional(visualElement);
                VisualElement proportionalTo = GetStartProportionalTo(visualElement);
                if (proportionalTo == null)
                {
                    // With no container set, the main page is used and stored as the container.
                    // Storing it raises StartProportionalToChanged, which queues one more
                    // recompute without subscribing.
                    proportionalTo = Application.Current.MainPage;
                    SetStartProportionalTo(visualElement, Application.Current.MainPage);
                }
                if (newBindable)
                {
                    // The element's handler is removed before it is added, so repeated proportion
                    // changes leave exactly one subscription for it on the container.
                    PropertyChangedEventHandler watcher = StartWatchers.GetValue(visualElement, element => (sender, e) => OnStartProportionalToPropertyChanged(element, e));
                    proportionalTo.PropertyChanged -= watcher;
                    proportionalTo.PropertyChanged += watcher;
                }

                // Until the container has been laid out, its Width and Height are -1, which gives
                // a negated position. The size watcher recomputes once real sizes arrive.
                double screenWidth = proportionalTo.Width;
                double screenHeight = proportionalTo.Height;

                SetStartPosition(visualElement, new Rectangle(proportion.Left * screenWidth, proportion.Top * screenHeight, 0.0, 0.0));
            });

        }

        private static void OnStartProportionalToPropertyChanged(BindableObject element, PropertyChangedEventArgs e)
        {
            // Only size changes of the container matter here. Every other property change on it
            // is ignored.
            if (e.PropertyName.Equals("Width") || e.PropertyName.Equals("Height"))
            {
                // Passes false so that recomputing on a resize does not touch the subscription.
                SetStartPositionProportional(element, false);
            }
            
        }

        public static readonly BindableProperty StartProportionalToProperty =
            BindableProperty.CreateAttached("StartProportionalTo", typeof(VisualElement), typeof(VisualElement),
                null, BindingMode.TwoWay, null, StartProportionalToChanged);

        /// <summary>
        /// Recomputes against the new container without subscribing to it. A subscription is made
        /// only when the proportion itself is set.
        /// </summary>
        private static void StartProportionalToChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SetStartPositionProportional(bindable);
        }

        public static VisualElement GetStartProportionalTo(BindableObject visualElement)
        {
            return (VisualElement)visualElement.GetValue(StartProportionalToProperty);
        }

        public static void SetStartProportionalTo(BindableObject visualElement, VisualElement value)
        {
            visualElement.SetValue(StartProportionalToProperty, value);
        }


        /// <summary>
        /// Absolute stop translation, the target of the forward animation. Only Left and Top are
        /// used.
        /// </summary>
        public static readonly BindableProperty StopPositionProperty =
            BindableProperty.CreateAttached("StopPosition", typeof(Rectangle), typeof(VisualElement),
                new Rectangle(0.0, 0.0, 0.0, 0.0), BindingMode.TwoWay, null, StopPositionChanged);

        /// <summary>
        /// When IsLaunch is true the element rests at the stop, so a new stop position is applied
        /// at once. Otherwise it is only stored for the next forward run.
        /// </summary>
        private static void StopPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (GetIsLaunch(bindable))
            {
                (bindable as VisualElement).TranslationY = GetStopPosition(bindable).Top;
                (bindable as VisualElement).TranslationX = GetStopPosition(bindable).Left;
            }
    }

        public static Rectangle GetStopPosition(BindableObject visualElement)
        {
            return (Rectangle)visualElement.GetValue(StopPositionProperty);
        }

        public static void SetStopPosition(BindableObject visualElement, Rectangle value)
        {
            visualElement.SetValue(StopPositionProperty, value);
        }


        /// <summary>
        /// Left and Top are fractions of the stop container's Width and Height, turned into
        /// StopPosition the same way as on the start side.
        /// </summary>
        public static readonly BindableProperty StopPositionProportionalProperty =
            BindableProperty.CreateAttached("StopPositionProportional", typeof(Rectangle), typeof(VisualElement),
                new Rectangle(0.0, 0.0, 0.0, 0.0), BindingMode.TwoWay, null, StopPositionProportionalScreenChanged);

        private static void StopPositionProportionalScreenChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Passes true so that the element also begins watching its stop container's size.
            SetStopPositionProportional(bindable, true);
        }


        public static Rectangle GetStopPositionProportional(BindableObject visualElement)
        {
            return (Rectangle)visualElement.GetValue(StopPositionProportionalProperty);
        }

        public static void SetStopPositionProportional(BindableObject visualElement, Rectangle value)
        {
            visualElement.SetValue(StopPositionProportionalProperty, value);
        }

        /// <summary>
        /// Stop-side twin of the start computation: main-thread queueing, fallback to the main
        /// page, optional subscription, then the fraction-times-size result written to
        /// StopPosition.
        /// </summary>
        private static void SetStopPositionProportional(BindableObject visualElement, bool newBindable = false)
        {
            Device.BeginInvokeOnMainThread(() => {
                Rectangle proportion = GetStopPositionProportional(visualElement);
                VisualElement proportionalTo = GetStopProportionalTo(visualElement);
                if (proportionalTo == null)
                {
                    proportionalTo = Application.Current.MainPage;
                    SetStopProportionalTo(visualElement, Application.Current.MainPage);
                }
                if (newBindable)
                {
                    // Removing the handler before adding it, using the element's single delegate
                    // from StopWatchers, leaves one subscription per container however often the
                    // proportion changes.
                    PropertyChangedEventHandler watcher = StopWatchers.GetValue(visualElement, element => (sender, e) => OnStopProportionalToPropertyChanged(element, e));
                    proportionalTo.PropertyChanged -= watcher;
                    proportionalTo.PropertyChanged += watcher;
                }

                // Before layout these sizes are -1, so the stored position is negated until the
                // watcher sees real Width and Height values.
                double screenWidth = proportionalTo.Width;
                double screenHeight = proportionalTo.Height;

                SetStopPosition(visualElement, new Rectangle(proportion.Left * screenWidth, proportion.Top * screenHeight, 0.0, 0.0));
            });
        }

        /// <summary>
        /// Only Width and Height changes on the container trigger a recompute. Passing false avoids
        /// resubscribing.
        /// </summary>
        private static void OnStopProportionalToPropertyChanged(BindableObject element, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Width") || e.PropertyName.Equals("Height"))
            {
                SetStopPositionProportional(element, false);
            }

        }

        /// <summary>
        /// Container for the stop fractions. Null falls back to the main page the first time the
        /// stop position is computed.
        /// </summary>
        public static readonly BindableProperty StopProportionalToProperty =
            BindableProperty.CreateAttached("StartProportionalTo", typeof(VisualElement), typeof(VisualElement),
                null, BindingMode.TwoWay, null, StopProportionalToChanged);

        private static void StopProportionalToChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Recomputes only. No size watcher is attached to the newly set container by this
            // path.
            SetStopPositionProportional(bindable);
        }

        public static VisualElement GetStopProportionalTo(BindableObject visualElement)
        {
            return (VisualElement)visualElement.GetValue(StopProportionalToProperty);
        }

        public static void SetStopProportionalTo(BindableObject visualElement, VisualElement value)
        {
            visualElement.SetValue(StopProportionalToProperty, value);
        }



        /// <summary>
        /// Easing for the forward run, converted by EasingFlagsToEasing each time a run starts.
        /// Defaults to CubicInOut.
        /// </summary>
        public static readonly BindableProperty EasingStartToStopProperty =
            BindableProperty.CreateAttached("Easing", typeof(EasingFlags), typeof(VisualElement),
                EasingFlags.CubicInOut, BindingMode.TwoWay);

        public static EasingFlags GetEasingStartToStop(BindableObject visualElement)
        {
            return (EasingFlags)visualElement.GetValue(EasingStartToStopProperty);
        }

        public static void SetEasingStartToStop(BindableObject visualElement, EasingFlags value)
        {
            visualElement.SetValue(EasingStartToStopProperty, value);
        }



        /// <summary>
        /// Easing for the reverse run, read each time a run starts. Defaults to CubicInOut.
        /// </summary>
        public static readonly BindableProperty EasingStopToStartProperty =
            BindableProperty.CreateAttached("Easing", typeof(EasingFlags), typeof(VisualElement),
                EasingFlags.CubicInOut, BindingMode.TwoWay);

        public static EasingFlags GetEasingStopToStart(BindableObject visualElement)
        {
            return (EasingFlags)visualElement.GetValue(EasingStopToStartProperty);
        }

        public static void SetEasingStopToStart(BindableObject visualElement, EasingFlags value)
        {
            visualElement.SetValue(EasingStopToStartProperty, value);
        }


        /// <summary>
        /// Shared duration in seconds. Setting it overwrites both directional durations, and a
        /// directional value set afterwards overrides one direction.
        /// </summary>
        public static readonly BindableProperty DurationProperty =
        BindableProperty.CreateAttached("Duration", typeof(double), typeof(VisualElement),
            1.0, BindingMode.TwoWay, null, OnDurationChanged);

        /// <summary>
        /// Runs only when the value actually changes. Because the default is 1.0, setting Duration
        /// to 1.0 on a fresh element leaves any directional durations set earlier untouched.
        /// </summary>
        private static void OnDurationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SetDurationStartToStop(bindable, (double)newValue);
            SetDurationStopToStart(bindable, (double)newValue);
        }

        public static double GetDuration(BindableObject visualElement)
        {
            return (double)visualElement.GetValue(DurationProperty);
        }

        public static void SetDuration(BindableObject visualElement, double value)
        {
            visualElement.SetValue(DurationProperty, value);
        }

        /// <summary>
        /// Forward duration in seconds, read when IsLaunch turns true. A change made during a run
        /// affects only the next run.
        /// </summary>
        public static readonly BindableProperty DurationStartToStopProperty =
        BindableProperty.CreateAttached("DurationStartToStop", typeof(double), typeof(VisualElement),
            1.0, BindingMode.TwoWay);

        public static double GetDurationStartToStop(BindableObject visualElement)
        {
            return (double)visualElement.GetValue(DurationStartToStopProperty);
        }

        public static void SetDurationStartToStop(BindableObject visualElement, double value)
        {
            visualElement.SetValue(DurationStartToStopProperty, value);
        }

        /// <summary>
        /// Reverse duration in seconds, read when IsLaunch turns false. A change made during a run
        /// affects only the next run.
        /// </summary>
        public static readonly BindableProperty DurationStopToStartProperty =
        BindableProperty.CreateAttached("DurationStopToStart", typeof(double), typeof(VisualElement),
            1.0, BindingMode.TwoWay);

        public static double GetDurationStopToStart(BindableObject visualElement)
        {
            return (double)visualElement.GetValue(DurationStopToStartProperty);
        }

        public static void SetDurationStopToStart(BindableObject visualElement, double value)
        {
            visualElement.SetValue(DurationStopToStartProperty, value);
        }

        
    }
}
