// The phone's screen as text: the page on show, the top popup over it and any pending alert.
// Every element a person can act on gets a number that the commands name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace AndroidDevice
{
    class Screen
    {
        private readonly Dictionary<string, object> targets = new Dictionary<string, object>();
        private StringBuilder text;
        private int next;
        private bool interactive;

        public string Render(AndroidPhone phone)
        {
            text = new StringBuilder();
            targets.Clear();
            next = 1;
            foreach (var notice in phone.Notices)
                text.AppendLine(">> " + notice);
            if (phone.Ended)
            {
                text.AppendLine("(la aplicación está cerrada)");
                return text.ToString();
            }
            var popups = PopupNavigation.Instance.PopupStack;
            interactive = popups.Count == 0 && phone.Alert == null && phone.FileRequest == null;
            if (phone.App?.MainPage != null)
                PageOnShow(phone.App.MainPage);
            if (popups.Count > 0)
            {
                interactive = phone.Alert == null && phone.FileRequest == null;
                text.AppendLine("-- ventana --");
                Element(popups[popups.Count - 1].Content);
            }
            if (phone.FileRequest != null)
                text.AppendLine($"!! {phone.FileRequest} [file PATH] [file]");
            var alert = phone.Alert;
            if (alert != null)
                text.AppendLine($"!! {alert.Title}: {alert.Message}" +
                    string.Concat(new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => $" [{b}]")));
            return text.ToString();
        }

        private void PageOnShow(Page page)
        {
            switch (page)
            {
                case MasterDetailPage master:
                    PageOnShow(master.IsPresented ? master.Master : master.Detail);
                    break;
                case NavigationPage navigation:
                    PageOnShow(navigation.CurrentPage);
                    break;
                case TabbedPage tabs:
                    text.AppendLine($"== {tabs.Title} ==");
                    foreach (var tab in tabs.Children)
                        Line(tab, $"Tab \"{(string.IsNullOrEmpty(tab.Title) ? (tab.IconImageSource as FileImageSource)?.File : tab.Title)}\""
                            + (tab == tabs.CurrentPage ? " *" : ""));
                    PageOnShow(tabs.CurrentPage);
                    break;
                case ContentPage content:
                    if (!(content.Parent is TabbedPage))
                        text.AppendLine($"== {content.Title} ==");
                    Element(content.Content);
                    break;
            }
        }

        private void Element(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            if (element is View view && !(element is Button) && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                string what = view is Image image ? $"Image \"{Source(image)}\"" : $"Tap \"{string.Join(" | ", Texts(view))}\"";
                Line(view, what + Disabled(view));
                return;
            }
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(LabelText(label)))
                        text.AppendLine(LabelText(label));
                    break;
                case Button button:
                    Line(button, $"Button \"{button.Text}\"" + Disabled(button));
                    break;
                case Entry entry:
                    Line(entry, $"Entry \"{entry.Placeholder}\": " +
                        (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + Disabled(entry));
                    break;
                case Editor editor:
                    Line(editor, $"Editor \"{editor.Placeholder}\": {editor.Text}" + Disabled(editor));
                    break;
                case SearchBar search:
                    Line(search, $"SearchBar \"{search.Placeholder}\": {search.Text}" + Disabled(search));
                    break;
                case Picker picker:
                    string chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    Line(picker, $"Picker \"{picker.Title}\": {chosen} (" +
                        string.Join(", ", picker.Items.Select((item, i) => $"{i} {item}")) + ")" + Disabled(picker));
                    break;
                case DatePicker date:
                    Line(date, "DatePicker: " + date.Date.ToString("yyyy-MM-dd") + Disabled(date));
                    break;
                case Switch toggle:
                    Line(toggle, "Switch: " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle));
                    break;
                case ListView list:
                    List(list);
                    break;
                case Layout layout:
                    var children = ((ILayoutController)layout).Children.ToList();
                    if (layout is Grid)
                        children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
                    foreach (var child in children)
                        Element(child);
                    break;
            }
        }

        private void List(ListView list)
        {
            var items = list.TemplatedItems;
            string number = Line(list, $"List {items.Count} items");
            for (int i = 0; i < items.Count; i++)
            {
                Cell cell = items[i];
                if (number != null)
                    targets[number + "." + i] = cell;
                string row = cell is ViewCell viewCell ? string.Join(" | ", Texts(viewCell.View))
                    : cell is TextCell textCell ? textCell.Text + " " + textCell.Detail
                    : cell.BindingContext?.ToString();
                text.AppendLine($"  {number ?? "-"}.{i} {row}" + (Equals(list.SelectedItem, cell.BindingContext) ? " *" : ""));
            }
        }

        private string Line(object target, string what)
        {
            if (!interactive)
            {
                text.AppendLine("[-] " + what);
                return null;
            }
            string number = (next++).ToString(CultureInfo.InvariantCulture);
            targets[number] = target;
            text.AppendLine($"[{number}] {what}");
            return number;
        }

        private static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (desactivado)";

        private static string Source(Image image) => (image.Source as FileImageSource)?.File;

        private static string LabelText(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        /// <summary>The texts a person reads inside an element: labels, buttons and fields.</summary>
        private static IEnumerable<string> Texts(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                yield break;
            string own = element is Label label ? LabelText(label)
                : element is Button button ? $"[{button.Text}]"
                : element is InputView input ? input.Text
                : null;
            if (!string.IsNullOrEmpty(own))
                yield return own.Replace("\n", " ");
            if (element is Layout layout)
                foreach (var child in ((ILayoutController)layout).Children)
                    foreach (var t in Texts(child))
                        yield return t;
        }

        public void Execute(AndroidPhone phone, string command)
        {
            string[] words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            string verb = words[0];
            if (verb == "screen")
                return;
            if (verb == "network" && words.Length > 1)
            {
                phone.NetworkOn = words[1] == "on";
                return;
            }
            if (verb == "file")
            {
                phone.AnswerFile(command.Substring(verb.Length).Trim());
                return;
            }
            if (verb == "answer")
            {
                phone.Answer(command.Substring(verb.Length).Trim());
                return;
            }
            if (phone.Alert != null || phone.FileRequest != null)
            {
                phone.Notice("Responda primero la alerta");
                return;
            }
            if (verb == "back")
            {
                phone.Back();
                return;
            }
            if (verb == "menu")
            {
                if (phone.App.MainPage is MasterDetailPage master)
                    master.IsPresented = true;
                else
                    phone.Notice("Esta pantalla no tiene menú");
                return;
            }
            if (words.Length < 2 || !targets.TryGetValue(words[1], out object target))
            {
                phone.Notice("No hay en pantalla: " + command);
                return;
            }
            string argument = words.Length > 2 ? words[2] : "";
            if (target is VisualElement element && !element.IsEnabled)
            {
                phone.Notice("Está desactivado: " + words[1]);
                return;
            }
            switch (verb)
            {
                case "tap" when target is Button button:
                    button.SendClicked();
                    break;
                case "tap" when target is Page tab:
                    ((TabbedPage)tab.Parent).CurrentPage = tab;
                    break;
                case "tap" when target is View view:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    break;
                case "tap" when target is ViewCell cell:
                    // On a device a tap lands at one point. Here the first visible Button or
                    // tappable view in the cell, searched depth-first, takes the tap. Only a cell
                    // with neither selects its row.
                    var tappable = Descendants(cell.View).FirstOrDefault(v => v is Button || v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                    if (tappable is Button inner)
                        inner.SendClicked();
                    else if (tappable != null)
                        foreach (var tap in tappable.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            tap.SendTapped(tappable);
                    else
                        Select((ListView)cell.Parent, cell);
                    break;
                case "type" when target is InputView input:
                    // The whole text is set in one assignment, so TextChanged fires once rather
                    // than on each keystroke as on a device. A SearchBar's search is then pressed
                    // straight away.
                    input.Text = argument;
                    if (target is SearchBar search)
                        search.OnSearchButtonPressed();
                    break;
                case "pick" when target is Picker picker && int.TryParse(argument, out int index) && index >= 0 && index < picker.Items.Count:
                    picker.SelectedIndex = index;
                    break;
                case "select" when target is ListView list && int.TryParse(argument, out int row) && row >= 0 && row < list.TemplatedItems.Count:
                    Select(list, list.TemplatedItems[row]);
                    break;
                case "toggle" when target is Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case "date" when target is DatePicker date && DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day):
                    date.Date = day;
                    break;
                default:
                    phone.Notice("No se puede: " + command);
                    break;
            }
        }

        private static void Select(ListView list, Cell cell) =>
            list.NotifyRowTapped(list.TemplatedItems.IndexOf(cell), cell);

        private static IEnumerable<View> Descendants(Element element)
        {
            if (element is View view && view.IsVisible)
            {
                yield return view;
                if (view is Layout layout)
                    foreach (var child in ((ILayoutController)layout).Children)
                        foreach (var d in Descendants(child))
                            yield return d;
            }
        }
    }
}
