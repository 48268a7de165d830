// Stand-in for the phone's display and touch screen (the page renderers of Xamarin.Forms.Platform.Android): prints the shown page as text and acts on typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using AltBeaconOrg.BoundBeacon;
using Android.OS;
using Plugins.Device;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.Screen
{
    /// <summary>
    /// The stand-in phone's screen. Render prints the shown page (the top modal page, else MainPage
    /// down through NavigationPage.CurrentPage and TabbedPage.CurrentPage) with a number [n] on
    /// everything a user can act on; Run executes one command (Help) and prints the page once the app
    /// has settled. Shown pages are platform-enabled, laid out at Width x Height and get Appearing /
    /// Disappearing; alerts and action sheets are shown on top and answered here. Exceptions of the
    /// app are printed ("! ...") and kept in Errors, not thrown.
    /// </summary>
    public sealed class Screen
    {
        /// <summary>
        /// Pages are always laid out at this fixed size in device-independent units, whereas the
        /// Android renderers lay them out to the device's actual display.
        /// </summary>
        public const double Width = 411, Height = 731;
        public const string Help = "commands: tap N | type N TEXT | scroll N | refresh N | back | press LAT LNG | drag N LAT LNG | gps LAT LNG | finger ok|fail | beacon RSSI METRES | quit";
        /// <summary>
        /// A fixed number of rows stands in for the viewport; an Android ListView shows as many
        /// rows as its height fits.
        /// </summary>
        private const int RowsShown = 10;

        private static readonly object Subscriber = new object();
        private static readonly List<Popup> Popups = new List<Popup>();

        private readonly List<Target> _targets = new List<Target>();
        private readonly List<Exception> _errors = new List<Exception>();
        private readonly List<Action> _appearing = new List<Action>();
        private readonly ConditionalWeakTable<ListView, StrongBox<int>> _offsets = new ConditionalWeakTable<ListView, StrongBox<int>>();
        private Dictionary<ListView, List<Row>> _rows = new Dictionary<ListView, List<Row>>(), _lastRows;
        private List<Page> _chain = new List<Page>();
        private Map _map;
        private bool _covered, _printed;
        private int _shownFrom;

        /// <summary>Xamarin.Forms sends DisplayAlert and DisplayActionSheet of platform-enabled pages as messages.</summary>
        static Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, args) => AddPopup(new Popup
            {
                Title = args.Title,
                Message = args.Message,
                Buttons = new[] { (args.Cancel, (Action)(() => args.SetResult(false))), (args.Accept, () => args.SetResult(true)) }.Where(b => b.Item1 != null).ToList(),
                Cancel = () => args.SetResult(false),
                Done = () => args.Result.Task.IsCompleted
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (page, args) => AddPopup(new Popup
            {
                Title = args.Title,
                Buttons = (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null)
                    .Select(b => (b, (Action)(() => args.SetResult(b)))).ToList(),
                Cancel = () => args.SetResult(null),
                Done = () => args.Result.Task.IsCompleted
            }));
        }

        /// <summary>A screen on the phone as it is; Start also shows what the app shows while it boots.</summary>
        public Screen()
        {
            _shownFrom = Phone.ShownTexts.Count;
        }

        /// <summary>How long one command waits on an app that sits idle with work pending (no request in flight): a page with a polling loop never settles.</summary>
        public static TimeSpan Limit { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>The app's exceptions during the last command.</summary>
        public IReadOnlyList<Exception> Errors => _errors.ToArray();

        /// <summary>True once the app has closed (back on its root page, or quit).</summary>
        public bool IsClosed => App == null;

        private static Application App => (AndroidOS.CurrentActivity as FormsAppCompatActivity)?.FormsApplication;

        /// <summary>Boots the app's launcher activity (AndroidOS.Start) with a screen watching.</summary>
        public static Screen Start(Assembly app)
        {
            var screen = new Screen();
            try
            {
                AndroidOS.Start(app);
            }
            catch (Exception e)
            {
                screen.Record(e);
                screen.Settle(null);
            }
            return screen;
        }

        /// <summary>The shown page, once pages that came or went have had Appearing/Disappearing.</summary>
        public string Render() => Show(null);

        /// <summary>Runs one command, lets the app settle and returns the page.</summary>
        public string Run(string command)
        {
            if (!_printed)
                Show(null);
            string message;
            try
            {
                message = Execute((command ?? "").Trim());
            }
            catch (ArgumentException e)
            {
                message = e.Message;
            }
            return Show(message);
        }

        /// <summary>The number of the first element on the last printed page whose text contains text; -1 when none.</summary>
        public int NumberOf(string text)
        {
            var index = _targets.FindIndex(t => t.Text != null && t.Text.Contains(text));
            return index < 0 ? -1 : index + 1;
        }

        #region Commands

        private string Execute(string command)
        {
            var parts = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.FirstOrDefault()?.ToLowerInvariant();
            if (verb == null)
                return null;
            if (App == null && verb != "quit")
                return "The app is closed.";
            switch (verb)
            {
                case "tap":
                    var tapped = Find(parts, 2);
                    Settle(tapped.Tap ?? throw new ArgumentException($"[{parts[1]}] cannot be tapped" + (tapped.Type != null ? "; use type." : ".")));
                    return null;
                case "type":
                    var typed = Find(parts, parts.Length < 3 ? 2 : parts.Length);
                    var text = Regex.Match(command, @"^\S+\s+\S+\s?(.*)$").Groups[1].Value;
                    Settle((typed.Type ?? throw new ArgumentException($"[{parts[1]}] takes no text."))(text));
                    return null;
                case "scroll":
                case "refresh":
                    var list = Find(parts, 2).List ?? throw new ArgumentException($"[{parts[1]}] is not a list.");
                    if (verb == "scroll")
                    {
                        var offset = _offsets.GetOrCreateValue(list);
                        // Scrolling past the last rows wraps back to the first ones, whereas a
                        // real list stops at its end.
                        offset.Value = offset.Value + RowsShown < Rows(list).Count ? offset.Value + RowsShown : 0;
                    }
                    else if (list.IsPullToRefreshEnabled && list.RefreshAllowed)
                        Settle(list.BeginRefresh);
                    else
                        return $"List [{parts[1]}] cannot be pulled to refresh.";
                    return null;
                case "back":
                    Expect(parts, 1);
                    var popup = TopPopup(App);
                    // As AndroidOS.Back (which pumps without a limit): the top dialog takes the press, else the activity.
                    Settle(popup != null ? popup.Cancel : Phone.FingerprintAsking ? () => Phone.CancelFingerprint() : (Action)(() =>
                    {
                        var dialog = AndroidOS.Dialogs.LastOrDefault(d => d.IsShowing);
                        if (dialog == null)
                            AndroidOS.CurrentActivity?.OnBackPressed();
                        else if (dialog.Cancelable)
                            dialog.Cancel();
                    }));
                    return null;
                case "press":
                    var pressed = Position(parts, 1);
                    var map = _map ?? throw new ArgumentException("No map is shown.");
                    Settle(() => map.SendMapLongClicked(pressed));
                    return null;
                case "drag":
                    var pin = Find(parts, 4);
                    var to = Position(parts, 2);
                    var moved = false;
                    Settle(() => moved = pin.Map?.SendPinDragEnd(pin.Pin, to) == true);
                    return moved ? null : $"[{parts[1]}] is not a pin that can be dragged.";
                case "gps":
                    var location = Position(parts, 1);
                    Settle(() => Phone.SetLocation(location.Latitude, location.Longitude));
                    return null;
                case "finger":
                    Expect(parts, 2);
                    var ok = parts[1] == "ok" ? true : parts[1] == "fail" ? false : throw new ArgumentException("Use finger ok or finger fail.");
                    var touched = false;
                    Settle(() => touched = Phone.TouchFingerprint(ok));
                    return touched ? null : "The fingerprint sensor is not asking.";
                case "beacon":
                    Expect(parts, 3);
                    var rssi = (int)Number(parts[1]);
                    var metres = Number(parts[2]);
                    var ranging = false;
                    Settle(() => ranging = BeaconManager.Range(rssi, metres));
                    return ranging ? null : "No beacon region is being ranged.";
                case "quit":
                    Settle(() =>
                    {
                        while (AndroidOS.CurrentActivity != null)
                            AndroidOS.CurrentActivity.Finish();
                    });
                    return null;
                default:
                    return $"Unknown command '{parts[0]}'. {Help}";
            }
        }

        private static void Expect(string[] parts, int count)
        {
            if (parts.Length != count)
                throw new ArgumentException(Help);
        }

        private Target Find(string[] parts, int count)
        {
            Expect(parts, count);
            if (!int.TryParse(parts[1].Trim('[', ']'), out var number) || number < 1 || number > _targets.Count)
                throw new ArgumentException($"No element [{parts[1]}] on the screen.");
            return _targets[number - 1];
        }

        private static double Number(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : throw new ArgumentException($"Not a number: '{text}'.");
        }

        /// <summary>The last two words of the command as decimal degrees.</summary>
        private static Position Position(string[] parts, int first)
        {
            Expect(parts, first + 2);
            return new Position(Number(parts[first]), Number(parts[first + 1]));
        }

        /// <summary>Runs the action on the main thread, then pumps until the app has settled (or Limit); errors are kept for printing.</summary>
        private void Settle(Action action)
        {
            if (action != null)
                AndroidOS.Post(action);
            for (var i = 0; i < 50; i++)
            {
                try
                {
                    AndroidOS.RunPending(null, Limit);
                    return;
                }
                catch (Exception e)
                {
                    Record(e);
                }
            }
        }

        private void Record(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
                e = e.InnerException;
            _errors.Add(e);
        }

        #endregion

        #region Pages

        /// <summary>Prints the page; rows that came into view appear (ItemAppearing), which may change it again.</summary>
        private string Show(string message)
        {
            string text = null;
            for (var i = 0; i < 5; i++)
            {
                SyncPages();
                text = Print(message);
                if (_appearing.Count == 0)
                    break;
                _appearing.ForEach(AndroidOS.Post);
                _appearing.Clear();
                Settle(null);
            }
            _shownFrom = Phone.ShownTexts.Count;
            _errors.Clear();
            return text;
        }

        /// <summary>The shown pages, outermost first: the top modal page (else MainPage) and its current children.</summary>
        private static List<Page> Chain(Application app)
        {
            var chain = new List<Page>();
            for (var page = app?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app?.MainPage; page != null;
                page = page is NavigationPage navigation ? navigation.CurrentPage : (page as TabbedPage)?.CurrentPage)
                chain.Add(page);
            return chain;
        }

        /// <summary>Pages that left the screen get Disappearing, new ones are enabled, laid out and get Appearing; repeated while that changes the page.</summary>
        private void SyncPages()
        {
            for (var i = 0; i < 10; i++)
            {
                var chain = Chain(App);
                if (chain.SequenceEqual(_chain))
                    return;
                var added = chain.Except(_chain).ToList();
                _chain.Except(chain).Reverse().ToList().ForEach(page => AndroidOS.Post(page.SendDisappearing));
                _chain = chain;
                added.ForEach(page => AndroidOS.Post(() =>
                {
                    page.IsPlatformEnabled = true;
                    if (page.Width != Width || page.Height != Height)
                        page.Layout(new Rectangle(0, 0, Width, Height));
                }));
                added.ForEach(page => AndroidOS.Post(page.SendAppearing));
                Settle(null);
            }
        }

        private static void AddPopup(Popup popup)
        {
            popup.App = Application.Current;
            lock (Popups)
                Popups.Add(popup);
        }

        private static Popup TopPopup(Application app)
        {
            lock (Popups)
            {
                Popups.RemoveAll(p => p.Done() || p.App != app);
                return Popups.LastOrDefault();
            }
        }

        #endregion

        #region Printing

        private string Print(string message)
        {
            _printed = true;
            _targets.Clear();
            _map = null;
            _covered = false;
            var lines = new List<string>();
            if (message != null)
                lines.Add("? " + message);
            lines.AddRange(Phone.ShownTexts.Skip(_shownFrom).Select(t => "phone: " + Flat(t)));
            lines.AddRange(_errors.Select(e => $"! {e.GetType().Name}: {Flat(e.Message)}"));
            var app = App;
            if (app == null)
            {
                lines.Add(AndroidOS.CurrentActivity == null ? "(the app is closed)" : $"({AndroidOS.CurrentActivity.GetType().Name})");
                return string.Join(Environment.NewLine, lines);
            }

            // Overlays first: only the top one takes taps, the page under them none.
            var popup = TopPopup(app);
            if (popup != null)
            {
                lines.Add("+--" + (string.IsNullOrEmpty(popup.Title) ? "" : $" {popup.Title} --"));
                if (!string.IsNullOrEmpty(popup.Message))
                    lines.Add("| " + Flat(popup.Message));
                lines.AddRange(popup.Buttons.Select(b => "| " + Number(new Target { Tap = b.Answer, Text = b.Text }) + b.Text));
                lines.Add("+--");
                _covered = true;
            }
            if (Phone.FingerprintAsking)
            {
                var reason = Phone.ShownTexts.LastOrDefault(t => t.StartsWith("Vingerafdruk: "))?.Substring(14);
                lines.AddRange(new[] { "+-- fingerprint --", "| " + Flat(reason), "| touch the sensor: finger ok | finger fail",
                    "| " + Number(new Target { Tap = () => Phone.CancelFingerprint(), Text = "Annuleren" }) + "Annuleren", "+--" });
                _covered = true;
            }
            foreach (var dialog in AndroidOS.Dialogs.Where(d => d.IsShowing))
            {
                lines.Add("+-- " + string.Join(" ", dialog.Texts.Where(t => !string.IsNullOrEmpty(t))) + " --+");
                _covered = true;
            }

            _lastRows = _rows;
            _rows = new Dictionary<ListView, List<Row>>();
            var chain = Chain(app);
            var leaf = chain.Last();
            var navigation = chain.OfType<NavigationPage>().LastOrDefault();
            var bar = navigation?.CurrentPage != null && NavigationPage.GetHasNavigationBar(navigation.CurrentPage);
            lines.Add($"== {leaf.GetType().Name}{(bar && !string.IsNullOrEmpty(leaf.Title) ? ": " + leaf.Title : "")}{(leaf.IsBusy ? " (busy)" : "")} ==");
            foreach (var tabs in chain.OfType<TabbedPage>())
            {
                lines.Add("tabs: " + string.Join("  ", tabs.Children.Select(child =>
                    Number(new Target { Tap = () => tabs.CurrentPage = child, Text = child.Title }) + child.Title + (child == tabs.CurrentPage ? "*" : ""))));
            }
            // The toolbar is the navigation bar's: it shows the items of every shown page.
            var items = bar ? chain.SelectMany(p => p.ToolbarItems).ToList() : new List<ToolbarItem>();
            // Items of every order are shown in one row here; on Android, Secondary-order toolbar
            // items go into the overflow menu.
            if (items.Count > 0)
            {
                lines.Add("toolbar: " + string.Join("  ", items.Select(item =>
                {
                    var text = string.IsNullOrEmpty(item.Text) ? FileName(item.IconImageSource) : item.Text;
                    return item.IsEnabled ? Number(new Target { Tap = ((IMenuItemController)item).Activate, Text = text }) + text : text + " (disabled)";
                })));
            }
            if (leaf is ContentPage content)
                Walk(content.Content, "", lines);

            foreach (var entry in _rows)
            {
                var before = _lastRows.TryGetValue(entry.Key, out var last) ? last.Select(r => r.Cell).ToList() : new List<Cell>();
                var now = entry.Value.Select(r => r.Cell).ToList();
                _appearing.AddRange(now.Except(before).Select(cell => (Action)(() => entry.Key.SendCellAppearing(cell))));
                _appearing.AddRange(before.Except(now).Select(cell => (Action)(() => entry.Key.SendCellDisappearing(cell))));
            }
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>"[n] " for a new element, or nothing while an overlay covers the page.</summary>
        private string Number(Target target)
        {
            if (_covered)
                return "";
            _targets.Add(target);
            return "[" + _targets.Count + "] ";
        }

        private void Walk(Element element, string indent, List<string> lines)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
                return;
            var view = element as View;
            var gesture = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            var tap = gesture == null ? null : (Action)(() => gesture.SendTapped(view));
            string line = null;
            switch (element)
            {
                case Map map:
                    PrintMap(map, indent, lines);
                    return;
                case ListView list:
                    PrintList(list, indent, lines);
                    return;
                case Label label:
                    var text = Flat(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    line = tap != null ? Number(new Target { Tap = tap, Text = text }) + (text == "" ? "(label)" : text) : text == "" ? null : text;
                    break;
                case Button button:
                    line = Act(button, $"button \"{button.Text}\"", button.Text, button.SendClicked);
                    break;
                case Entry entry:
                    line = Act(entry, $"entry \"{entry.Placeholder}\": " + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text), entry.Placeholder,
                        null, entry.IsReadOnly ? null : Typing(entry, t => () => entry.Text = t));
                    break;
                case Editor editor:
                    line = Act(editor, $"editor \"{editor.Placeholder}\": {Flat(editor.Text)}", editor.Placeholder, null, editor.IsReadOnly ? null : Typing(editor, t => () => editor.Text = t));
                    break;
                case SearchBar search:
                    line = Act(search, $"search \"{search.Placeholder}\": {search.Text}", search.Placeholder, search.OnSearchButtonPressed, Typing(search, t => () => search.Text = t));
                    break;
                case Switch toggle:
                    line = Act(toggle, "switch " + (toggle.IsToggled ? "on" : "off"), "switch", () => toggle.IsToggled = !toggle.IsToggled);
                    break;
                case Picker picker:
                    var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
                    // The choice is typed, as the item's text or its place counted from 1, where
                    // the Android renderer offers the items in a dialog.
                    line = Act(picker, $"picker \"{picker.Title}\": {chosen}  [{string.Join(" | ", picker.Items)}]", picker.Title, null,
                        Typing(picker, t => { var index = Choose(picker.Items, t); return () => picker.SelectedIndex = index; }));
                    break;
                // The PCL's ExtendedDatePicker/ExtendedTimePicker show their Placeholder while NullableDate/NullableTime is null.
                case DatePicker date:
                    // The date is always printed as dd-MM-yyyy; the renderer formats it with
                    // DatePicker.Format, whose default is the short date pattern.
                    line = Act(date, "date: " + (Empty(date, "NullableDate") ?? date.Date.ToString("dd-MM-yyyy")), Property(date, "Placeholder") as string ?? "date", null,
                        Typing(date, t => { var value = Parse<DateTime>(t, "dd-MM-yyyy"); return () => date.Date = value; }));
                    break;
                case TimePicker time:
                    // The time is always printed as hh:mm; the renderer formats it with
                    // TimePicker.Format, whose default is the short time pattern.
                    line = Act(time, "time: " + (Empty(time, "NullableTime") ?? time.Time.ToString(@"hh\:mm")), Property(time, "Placeholder") as string ?? "time", null,
                        Typing(time, t => { var value = Parse<TimeSpan>(t, "HH:mm"); return () => time.Time = value; }));
                    break;
                case Slider slider:
                    line = Act(slider, $"slider {slider.Minimum}-{slider.Maximum}: {slider.Value:0.##}", "slider", null,
                        Typing(slider, t => { var value = Number(t); return () => slider.Value = value; }));
                    break;
                case ActivityIndicator busy:
                    line = busy.IsRunning ? "(busy)" : null;
                    break;
                case ProgressBar progress:
                    line = $"progress {progress.Progress * 100:0}%";
                    break;
                // Decoration is left out: an image shows when it takes taps, its visibility is set or its source is bound (it shows a state, e.g. a check mark).
                case Image image:
                    line = tap != null ? Number(new Target { Tap = tap, Text = FileName(image.Source) }) + "image " + FileName(image.Source)
                        : image.IsSet(VisualElement.IsVisibleProperty) || Bound(image, Image.SourceProperty) ? "image " + FileName(image.Source) : null;
                    break;
                // The PCL's SegmentedControl: options (Children) with a Text, the chosen one in SelectedValue.
                case View segments when segments.GetType().GetProperty("SelectedValue") is PropertyInfo selected && Property(segments, "Children") is IEnumerable children:
                    var options = children.Cast<object>().Select(o => Property(o, "Text")?.ToString()).ToList();
                    line = Act(segments, "segments: " + string.Join(" | ", options.Select(o => o + (o == (string)selected.GetValue(segments) ? "*" : ""))), "segments", null,
                        Typing(segments, t => { var value = options[Choose(options, t)]; return () => selected.SetValue(segments, value); }));
                    break;
                case Layout layout:
                    var inside = ((ILayoutController)layout).Children.ToList();
                    if (layout is Grid)
                        inside = inside.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
                    if (tap == null)
                    {
                        inside.ForEach(child => Walk(child, indent, lines));
                        return;
                    }
                    // A tappable area: one line when nothing inside has a number of its own.
                    var area = new Target { Tap = tap };
                    var number = Number(area);
                    var inner = new List<string>();
                    var count = _targets.Count;
                    inside.ForEach(child => Walk(child, indent + "    ", inner));
                    area.Text = string.Join(" | ", inner.Select(l => l.Trim()));
                    lines.Add(indent + number + (_targets.Count == count && inner.Count > 0 ? area.Text : "(tap area)"));
                    if (_targets.Count != count)
                        lines.AddRange(inner);
                    return;
                default:
                    line = tap == null ? null : Number(new Target { Tap = tap, Text = element.GetType().Name }) + $"({element.GetType().Name})";
                    break;
            }
            if (line != null)
                lines.Add(indent + line);
        }

        /// <summary>An element that takes taps or text: numbered when enabled, else marked disabled.</summary>
        private string Act(VisualElement element, string text, string name, Action tap, Func<string, Action> type = null)
        {
            return element.IsEnabled && (tap != null || type != null) ? Number(new Target { Tap = tap, Type = type, Text = name }) + text : text + " (disabled)";
        }

        /// <summary>Typing parses first; then the element is focused, gets the value and is left (Focused/Unfocused are raised).</summary>
        private static Func<string, Action> Typing(VisualElement element, Func<string, Action> prepare)
        {
            return text =>
            {
                var set = prepare(text);
                return () =>
                {
                    ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    set();
                    ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                };
            };
        }

        /// <summary>RowsShown rows from the scroll offset; a row that stays in view keeps its cell, a row that comes into view gets a new one.</summary>
        private void PrintList(ListView list, string indent, List<string> lines)
        {
            var rows = Rows(list);
            var offset = _offsets.GetOrCreateValue(list);
            offset.Value = offset.Value < rows.Count ? offset.Value : 0;
            var shown = rows.Skip(offset.Value).Take(RowsShown).ToList();
            var cells = _rows[list] = new List<Row>();
            _lastRows.TryGetValue(list, out var last);
            lines.Add(indent + Number(new Target { List = list, Text = "list" }) + (rows.Count == 0 ? "list: no rows" : $"list: rows {offset.Value + 1}-{offset.Value + shown.Count} of {rows.Count}")
                + (offset.Value + shown.Count < rows.Count ? " (scroll for more)" : "") + (list.IsRefreshing ? " (refreshing)" : ""));
            // HeaderTemplate and FooterTemplate are not applied here, while the Forms ListView
            // builds the header and footer views from them when they are set.
            Walk(list.Header as View ?? (list.Header == null ? null : new Label { Text = list.Header.ToString() }), indent + "  ", lines);
            ITemplatedItemsList<Cell> group = null;
            foreach (var (groupIndex, index, items) in shown)
            {
                if (list.IsGroupingEnabled && items != group)
                    lines.Add(indent + "  -- " + ((group = items).HeaderContent == null ? items.Name : CellText(items.HeaderContent)) + " --");
                var target = new Target();
                var number = Number(target);
                Row row;
                try
                {
                    var item = items.ListProxy[index];
                    var template = items.SelectDataTemplate(item);
                    row = last?.FirstOrDefault(r => Equals(r.Item, item) && r.Template == template) ?? new Row { Item = item, Template = template, Cell = items[index] };
                }
                catch (Exception e)
                {
                    Record(e);
                    lines.Add(indent + "  " + number + "(row failed)");
                    continue;
                }
                cells.Add(row);
                target.Tap = () => list.NotifyRowTapped(groupIndex, index, row.Cell);
                target.Text = CellText(row.Cell);
                var menu = row.Cell.ContextActions.Where(m => m.IsEnabled).Select(m => Number(new Target { Tap = ((IMenuItemController)m).Activate, Text = m.Text }) + $"menu \"{m.Text}\"");
                lines.Add(indent + "  " + number + string.Join("  ", new[] { target.Text }.Concat(menu)));
            }
            Walk(list.Footer as View ?? (list.Footer == null ? null : new Label { Text = list.Footer.ToString() }), indent + "  ", lines);
        }

        /// <summary>The rows of a list (group by group), realised through the list's own TemplatedItems as a renderer does.</summary>
        private static List<(int Group, int Index, ITemplatedItemsList<Cell> Items)> Rows(ListView list)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return list.IsGroupingEnabled
                ? Enumerable.Range(0, items.Count).SelectMany(g => Enumerable.Range(0, items.GetGroup(g).Count).Select(i => (g, i, items.GetGroup(g)))).ToList()
                : Enumerable.Range(0, items.Count).Select(i => (0, i, items)).ToList();
        }

        /// <summary>A cell on one line: what its view shows, joined by " | ".</summary>
        private string CellText(Cell cell)
        {
            if (cell is TextCell textCell)
                return string.Join(" | ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)));
            var inner = new List<string>();
            // Cells other than TextCell and ViewCell (SwitchCell, EntryCell) show only their
            // BindingContext text here, not the switch or entry a renderer draws.
            Walk((cell as ViewCell)?.View ?? new Label { Text = cell.BindingContext?.ToString() }, "", inner);
            return string.Join(" | ", inner.Select(l => l.Trim()));
        }

        private void PrintMap(Map map, string indent, List<string> lines)
        {
            _map = _map ?? map;
            var region = map.VisibleRegion;
            lines.Add(indent + $"map ({map.MapType}): centre {region?.Center} ({region?.LatitudeDegrees:0.#####} x {region?.LongitudeDegrees:0.#####} deg)");
            if (map.MyLocationEnabled && Phone.Location is var own && own.HasValue)
                lines.Add(indent + "  own location " + new Position(own.Value.Latitude, own.Value.Longitude));
            lines.AddRange(map.Pins.ToList().Select(pin => indent + "  " + Number(new Target { Tap = () => map.SendPinClicked(pin), Pin = pin, Map = map, Text = pin.Label })
                + $"pin \"{pin.Label}\" at {pin.Position} icon {IconName(pin.Icon)}{(pin.Rotation != 0 ? $" turned {pin.Rotation:0.#} deg" : "")}{(pin.IsDraggable ? " (draggable)" : "")}"));
            lines.AddRange(map.Polygons.ToList().Select(polygon => indent + "  " + (polygon.IsClickable ? Number(new Target { Tap = () => map.SendPolygonClicked(polygon), Text = "polygon" }) : "")
                + $"polygon of {polygon.Positions.Count} points: {string.Join("; ", polygon.Positions)}"));
            lines.AddRange(map.Circles.ToList().Select(circle => indent + $"  circle at {circle.Center} radius {circle.Radius.Meters:0.#} m"));
            lines.AddRange(map.Polylines.ToList().Select(line => indent + $"  line of {line.Positions.Count} points"
                + (line.Positions.Count > 0 ? $" from {line.Positions.First()} to {line.Positions.Last()}" : "")));
        }

        #endregion

        #region Helpers

        private static string Flat(string text) => text == null ? "" : Regex.Replace(text.Trim(), @"\s*\r?\n\s*", " / ");

        /// <summary>Whether a binding sets the property: Xamarin.Forms keeps it in the property's internal context.</summary>
        private static bool Bound(BindableObject element, BindableProperty property)
        {
            var context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(element, new object[] { property });
            return context?.GetType().GetField("Binding").GetValue(context) != null;
        }

        private static string FileName(ImageSource source) => source is FileImageSource file ? file.File : source?.ToString() ?? "";

        /// <summary>A map marker's image: the drawable named in its PNG (Android.Graphics.Bitmap.Compress), else its bundle name.</summary>
        private static string IconName(BitmapDescriptor icon)
        {
            var png = icon == null ? null : typeof(BitmapDescriptor).GetField("_bytes", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(icon) as byte[];
            for (var at = 8; png != null && at + 12 <= png.Length; at += 12 + ((png[at] << 24) | (png[at + 1] << 16) | (png[at + 2] << 8) | png[at + 3]))
            {
                var chunk = Encoding.ASCII.GetString(png, at + 4, Math.Min(png.Length - at - 4, 4 + ((png[at + 2] << 8) | png[at + 3])));
                if (chunk.StartsWith("tEXtResource\0"))
                    return chunk.Substring(13);
            }
            return icon?.ToString() ?? "default";
        }

        /// <summary>A property of a control the stand-in cannot reference (the PCL's), by name; null when it has none.</summary>
        private static object Property(object target, string name) => target.GetType().GetProperty(name)?.GetValue(target);

        /// <summary>"(Placeholder)" when the picker has the nullable property and it is null, else null.</summary>
        private static string Empty(object picker, string nullable)
        {
            return picker.GetType().GetProperty(nullable) != null && Property(picker, nullable) == null ? $"({Property(picker, "Placeholder")})" : null;
        }

        /// <summary>The item with this text, else the item at this place (1 = the first).</summary>
        private static int Choose(IList<string> items, string text)
        {
            var index = items.IndexOf(items.FirstOrDefault(i => string.Equals(i, text.Trim(), StringComparison.OrdinalIgnoreCase)));
            if (index < 0 && int.TryParse(text, out var place) && place >= 1 && place <= items.Count)
                index = place - 1;
            return index >= 0 ? index : throw new ArgumentException($"No item '{text}'; choose one of: {string.Join(" | ", items)}.");
        }

        private static T Parse<T>(string text, string format)
        {
            if (typeof(T) == typeof(DateTime) && DateTime.TryParseExact(text.Trim(), new[] { "dd-MM-yyyy", "d-M-yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return (T)(object)date;
            if (typeof(T) == typeof(TimeSpan) && TimeSpan.TryParseExact(text.Trim(), new[] { @"hh\:mm", @"h\:mm" }, CultureInfo.InvariantCulture, out var time))
                return (T)(object)time;
            throw new ArgumentException($"Not a {(typeof(T) == typeof(DateTime) ? "date" : "time")}: '{text}' (use {format}).");
        }

        #endregion

        /// <summary>Something numbered on the screen and what the commands do with it.</summary>
        private sealed class Target
        {
            public string Text;
            public Action Tap;
            public Func<string, Action> Type;
            public ListView List;
            public Pin Pin;
            public Map Map;
        }

        private sealed class Row
        {
            public object Item;
            public DataTemplate Template;
            public Cell Cell;
        }

        private sealed class Popup
        {
            public Application App;
            public string Title, Message;
            public List<(string Text, Action Answer)> Buttons;
            public Action Cancel;
            public Func<bool> Done;
        }
    }
}
