// Part of the stand-in for Xamarin.Forms' Android platform: the renderer. It prints the visible
// page as text, numbering what a person could read or touch, and carries out the commands a
// person's touches would (tap, type, enter, toggle, pick, back, alerts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public class Screen
    {
        /// <summary>
        /// How many rows of a list fit on the screen; the renderer tells the list they appeared.
        /// </summary>
        public const int VisibleRows = 8;

        private readonly List<object> _numbered = new List<object>();
        private readonly Dictionary<ListView, int> _scroll = new Dictionary<ListView, int>();
        private StringBuilder _text;

        public AlertArguments Alert { get; private set; }

        public Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                Alert = alert;
                Console.WriteLine(DescribeAlert());
            });
        }

        public string DescribeAlert() => Alert == null ? null
            : "ALERT " + Alert.Title + ": " + Alert.Message + "  [" + string.Join("] [", new[] { Alert.Accept, Alert.Cancel }.Where(b => b != null)) + "]  (ok/cancel)";

        /// <summary>
        /// The page on top: the last modal page, else the main page (a navigation page's current one,
        /// a master-detail page's menu while it is presented, else its detail).
        /// </summary>
        public static Page TopPage()
        {
            var main = Application.Current?.MainPage;
            if (main == null)
                return null;
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (true)
            {
                if (page is NavigationPage navigation && navigation.CurrentPage != null)
                    page = navigation.CurrentPage;
#pragma warning disable CS0618 // the app's pages are MasterDetailPages
                else if (page is MasterDetailPage masterDetail)
                    page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
#pragma warning restore CS0618
                else
                    return page;
            }
        }

        public string Render()
        {
            _numbered.Clear();
            _text = new StringBuilder();
            var page = TopPage();
            if (page == null)
                return "(no page)";
            page.Layout(new Rectangle(0, 0, Device.Info.ScaledScreenSize.Width, Device.Info.ScaledScreenSize.Height));
            _text.AppendLine("== " + (page.Navigation.ModalStack.Contains(page) ? "[modal] " : "") + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
            Walk(page, 0);
            if (Alert != null)
                _text.AppendLine(DescribeAlert());
            return _text.ToString();
        }

        private void Line(int depth, string text, object target = null)
        {
            var prefix = new string(' ', depth * 2);
            if (target != null)
            {
                _numbered.Add(target);
                prefix += _numbered.Count + ". ";
            }
            _text.AppendLine(prefix + text);
        }

        private static bool Tappable(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ListView _:
                    return Enumerable.Empty<Element>();
                case ItemsView items when items.ItemsSource != null && items.ItemTemplate != null:
                    // A carousel shows its current item only.
                    return items.ItemsSource.Cast<object>().Where((item, i) => !(items is CarouselView carousel) || i == carousel.Position).Select(item =>
                    {
                        var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                        var view = (View)template.CreateContent();
                        view.BindingContext = item;
                        return (Element)view;
                    }).ToList();
                default:
                    return ((IElementController)element).LogicalChildren;
            }
        }

        /// <summary>
        /// The texts inside a view that is touched as a whole (a row, a tappable frame).
        /// </summary>
        private static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            if (element is Label label && !string.IsNullOrWhiteSpace(label.Text ?? label.FormattedText?.ToString()))
                yield return (label.Text ?? label.FormattedText.ToString()).Trim();
            if (element is Image image && image.Source != null)
                yield return "<" + Describe(image.Source) + ">";
            foreach (var child in Children(element))
                foreach (var text in Texts(child))
                    yield return text;
        }

        private static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return "image";
            }
        }

        private void Walk(Element element, int depth)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity == 0 || visual.HeightRequest == 0))
                return;
            switch (element)
            {
                case Label label when !Tappable(label):
                    var text = label.Text ?? label.FormattedText?.ToString();
                    if (!string.IsNullOrWhiteSpace(text))
                        Line(depth, "\"" + text.Trim() + "\"");
                    return;
                case Button button:
                    Line(depth, "(" + (button.Text ?? "button") + ")" + (button.IsEnabled ? "" : " disabled"), button);
                    return;
                case SearchBar search:
                    Line(depth, "[search " + search.Placeholder + "] " + search.Text, search);
                    return;
                case Entry entry:
                    Line(depth, "[" + entry.Placeholder + "] " + (entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text), entry);
                    return;
                case Editor editor:
                    Line(depth, "[" + editor.Placeholder + "] " + editor.Text, editor);
                    return;
                case Switch toggle:
                    Line(depth, toggle.IsToggled ? "[x] switch" : "[ ] switch", toggle);
                    return;
                case Picker picker:
                    Line(depth, "{" + picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "") + "} " + string.Join(" | ", picker.Items.Select((item, i) => i + "=" + item)), picker);
                    return;
                case WebView web:
                    if (web.Source is HtmlWebViewSource html && html.Html != null)
                        Line(depth, "\"" + Regex.Replace(Regex.Replace(html.Html, "<(head|style|script)[^>]*>.*?</\\1>", "", RegexOptions.Singleline), "<[^>]+>", " ").Trim() + "\"");
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Line(depth, "(busy)");
                    return;
                case ListView list:
                    WalkList(list, depth);
                    return;
                case View view when Tappable(view):
                    Line(depth, "<tap> " + string.Join(" | ", Texts(view)), view);
                    foreach (var child in Children(view))
                        WalkInteractive(child, depth + 1);
                    return;
            }
            foreach (var child in Children(element))
                Walk(child, depth + (element is Page ? 0 : 1) - (element is Layout || element is ContentView ? 1 : 0));
        }

        /// <summary>
        /// Inside a view already printed as a whole, only what can be touched on its own.
        /// </summary>
        private void WalkInteractive(Element element, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is Button || element is Entry || element is Editor || element is Switch || element is Picker || element is ListView || (element is View view && Tappable(view)))
            {
                Walk(element, depth);
                return;
            }
            foreach (var child in Children(element))
                WalkInteractive(child, depth);
        }

        private void WalkList(ListView list, int depth)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            _scroll.TryGetValue(list, out var first);
            if (list.IsRefreshing)
                Line(depth, "(refreshing)");
            if (list.HeaderElement is View header)
                Walk(header, depth);
            Line(depth, "list: " + cells.Count + " rows" + (cells.Count > VisibleRows ? ", showing " + (first + 1) + "-" + Math.Min(cells.Count, first + VisibleRows) + " (scroll)" : "") + (list.IsPullToRefreshEnabled ? " (pull to refresh)" : ""), list);
            for (var i = first; i < Math.Min(cells.Count, first + VisibleRows); i++)
            {
                var cell = cells[i];
                var view = (cell as ViewCell)?.View;
                if (view != null)
                    view.Layout(new Rectangle(0, 0, Device.Info.ScaledScreenSize.Width, list.RowHeight > 0 ? list.RowHeight : 60));
                // Every print raises ItemAppearing again for each shown row, even when nothing
                // changed, whereas the Android renderer raises it only when it binds a row to a
                // cell.
                list.SendCellAppearing(cell);
                var text = view != null ? string.Join(" | ", Texts(view)) : (cell as TextCell)?.Text;
                Line(depth + 1, "- " + text, new Row(list, i, cell));
                if (view != null)
                    foreach (var child in Children(view))
                        WalkInteractive(child, depth + 2);
            }
        }

        private class Row
        {
            public ListView List;
            public int Index;
            public Cell Cell;

            public Row(ListView list, int index, Cell cell)
            {
                List = list;
                Index = index;
                Cell = cell;
            }
        }

        private object Target(int number)
        {
            if (number < 1 || number > _numbered.Count)
                throw new ArgumentException("no element " + number + " on the screen");
            return _numbered[number - 1];
        }

        public void Tap(int number)
        {
            switch (Target(number))
            {
                case Button button:
                    if (button.IsEnabled)
                        ((IButtonController)button).SendClicked();
                    break;
                case Row row when row.Cell is ViewCell cell && Tappable(cell.View):
                    foreach (var tap in cell.View.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(cell.View);
                    break;
                case Row row:
                    ((IListViewController)row.List).NotifyRowTapped(row.Index, row.Cell);
                    break;
                case ListView list:
                    Scroll(list);
                    break;
                case View view when Tappable(view):
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.SendTapped(view);
                    break;
                case VisualElement element:
                    element.Focus();
                    break;
            }
        }

        /// <summary>
        /// Scrolls a list one screen down (tap on the list) and, at its top, pulls it to refresh.
        /// </summary>
        public void Scroll(ListView list)
        {
            var count = ((ITemplatedItemsView<Cell>)list).TemplatedItems.Count;
            _scroll.TryGetValue(list, out var first);
            _scroll[list] = first + VisibleRows < count ? first + VisibleRows : 0;
        }

        /// <summary>
        /// Scrolls the page's first scroll view one screen down (a swipe, in four moves), and from its end back to the top.
        /// </summary>
        public void ScrollPage()
        {
            var scroll = TopPage()?.Descendants().OfType<ScrollView>().FirstOrDefault(view => view.IsVisible);
            if (scroll == null)
                return;
            var start = scroll.ScrollY;
            var screen = Device.Info.ScaledScreenSize.Height;
            if (start + screen >= scroll.ContentSize.Height)
                ((IScrollViewController)scroll).SetScrolledPosition(0, 0);
            else
                for (var move = 1; move <= 4; move++)
                    ((IScrollViewController)scroll).SetScrolledPosition(0, start + screen * move / 4);
        }

        public void Refresh(int number)
        {
            if (Target(number) is ListView list && list.IsPullToRefreshEnabled)
            {
                _scroll[list] = 0;
                ((IListViewController)list).SendRefreshing();
            }
        }

        public void Type(int number, string text)
        {
            // The text is set in one change even on a disabled or read-only field and is not cut
            // to MaxLength, unlike Android, where such a field takes no typing, input is limited
            // to MaxLength, and typing changes the text one character at a time.
            if (Target(number) is InputView input)
                input.Text = text;
        }

        public void Enter(int number)
        {
            switch (Target(number))
            {
                case Entry entry:
                    ((IEntryController)entry).SendCompleted();
                    break;
                case Editor editor:
                    ((IEditorController)editor).SendCompleted();
                    break;
                case SearchBar search:
                    ((ISearchBarController)search).OnSearchButtonPressed();
                    break;
            }
        }

        public void Toggle(int number)
        {
            // This flips even a disabled switch, which on Android would not respond to a touch.
            if (Target(number) is Switch toggle)
                toggle.IsToggled = !toggle.IsToggled;
        }

        public void Pick(int number, int index)
        {
            // This sets the index even on a disabled picker, which on Android would not open.
            if (Target(number) is Picker picker)
                picker.SelectedIndex = index;
        }

        /// <summary>
        /// Presses a button of the shown alert: ok the accept one (or the only one), cancel the other.
        /// </summary>
        public void Answer(bool ok)
        {
            var alert = Alert;
            if (alert == null)
                return;
            Alert = null;
            alert.SetResult(ok && alert.Accept != null);
        }

        public void Back()
        {
            var main = Application.Current.MainPage;
            // When neither the top modal page nor the main page handles the back press, nothing
            // more happens here, whereas on Android the activity then closes and the app is sent
            // to sleep.
            if (main.Navigation.ModalStack.Count > 0)
            {
                if (!main.Navigation.ModalStack.Last().SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
            }
            else
                main.SendBackButtonPressed();
        }
    }
}
