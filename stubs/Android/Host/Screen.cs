// Stand-in-only "OS" of the Android host stand-in: what the user sees (screen dump) and does (tap, type, check, select, back, push).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    public static partial class AndroidHost
    {
        static int _shownToasts, _shownCrashes;

        // ---------------- finding what is on screen ----------------

        /// <summary>The children of a view as they are on screen (a pager shows its current page only).</summary>
        static IEnumerable<View> VisibleChildren(View v)
        {
            if (v is ViewPager pager) return pager.CurrentPageViews;
            if (v is ViewGroup g) return g.Children.Where(c => c.Visibility == ViewStates.Visible).ToList();
            return Enumerable.Empty<View>();
        }

        static IEnumerable<View> VisibleTree(View root)
        {
            if (root.Visibility != ViewStates.Visible) yield break;
            yield return root;
            foreach (var child in VisibleChildren(root))
                foreach (var v in VisibleTree(child))
                    yield return v;
        }

        /// <summary>The windows the user can touch, top first: focusable popups, then the top dialog (modal) or the activity with its other popups.</summary>
        static List<Window> TouchableWindows()
        {
            var result = new List<Window>();
            var top = TopActivity;
            var popups = ShowingPopups.Where(p => p.Touchable && p.Window != null).Reverse().ToList();
            result.AddRange(popups.Select(p => p.Window));
            var dialogs = ShowingDialogs.Where(d => top == null || d.OwnerActivity == top || d.OwnerActivity == null).ToList();
            if (dialogs.Count > 0) result.Add(dialogs.Last().Window);
            else if (top != null && !(top is OutsideActivity)) result.Add(top.Window);
            return result;
        }

        public static string IdName(View v)
        {
            if (v.Id == -1 || v.Id == 0) return null;
            return ResourceTable.NameOf(v.Id)?.Name;
        }

        /// <summary>
        /// The visible view with this id name (case-insensitive) in the touchable windows, top first.
        /// "name[N]" picks the N-th (0-based) of several, e.g. a button in list row N.
        /// </summary>
        public static View FindView(string idName)
        {
            var index = 0;
            var bracket = idName.IndexOf('[');
            if (bracket > 0 && idName.EndsWith("]", StringComparison.Ordinal))
            {
                index = int.Parse(idName.Substring(bracket + 1, idName.Length - bracket - 2), CultureInfo.InvariantCulture);
                idName = idName.Substring(0, bracket);
            }
            return TouchableWindows().SelectMany(w => VisibleTree(w.DecorView))
                .Where(v => string.Equals(IdName(v), idName, StringComparison.OrdinalIgnoreCase)).Skip(index).FirstOrDefault();
        }

        static View FindRequired(string idName) => FindView(idName) ?? throw new ArgumentException("No visible view #" + idName);

        // ---------------- user actions ----------------

        /// <summary>
        /// Taps a view by id name, or else by label: a dialog button or list item, a menu item (or "home"/"up" for the
        /// action bar's up button), a view whose text or content description is the label. Then settles.
        /// </summary>
        public static void Tap(string target)
        {
            var view = FindView(target);
            if (view != null) TouchView(view);
            else if (!TapLabel(target)) throw new ArgumentException("Nothing to tap called " + target);
            Settle();
        }

        /// <summary>
        /// Android sends a touch to the topmost window under the touch point. Here the Down and Up
        /// events go straight to the window the view is attached to, and nothing checks whether
        /// another window covers the view.
        /// </summary>
        static void TouchView(View view)
        {
            var window = view.AttachedWindow;
            var activity = TopActivity;
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
            {
                var e = MotionEvent.At(view, action);
                if (activity != null && window == activity.Window) Run(() => activity.DispatchTouchEvent(e));
                else if (window != null) Run(() => window.SuperDispatchTouchEvent(e));
                else Run(() => view.DispatchTouchEvent(e));
            }
        }

        static bool TapLabel(string label)
        {
            bool Is(string text) => text != null && string.Equals(text.Trim(), label.Trim(), StringComparison.OrdinalIgnoreCase);
            var top = TopActivity;
            var dialog = ShowingDialogs.LastOrDefault(d => top == null || d.OwnerActivity == top || d.OwnerActivity == null);
            if (dialog is AlertDialog alert)
            {
                foreach (var b in alert.Buttons)
                    if (Is(b.Value.Key)) { Run(() => alert.PerformButton(b.Key)); return true; }
                if (alert.Items != null)
                    for (int i = 0; i < alert.Items.Length; i++)
                        if (Is(alert.Items[i])) { var which = i; Run(() => alert.PerformButton(which)); return true; }
            }
            if (dialog == null && top != null && !(top is OutsideActivity))
            {
                if (label.Equals("home", StringComparison.OrdinalIgnoreCase) || label.Equals("up", StringComparison.OrdinalIgnoreCase))
                {
                    var item = new MenuItemForHome();
                    Run(() => top.DispatchOptionsItemSelected(item.Item));
                    return true;
                }
                var menuItem = top.OptionsMenu?.Items.FirstOrDefault(i => i.IsVisible && (Is(i.TitleFormatted) || Is(ResourceTable.NameOf(i.ItemId)?.Name)));
                if (menuItem != null) { Run(() => top.DispatchOptionsItemSelected(menuItem)); return true; }
            }
            var view = TouchableWindows().SelectMany(w => VisibleTree(w.DecorView))
                .FirstOrDefault(v => (v is TextView t && Is(t.Text)) || Is(v.ContentDescription) || (v is EditText e && string.IsNullOrEmpty(e.Text) && Is(e.Hint)));
            if (view == null) return false;
            TouchView(view);
            return true;
        }

        sealed class MenuItemForHome
        {
            public readonly IMenuItem Item = NewHomeItem();
            static IMenuItem NewHomeItem() => new Menu().Add(0, Android.Resource.Id.Home, 0, "home");
        }

        /// <summary>Types into a view (replacing its text): an EditText gets focus first; a DatePicker takes yyyy-MM-dd, a TimePicker HH:mm.</summary>
        public static void TypeText(string idName, string text)
        {
            // A field with no id is found by its hint, as the user sees it.
            var view = FindView(idName) ?? TouchableWindows().SelectMany(w => VisibleTree(w.DecorView))
                .FirstOrDefault(v => v is EditText e && e.Hint == idName) ?? FindRequired(idName);
            switch (view)
            {
                case DatePicker dp:
                    var date = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    Run(() => dp.UpdateDate(date.Year, date.Month - 1, date.Day));
                    break;
                case TimePicker tp:
                    var time = TimeSpan.ParseExact(text, new[] { @"h\:mm", @"hh\:mm" }, CultureInfo.InvariantCulture);
                    Run(() => tp.SetTime(time.Hours, time.Minutes));
                    break;
                case TextView tv:
                    if (!tv.IsFocused && (tv.Focusable || tv.FocusableInTouchMode)) Run(() => tv.RequestFocus());
                    Run(() => tv.Text = text);
                    break;
                default:
                    throw new ArgumentException("#" + idName + " (" + view.GetType().Name + ") takes no text");
            }
            Settle();
        }

        /// <summary>Taps a checkable view: toggles a CheckBox/Switch/CheckedTextView, checks a RadioButton.</summary>
        public static void Check(string idName)
        {
            var view = FindRequired(idName);
            if (view is CheckedTextView ctv)
            {
                Run(() => ctv.Toggle());
                TouchView(ctv);
            }
            else if (view is CompoundButton) TouchView(view);
            else throw new ArgumentException("#" + idName + " (" + view.GetType().Name + ") is not checkable");
            Settle();
        }

        /// <summary>Selects item N (0-based): list/grid item click, spinner selection, pager page, recycler item tap, radio group button.</summary>
        public static void Select(string idName, int position)
        {
            var view = FindRequired(idName);
            switch (view)
            {
                case AbsSpinner spinner:
                    Run(() => spinner.SetSelection(position));
                    break;
                case AdapterView list:
                    Run(list.LayoutItems);
                    var row = list.GetChildAt(position) ?? throw new ArgumentOutOfRangeException(nameof(position), "#" + idName + " has " + list.ChildCount + " items");
                    Run(() => list.PerformItemClick(row, position, list.RawAdapter?.GetItemId(position) ?? position));
                    break;
                case ViewPager pager:
                    Run(() => pager.SetCurrentItem(position, true));
                    break;
                case RecyclerView recycler:
                    Run(recycler.LayoutItems);
                    var item = recycler.GetChildAt(position) ?? throw new ArgumentOutOfRangeException(nameof(position), "#" + idName + " has " + recycler.ChildCount + " items");
                    TouchView(VisibleTree(item).FirstOrDefault(v => v.Clickable) ?? item);
                    break;
                case RadioGroup group:
                    var button = group.Walk().OfType<RadioButton>().Where(b => b.Visibility == ViewStates.Visible).ElementAtOrDefault(position)
                                 ?? throw new ArgumentOutOfRangeException(nameof(position));
                    TouchView(button);
                    break;
                default:
                    throw new ArgumentException("#" + idName + " (" + view.GetType().Name + ") has no items");
            }
            Settle();
        }

        /// <summary>The Back key: closes a focusable popup or a cancelable dialog, else goes to the top activity (OnKeyDown/OnBackPressed).</summary>
        public static void Back()
        {
            var top = TopActivity;
            var popup = ShowingPopups.LastOrDefault(p => p.Focusable);
            var dialog = ShowingDialogs.LastOrDefault(d => top == null || d.OwnerActivity == top || d.OwnerActivity == null);
            if (popup != null) Run(popup.Dismiss);
            else if (dialog != null) { if (dialog.Cancelable) Run(dialog.Cancel); }
            else if (top != null)
            {
                top.BackTracking = false;
                var handled = false;
                Run(() => handled = top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)));
                // Android passes the Back key-up to the activity whatever OnKeyDown returned. Here
                // the key-up is sent only when the key-down was handled or set BackTracking.
                if (handled || top.BackTracking) Run(() => top.OnKeyUp(Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back)));
            }
            Settle();
        }

        /// <summary>A remote (FCM) message arrives: the service filtering com.google.firebase.MESSAGING_EVENT gets one string extra per data key.</summary>
        public static void Push(IDictionary<string, string> data)
        {
            var intent = new Intent("com.google.firebase.MESSAGING_EVENT");
            foreach (var kv in data) intent.PutExtra(kv.Key, kv.Value);
            if (StartService(intent) == null) throw new InvalidOperationException("No service handles com.google.firebase.MESSAGING_EVENT");
            Settle();
        }

        /// <summary>The page in a WebView follows a link (or redirects) to the URL.</summary>
        public static void FollowLink(string idName, string url)
        {
            var web = FindRequired(idName) as WebView ?? throw new ArgumentException("#" + idName + " is not a WebView");
            Run(() => web.FollowLink(url));
            Settle();
        }

        /// <summary>Page script calls a JavaScript interface method ("NAME.Method") of the WebView #idName (or the first WebView on screen).</summary>
        public static object CallJavascript(string idName, string call, params string[] args)
        {
            var web = (idName == null ? TouchableWindows().SelectMany(w => VisibleTree(w.DecorView)).OfType<WebView>().FirstOrDefault() : FindView(idName) as WebView)
                      ?? throw new ArgumentException("No WebView " + idName);
            var dot = call.IndexOf('.');
            object result = null;
            Run(() => result = web.CallJavascriptInterface(call.Substring(0, dot), call.Substring(dot + 1), args));
            Settle();
            return result;
        }

        // ---------------- screen dump ----------------

        /// <summary>
        /// The screen as text: activity (or outside app), its views as "[Type] #id "text" (states)" indented by depth,
        /// menu, dialogs (title, message, views, buttons), popups, keyboard, toasts, notifications, what went outside.
        /// </summary>
        public static string DumpScreen()
        {
            var sb = new StringBuilder();
            var top = TopActivity;
            sb.Append("== ").Append(AppAssembly?.GetName().Name).Append(" | ").Append(Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));
            sb.Append(" | stack: ").Append(string.Join(" > ", Activities.Select(a => a is OutsideActivity ? "(outside)" : a.GetType().Name))).AppendLine();
            if (top == null) sb.AppendLine("(no activity: the app is not on screen)");
            else if (top is OutsideActivity outside)
            {
                sb.Append("Outside the app: ").Append(Describe(outside.Intent));
                if (outside.ChooserTitle != null) sb.Append(" (chooser \"").Append(outside.ChooserTitle).Append("\")");
                if (outside.RequestCode >= 0) sb.Append(" (waiting for a result: `result ok|cancel [URI]`)");
                sb.AppendLine();
            }
            else
            {
                sb.Append("Activity: ").Append(top.GetType().FullName);
                if (!string.IsNullOrEmpty(top.Title)) sb.Append(" \"").Append(Escape(top.Title)).Append('"');
                sb.AppendLine();
                foreach (var child in VisibleChildren(top.Window.DecorView)) DumpView(sb, child, 1);
                var menu = top.OptionsMenu?.Items.Where(i => i.IsVisible).ToList();
                if (menu != null && menu.Count > 0)
                    sb.Append("Menu: ").AppendLine(string.Join(" ", menu.Select(i => "[" + (ResourceTable.NameOf(i.ItemId) is ResourceTable.Entry e ? "#" + e.Name + " " : "") + "\"" + Escape(i.TitleFormatted) + "\"]")));
            }
            foreach (var dialog in ShowingDialogs)
            {
                sb.Append("Dialog");
                if (dialog.OwnerActivity != null && dialog.OwnerActivity != top) sb.Append(" (of ").Append(dialog.OwnerActivity.GetType().Name).Append(')');
                if (!string.IsNullOrEmpty(dialog.Title)) sb.Append(": \"").Append(Escape(dialog.Title)).Append('"');
                if (!dialog.Cancelable) sb.Append(" (not cancelable)");
                sb.AppendLine();
                var alert = dialog as AlertDialog;
                if (!string.IsNullOrEmpty(alert?.Message)) sb.Append("  message: \"").Append(Escape(alert.Message)).AppendLine("\"");
                foreach (var child in VisibleChildren(dialog.Window.DecorView)) DumpView(sb, child, 1);
                if (alert?.Items != null) sb.Append("  items: ").AppendLine(string.Join(" ", alert.Items.Select(i => "[" + Escape(i) + "]")));
                if (alert != null && alert.Buttons.Count > 0)
                    sb.Append("  buttons: ").AppendLine(string.Join(" ", alert.Buttons.OrderBy(b => b.Key == AlertDialog.ButtonNegative ? 0 : b.Key == AlertDialog.ButtonNeutral ? 1 : 2).Select(b => "[" + Escape(b.Value.Key) + "]")));
            }
            foreach (var popup in ShowingPopups)
            {
                sb.AppendLine("Popup:");
                if (popup.Window != null) foreach (var child in VisibleChildren(popup.Window.DecorView)) DumpView(sb, child, 1);
            }
            if (InputMethodManager.Instance.KeyboardShown) sb.AppendLine("Keyboard: shown");
            var toasts = Toasts;
            if (toasts.Count > _shownToasts) sb.Append("Toast: ").AppendLine(string.Join(" | ", toasts.Skip(_shownToasts).Select(t => "\"" + Escape(t.Text) + "\"")));
            _shownToasts = toasts.Count;
            var notifications = Notifications;
            if (notifications.Count > 0)
            {
                sb.AppendLine("Notifications:");
                for (int i = 0; i < notifications.Count; i++)
                {
                    var n = notifications[i].Notification;
                    sb.Append("  ").Append(i + 1).Append(". \"").Append(Escape(n.ContentTitle)).Append("\" ").Append(Escape(n.BigText ?? n.ContentText));
                    sb.AppendLine();
                }
            }
            if (BadgeCount > 0) sb.Append("Badge: ").Append(BadgeCount).AppendLine();
            var alarms = Alarms;
            if (alarms.Count > 0)
                sb.Append("Alarms: ").Append(alarms.Count).Append(" set, next ").Append(alarms[0].TriggerAt.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture))
                  .Append(" -> ").AppendLine(alarms[0].Operation.Intent.Component?.ClassName ?? alarms[0].Operation.Intent.Action);
            var downloads = Downloads;
            if (downloads.Count > 0)
                sb.Append("Downloads: ").AppendLine(string.Join(" | ", downloads.Select(d => (d.Title != null ? "\"" + d.Title + "\" " : "") + d.Uri)));
            var crashes = CrashLog;
            for (int i = _shownCrashes; i < crashes.Count; i++) sb.Append("!! ").AppendLine(crashes[i]);
            _shownCrashes = crashes.Count;
            return sb.ToString();
        }

        static string Describe(Intent intent)
        {
            var sb = new StringBuilder(intent.Action ?? "(no action)");
            if (intent.Data != null) sb.Append(' ').Append(intent.Data);
            if (intent.Type != null) sb.Append(" type=").Append(intent.Type);
            var extras = intent.Extras;
            if (extras != null)
                foreach (var key in extras.KeySet())
                {
                    var value = extras.GetValue(key);
                    sb.Append(' ').Append(key.Replace("android.intent.extra.", "")).Append('=')
                      .Append(value is string[] a ? string.Join(",", a) : Escape(value?.ToString()));
                }
            return sb.ToString();
        }

        static void DumpView(StringBuilder sb, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            if (v is ContentFrame)
            {
                foreach (var child in VisibleChildren(v)) DumpView(sb, child, depth);
                return;
            }
            sb.Append(' ', depth * 2);
            if (v is ActionBarView bar)
            {
                sb.Append("[ActionBar]");
                if (bar.Bar.DisplayShowTitleEnabled && !string.IsNullOrEmpty(bar.Bar.Title)) sb.Append(" \"").Append(Escape(bar.Bar.Title)).Append('"');
                if (bar.Bar.DisplayHomeAsUpEnabled || bar.Bar.HomeButtonEnabled) sb.Append(" (up: tap home)");
                sb.AppendLine();
                foreach (var child in VisibleChildren(v)) DumpView(sb, child, depth + 1);
                return;
            }
            var name = v.GetType().Name;
            var tick = name.IndexOf('`');
            if (tick > 0) name = name.Substring(0, tick);
            sb.Append('[').Append(name).Append(']');
            var id = IdName(v);
            if (id != null) sb.Append(" #").Append(id);
            var states = new List<string>();
            switch (v)
            {
                case EditText e:
                    sb.Append(" \"").Append(Escape(e.Text)).Append('"');
                    if (string.IsNullOrEmpty(e.Text) && !string.IsNullOrEmpty(e.Hint)) sb.Append(" hint=\"").Append(Escape(e.Hint)).Append('"');
                    break;
                case TextView t:
                    if (!string.IsNullOrEmpty(t.Text)) sb.Append(" \"").Append(Escape(t.Text)).Append('"');
                    if (v is CompoundButton cb) states.Add(cb.Checked ? "checked" : "unchecked");
                    if (v is CheckedTextView ct) states.Add(ct.Checked ? "checked" : "unchecked");
                    var drawables = t.GetCompoundDrawables().Where(d => d != null).ToList();
                    if (drawables.Count > 0 && string.IsNullOrEmpty(t.Text)) sb.Append(" <").Append(string.Join(",", drawables)).Append('>');
                    break;
                case ImageView image:
                    if (image.Drawable != null) sb.Append(" <").Append(image.Drawable).Append('>');
                    break;
                case WebView web:
                    sb.Append(" url=").Append(web.Url ?? "(none)");
                    if (web.Html != null && web.Title != null) sb.Append(" title=\"").Append(Escape(web.Title)).Append('"');
                    break;
                case DatePicker dp:
                    sb.Append(' ').Append(dp.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                    break;
                case TimePicker tp:
                    sb.Append(' ').Append(tp.Hour.ToString("00")).Append(':').Append(tp.Minute.ToString("00"));
                    break;
                case AbsSpinner spinner:
                    states.Add("selected " + spinner.SelectedItemPosition + " of " + spinner.Count);
                    break;
                case AdapterView list:
                    states.Add(list.Count + " items");
                    break;
                case ViewPager pager:
                    states.Add("page " + pager.CurrentItem + " of " + (pager.Adapter?.Count ?? 0));
                    break;
                case Android.Support.V7.Widget.Toolbar toolbar:
                    if (!string.IsNullOrEmpty(toolbar.Title)) sb.Append(" \"").Append(Escape(toolbar.Title)).Append('"');
                    if (toolbar.Bar != null && (toolbar.Bar.DisplayHomeAsUpEnabled || toolbar.NavigationIcon != null)) states.Add("up: tap home");
                    break;
            }
            if (!string.IsNullOrEmpty(v.ContentDescription) && !(v is TextView tv && !string.IsNullOrEmpty(tv.Text))) sb.Append(" '").Append(Escape(v.ContentDescription)).Append('\'');
            if (!v.Enabled) states.Add("disabled");
            if (v.IsFocused) states.Add("focused");
            if (v.Activated) states.Add("activated");
            if (states.Count > 0) sb.Append(" (").Append(string.Join(", ", states)).Append(')');
            sb.AppendLine();
            var index = 0;
            foreach (var child in VisibleChildren(v))
            {
                if ((v is AdapterView && !(v is AbsSpinner)) || v is RecyclerView)
                {
                    sb.Append(' ', (depth + 1) * 2).Append("item ").Append(index++).AppendLine(":");
                    DumpView(sb, child, depth + 2);
                }
                else DumpView(sb, child, depth + 1);
            }
        }

        static string Escape(string s)
        {
            if (s == null) return "";
            s = s.Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n").Replace("\"", "\\\"");
            return s.Length > 300 ? s.Substring(0, 300) + "…" : s;
        }
    }
}
