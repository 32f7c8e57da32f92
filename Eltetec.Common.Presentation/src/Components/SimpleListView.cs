using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Eltetec.Common.Presentation.Components
{
    /// <summary>
    /// A StackLayout holding one child per item, built from ItemTemplate with the item as its
    /// BindingContext; it follows the changes of an observable ItemsSource. Without ItemsSource,
    /// IterationCount children are built, each bound to an Iteration whose Value is its 0-based
    /// index.
    /// </summary>
    public class SimpleListView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SimpleListView), null,
            propertyChanged: ItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SimpleListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SimpleListView)bindable).Rebuild());

        public static readonly BindableProperty IterationCountProperty = BindableProperty.Create(nameof(IterationCount), typeof(int), typeof(SimpleListView), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((SimpleListView)bindable).Rebuild());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int IterationCount
        {
            get => (int)GetValue(IterationCountProperty);
            set => SetValue(IterationCountProperty, value);
        }

        /// <summary>
        /// The child built for item, or null when there is none.
        /// </summary>
        public View GetView(object item)
        {
            return Children.FirstOrDefault(child => Equals(child.BindingContext, item));
        }

        static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (SimpleListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= list.ItemsSourceCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += list.ItemsSourceCollectionChanged;
            list.Rebuild();
        }

        /// <summary>
        /// Added and removed items with a known position are applied one by one; any other change
        /// rebuilds every child.
        /// </summary>
        void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ItemTemplate != null && e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                    Children.Insert(e.NewStartingIndex + i, CreateView(e.NewItems[i]));
            }
            else if (ItemTemplate != null && e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0)
            {
                for (int i = 0; i < e.OldItems.Count; i++)
                    Children.RemoveAt(e.OldStartingIndex);
            }
            else
            {
                Rebuild();
            }
        }

        void Rebuild()
        {
            Children.Clear();
            if (ItemTemplate == null)
                return;

            if (ItemsSource != null)
            {
                foreach (var item in ItemsSource)
                    Children.Add(CreateView(item));
            }
            else
            {
                for (int i = 0; i < IterationCount; i++)
                    Children.Add(CreateView(new Iteration(i)));
            }
        }

        View CreateView(object item)
        {
            var view = (View)ItemTemplate.CreateContent();
            view.BindingContext = item;
            return view;
        }

        /// <summary>
        /// BindingContext of a child built from IterationCount.
        /// </summary>
        public class Iteration
        {
            public Iteration(int value)
            {
                Value = value;
            }

            public int Value { get; }
        }
    }
}
