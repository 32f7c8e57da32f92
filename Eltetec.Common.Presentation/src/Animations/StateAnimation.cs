/*
 * Attached properties that move a visual element through a list of ViewState snapshots. Assigning
 * States subscribes to each state and applies the one marked Default, while CurrentStateKey,
 * Trigger and AutoPlay each pick a state and go through SetCurrentState. OnCurrentStateChanged
 * then either copies the state's non-NaN values onto the element at once or animates translation,
 * opacity, scale and margin over TransitionToDuration seconds, swapping Label or Button text at
 * the end. The resulting task is kept in CurrentAnimationTask, and with AutoPlay on, a
 * continuation on it advances to the next state, wrapping around unless PlayOnce stops it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Animations
{
    public static class StateAnimation
    {
        #region States property
        /// <summary>
        /// Each element that never sets States gets its own empty AnimationStates.
        /// </summary>
        public static readonly BindableProperty StatesProperty = BindableProperty.CreateAttached(
            "States",
            typeof(AnimationStates),
            typeof(StateAnimation),
            null,
            BindingMode.TwoWay,
            null,
            OnStatesChanged,
            defaultValueCreator: bindable => new AnimationStates()
        );

        /// <summary>
        /// Runs only when States itself is replaced, not when items are added to or removed from
        /// the collection, so only states present at assignment get a handler. A null or empty
        /// collection leaves CurrentState as it was; if no state is marked Default, null is set and
        /// OnCurrentStateChanged does nothing.
        /// </summary>
        private static void OnStatesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var newVal = newValue as ObservableCollection<ViewState>;
            if (newVal == null || newVal.Count() <= 0)
                return;

            // Each handler re-applies its state when that state is edited while it is current.
            foreach (var state in newVal)
                state.PropertyChanged += (sender, e) => OnStatePropertyChanged(bindable, state);

            // Which state is the current one?
            var defaultState = newVal.FirstOrDefault(s => s.Default);

            // Set it
            SetCurrentState(bindable, defaultState);
        }

        public static AnimationStates GetStates(BindableObject bindable)
        {
            return (AnimationStates)bindable.GetValue(StatesProperty);
        }

        public static void SetStates(BindableObject bindable, AnimationStates value)
        {
            bindable.SetValue(StatesProperty, value);
        }
        #endregion

        #region CurrentState property
        /// <summary>
        /// Calls OnCurrentStateChanged directly with a null old value, because setting the same
        /// ViewState again would raise no change; edits to states that are not current wait until
        /// they are selected.
        /// </summary>
        public static void OnStatePropertyChanged(BindableObject bindable, ViewState state)
        {
            if (GetCurrentState(bindable) == state)
            {
                OnCurrentStateChanged(bindable, null, state);
            }
        }

        public static readonly BindableProperty CurrentStateProperty = BindableProperty.CreateAttached(
            "CurrentState",
            typeof(ViewState),
            typeof(StateAnimation),
            null,
            BindingMode.TwoWay,
            null,
            OnCurrentStateChanged
        );

        /// <summary>
        /// Every branch casts bindable to VisualElement, so it must be one. A null state returns
        /// before CurrentAnimationTask is touched, so no autoplay step is chained for it.
        /// </summary>
        public static void OnCurrentStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var newState = newValue as ViewState;
            if (newState == null)
                return;

            // Only a duration of zero within double.Epsilon takes the instant path; 0.001 s still
            // animates, over 1 ms.
            if (Math.Abs(newState.TransitionToDuration) <= double.Epsilon) //Duration is 0
            {
                double newTranslationX = newState.TranslationX;
                double newTranslationY = newState.TranslationY;
                double newOpacity = newState.Opacity;
                double newScale = newState.Scale;
                

                // NaN in a ViewState value means the element's property is left alone.
                if (!double.IsNaN(newTranslationX))
                    ((VisualElement)bindable).TranslationX = newTranslationX;
                if (!double.IsNaN(newTranslationY))
                    ((VisualElement)bindable).TranslationY = newTranslationY;
                if (!double.IsNaN(newOpacity))
                    ((VisualElement)bindable).Opacity = newOpacity;
                if (!double.IsNaN(newScale))
                    ((VisualElement)bindable).Scale = newScale;
                // Margin.Left alone decides whether the margin is applied: a NaN Left skips it
                // even if other sides are numbers, and only a View has a Margin.
                if (!double.IsNaN(newState.Margin.Left) && bindable is View)
                    ((View)bindable).Margin = newState.Margin;
                if(newState.Text!=null)
                {
                    if (bindable is Label)
                ((Label)bindable).Text = newState.Text;
                    else if(bindable is Button)
                         ((Button)bindable).Text = newState.Text;
                }
                
                // A completed task lets the AutoPlay continuation below move on at once.
                SetCurrentAnimationTask(bindable, Task.CompletedTask);
            }
            else
            {
                // NaN is replaced by the element's current value, so that property animates to
                // where it already is and stays still for the transition.
                var newTranslationX = (double.IsNaN(newState.TranslationX) ? ((VisualElement)bindable).TranslationX : newState.TranslationX);
                var newTranslationY = (double.IsNaN(newState.TranslationY) ? ((VisualElement)bindable).TranslationY : newState.TranslationY);
                var newScale = (double.IsNaN(newState.Scale) ? ((VisualElement)bindable).Scale : newState.Scale);
                var newOpacity = (double.IsNaN(newState.Opacity) ? ((VisualElement)bindable).Opacity : newState.Opacity);
                // Placeholder only kept for an element that is not a View; for it the margin entry
                // below is a completed task, so these NaN values are never applied.
                var newMargin = new Thickness(double.NaN);

                if (bindable is View)
                {
                    newMargin = (double.IsNaN(newState.Margin.Left) ? ((View)bindable).Margin : newState.Margin);
                }

                // Start value of the margin animation; only a View has a margin to animate.
                Thickness originalMargin = bindable is View ? ((View)bindable).Margin : newMargin;

                // WhenAll completes once the three built-in animations, the margin animation and
                // the delay have all finished. Seconds become milliseconds, e.g. 0.4 s gives 400
                // ms, and each tween uses CubicInOut. The margin is interpolated per side as
                // original + (target - original) * t, so Left going from 0 to 20 is 10 at t = 0.5.
                SetCurrentAnimationTask(bindable, Task.WhenAll(new[]
                {
                    ((VisualElement)bindable).TranslateTo(newTranslationX, newTranslationY, (uint)(newState.TransitionToDuration * 1000), Easing.CubicInOut),
                    ((VisualElement)bindable).FadeTo(newOpacity, (uint)(newState.TransitionToDuration * 1000), Easing.CubicInOut),
                    ((VisualElement)bindable).ScaleTo(newScale, (uint)(newState.TransitionToDuration * 1000), Easing.CubicInOut),
                    bindable is View ? ((View)bindable).AnimateTask("Margin", View.MarginProperty, (Thickness target) => {}, (double t) => new Thickness(
                        originalMargin.Left  + (newMargin.Left   - originalMargin.Left)   * t,
                        originalMargin.Top    + (newMargin.Top    - originalMargin.Top)    * t,
                        originalMargin.Right  + (newMargin.Right  - originalMargin.Right)  * t,
                        originalMargin.Bottom + (newMargin.Bottom - originalMargin.Bottom) * t
                    ), (uint)(newState.TransitionToDuration * 1000), Easing.CubicInOut) : Task.CompletedTask,

                    Task.Delay(TimeSpan.FromSeconds(newState.TransitionToDuration)).ContinueWith(task =>
                    {
                        // Text is swapped at the end of the transition on the UI thread, because
                        // the continuation runs on a pool thread, unless another state was applied
                        // meanwhile.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (GetCurrentState(bindable) != newState)
                                return;
                            if (bindable is Label && newState.Text != null)
                                ((Label)bindable).Text = newState.Text;
                            else if(bindable is Button && newState.Text != null)
                                ((Button)bindable).Text = newState.Text;
                        });
                    })
                }));
            }





            //Play automaticly
            if (GetAutoPlay(bindable))
            {
                // With PlayOnce set, chaining stops once Played is true; Played is set just before
                // the last state in the list is applied, so the sequence halts on that last state.
                if (!GetPlayOnce(bindable) || !GetPlayed(bindable))
                {
                    var animtask = GetCurrentAnimationTask(bindable);
                    // Null only while no state has yet been applied to this element.
                    if (animtask != null)
                    {
                        // The continuation runs on a pool thread, so the next state is set on
                        // the UI thread.
                        animtask.ContinueWith(task => Device.BeginInvokeOnMainThread(() =>
                            {
                                var states = GetStates(bindable);
                                // The next index wraps: with 3 states and index 2 current, (2 + 1)
                                // % 3 = 0 selects the first. A current state not in the list gives
                                // IndexOf -1, so the first state follows. With a single state the
                                // target equals the current one, so setting it raises no change
                                // and the cycle ends.
                                var target = states[(states.IndexOf(GetCurrentState(bindable)) + 1) % states.Count];
                                // Reaching the final index, e.g. 2 of 3, marks the run as played
                                // before the state is applied, so the PlayOnce check in
                                // OnCurrentStateChanged already sees it.
                                if (states.IndexOf(target) + 1 == states.Count)
                                    SetPlayed(bindable, true);
                                SetCurrentState(bindable, target);
                            }));
                    }
                }
            }
        }

        /// <summary>
        /// Wraps Animate in a Task&lt;bool&gt; so the margin can join Task.WhenAll with
        /// TranslateTo, FadeTo and ScaleTo. Every frame, about 16 ms apart, the transformed value
        /// is written with SetValue. The task's result is the finished flag Animate reports, which
        /// is true when the animation was cancelled.
        /// </summary>
        private static Task<bool> AnimateTask<T>(this VisualElement element, string name, BindableProperty property, 
                                                    Action<T> callback, Func<double, T> transform, uint length, 
                                                    Easing easing)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();

            element.Animate<T>(name, transform, 
                                target => element.SetValue(property, target),
                                16, length, easing,
                                (v, c) => taskCompletionSource.SetResult(c)
            );
               
            return taskCompletionSource.Task;
        }

        public static ViewState GetCurrentState(BindableObject bindable)
        {
            return (ViewState)bindable.GetValue(CurrentStateProperty);
        }

        public static void SetCurrentState(BindableObject bindable, ViewState value)
        {
            bindable.SetValue(CurrentStateProperty, value);
        }
        #endregion

        #region CurrentStateKey property
        public static readonly BindableProperty CurrentStateKeyProperty = BindableProperty.CreateAttached(
            "CurrentStateKey",
            typeof(string),
            typeof(StateAnimation),
            null,
            BindingMode.TwoWay,
            null,
            OnCurrentStateKeyChanged
        );

        /// <summary>
        /// Selects the first state whose Key equals the new key; when none matches, CurrentState
        /// becomes null, which OnCurrentStateChanged ignores, so the element keeps its look.
        /// </summary>
        public static void OnCurrentStateKeyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SetCurrentState(bindable, 
                            GetStates(bindable)
                            .FirstOrDefault(s => s.Key == (string)newValue)
                           );
        }

        public static string GetCurrentStateKey(BindableObject bindable)
        {
            return (string)bindable.GetValue(CurrentStateKeyProperty);
        }

        public static void SetCurrentStateKey(BindableObject bindable, string value)
        {
            bindable.SetValue(CurrentStateKeyProperty, value);
        }
        #endregion

        #region Trigger property
        public static readonly BindableProperty TriggerProperty = BindableProperty.CreateAttached(
            "Trigger",
            typeof(object),
            typeof(StateAnimation),
            null,
            BindingMode.TwoWay,
            null,
            OnTriggerChanged
        );

        /// <summary>
        /// Every state whose TriggerValue matches, by reference or by Equals, is applied in list
        /// order, so with several matches each starts a transition and the last one stays current.
        /// A state with a null TriggerValue never matches.
        /// </summary>
        public static void OnTriggerChanged(BindableObject bindable, object oldValue, object newValue)
        {
            foreach (var state in GetStates(bindable))
            {
                if (state.TriggerValue != null && (state.TriggerValue == newValue || state.TriggerValue.Equals(newValue)))
                    SetCurrentState(bindable, state);
            }
        }

        public static object GetTrigger(BindableObject bindable)
        {
            return bindable.GetValue(TriggerProperty);
        }

        public static void SetTrigger(BindableObject bindable, object value)
        {
            bindable.SetValue(TriggerProperty, value);
        }
        #endregion

        public static readonly BindableProperty AutoPlayProperty = BindableProperty.CreateAttached(
            "AutoPlay",
            typeof(bool),
            typeof(StateAnimation),
            false,
            BindingMode.TwoWay,
            null,
            AutoPlayChanged
        );

        /// <summary>
        /// Acts only when AutoPlay turns on and states exist. CurrentState is cleared first because
        /// setting the state it already holds would raise no change and start nothing; the Default
        /// state is used, or the first state when none is marked.
        /// </summary>
        public static void AutoPlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var states = GetStates(bindable);
            if (states.Count > 0 && (bool)newValue)
            {
                var initialState = states.FirstOrDefault(s => s.Default) ?? states.First();
                SetCurrentState(bindable, null);
                SetCurrentState(bindable, initialState);
            }
        }
        public static bool GetAutoPlay(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoPlayProperty);
        }

        public static void SetAutoPlay(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoPlayProperty, value);
        }

        #region PlayOnce property
        /// <summary>
        /// Read together with Played in OnCurrentStateChanged to end the autoplay cycle after one
        /// pass.
        /// </summary>
        public static readonly BindableProperty PlayOnceProperty = BindableProperty.CreateAttached(
            "PlayOnce",
            typeof(bool),
            typeof(StateAnimation),
            false,
            BindingMode.OneWay
        );

        public static bool GetPlayOnce(BindableObject bindable)
        {
            return (bool)bindable.GetValue(PlayOnceProperty);
        }

        public static void SetPlayOnce(BindableObject bindable, bool value)
        {
            bindable.SetValue(PlayOnceProperty, value);
        }
        #endregion

        #region Played property
        /// <summary>
        /// Set to true by the autoplay continuation as it moves to the last state in the list.
        /// </summary>
        public static readonly BindableProperty PlayedProperty = BindableProperty.CreateAttached(
            "Played",
            typeof(bool),
            typeof(StateAnimation),
            false,
            BindingMode.OneWay
        );

        public static bool GetPlayed(BindableObject bindable)
        {
            return (bool)bindable.GetValue(PlayedProperty);
        }

        public static void SetPlayed(BindableObject bindable, bool value)
        {
            bindable.SetValue(PlayedProperty, value);
        }
        #endregion

        #region CurrentAnimationTask property
        /// <summary>
        /// Holds the task of this element's latest transition; OnCurrentStateChanged reads it to
        /// chain the next autoplay step.
        /// </summary>
        public static readonly BindableProperty CurrentAnimationTaskProperty = BindableProperty.CreateAttached(
            "CurrentAnimationTask",
            typeof(Task),
            typeof(StateAnimation),
            null,
            BindingMode.TwoWay
        );

        public static Task GetCurrentAnimationTask(BindableObject bindable)
        {
            return (Task)bindable.GetValue(CurrentAnimationTaskProperty);
        }

        public static void SetCurrentAnimationTask(BindableObject bindable, Task value)
        {
            bindable.SetValue(CurrentAnimationTaskProperty, value);
        }
        #endregion
    }
}
