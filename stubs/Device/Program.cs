// Stand-in for an Android phone: boots an app head on the Android host stand-in, reads user actions, prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Host;

namespace Device
{
    public static class Program
    {
        const string Usage =
@"usage: Device <BribeVio|ElvoRa|ASSEMBLY.dll> [script-file] [--data DIR] [--fresh] [--log] [--locale ja-JP]
commands (one per line; '#' starts a comment):
  tap ID|LABEL          tap a view by id name (NAME[N] = N-th match), or a dialog button / menu item / text by label; 'tap home' = up
  type ID TEXT          replace the text of an EditText (DatePicker: yyyy-MM-dd, TimePicker: HH:mm)
  check ID              toggle a CheckBox/Switch, check a RadioButton
  select ID N           pick item N (0-based) of a list, spinner, pager, recycler or radio group
  back                  the Back key
  push JSON             a push message arrives, e.g. push {""message"":""hi"",""pushType"":""0""}
  clock +N(d|h|m)       move the device clock forward; due alarms fire
  tell KEY VALUE        tell the device something (google, facebook, oauth, scan, dynamiclink, ...); 'tell KEY' forgets it
  notification N        tap notification N (as numbered on the screen)
  link ID URL           the page in WebView ID follows a link to URL
  js NAME.METHOD ARGS   page script calls a JavaScript interface method of the WebView on screen
  page ID               print the HTML the app gave WebView ID (a page built in the app, e.g. the calendar)
  result ok|cancel [URI]  answer the outside app (picker) the app is waiting on
  close                 swipe the app away from recents
  launch [ACTION JSON]  tap the app's launcher icon; with an action and extras: opened by a link, e.g. launch VIEW {""code"":""AB12""}
  wait SECONDS          let background work run
  screen                print the screen
  quit";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            var positional = new List<string>();
            string dataDir = null;
            bool fresh = false, log = false;
            string locale = "ja-JP";
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": dataDir = args[++i]; break;
                    case "--fresh": fresh = true; break;
                    case "--log": log = true; break;
                    case "--locale": locale = args[++i]; break;
                    case "-h": case "--help": Console.WriteLine(Usage); return 0;
                    default: positional.Add(args[i]); break;
                }
            }
            if (positional.Count < 1)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The phone's language setting (a Japanese phone unless told otherwise).
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(locale);
            var app = LoadApp(positional[0]);
            dataDir = dataDir ?? Path.Combine(Directory.GetCurrentDirectory(), "device-data", app.GetName().Name);
            if (fresh && Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
            if (log) AndroidHost.LogWriter = Console.Error;

            AndroidHost.Boot(app, dataDir);
            StartGooglePlayServices();
            AndroidHost.Launch();
            Console.WriteLine(AndroidHost.DumpScreen());

            var input = positional.Count > 1 ? new StreamReader(positional[1], Encoding.UTF8) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                Console.WriteLine("> " + line);
                if (line == "quit" || line == "exit") break;
                try
                {
                    Execute(line);
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                    Console.WriteLine("error: " + e.Message);
                }
                Console.WriteLine(AndroidHost.DumpScreen());
            }
            return 0;
        }

        /// <summary>The head by name ("BribeVio" -> BribeVio.Droid), by assembly name, or from a .dll path.</summary>
        static Assembly LoadApp(string name)
        {
            if (name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) return Assembly.LoadFrom(Path.GetFullPath(name));
            return Assembly.Load(name.Contains('.') ? name : name + ".Droid");
        }

        /// <summary>What Google Play services does at start on a phone: Firebase initialises itself (when the app has it).</summary>
        static void StartGooglePlayServices()
        {
            var firebase = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Firebase.FirebaseApp")).FirstOrDefault(t => t != null);
            var init = firebase?.GetMethod("InitializeApp", new[] { typeof(Context) });
            if (init == null) return;
            init.Invoke(null, new object[] { AndroidHost.Application });
            AndroidHost.Settle();
        }

        static void Execute(string line)
        {
            var space = line.IndexOf(' ');
            var command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "tap": AndroidHost.Tap(Unquote(Required(rest, "tap ID|LABEL"))); break;
                case "type":
                {
                    var (id, text) = Split(rest, "type ID TEXT");
                    AndroidHost.TypeText(id, Unquote(text));
                    break;
                }
                case "check": AndroidHost.Check(Required(rest, "check ID")); break;
                case "select":
                {
                    var (id, n) = Split(rest, "select ID N");
                    AndroidHost.Select(id, int.Parse(n, CultureInfo.InvariantCulture));
                    break;
                }
                case "back": AndroidHost.Back(); break;
                case "push": AndroidHost.Push(ParseData(Required(rest, "push JSON"))); break;
                case "clock": AndroidHost.AdvanceClock(ParseSpan(Required(rest, "clock +N(d|h|m)"))); AndroidHost.Settle(); break;
                case "tell":
                {
                    var parts = Required(rest, "tell KEY VALUE").Split(new[] { ' ' }, 2);
                    AndroidHost.Tell(parts[0], parts.Length > 1 ? Unquote(parts[1].Trim()) : null);
                    break;
                }
                case "notification": AndroidHost.TapNotification(int.Parse(Required(rest, "notification N"), CultureInfo.InvariantCulture)); break;
                case "link":
                {
                    var (id, url) = Split(rest, "link ID URL");
                    AndroidHost.FollowLink(id, url);
                    break;
                }
                case "js":
                {
                    var parts = Tokens(Required(rest, "js NAME.METHOD ARGS"));
                    var result = AndroidHost.CallJavascript(null, parts[0], parts.Skip(1).ToArray());
                    if (result != null) Console.WriteLine("js returned: " + result);
                    break;
                }
                case "page": Console.WriteLine((AndroidHost.FindView(Required(rest, "page ID")) as Android.Webkit.WebView)?.Html ?? "(no page)"); break;
                case "result":
                {
                    var parts = Tokens(Required(rest, "result ok|cancel [URI]"));
                    var ok = parts[0].Equals("ok", StringComparison.OrdinalIgnoreCase);
                    var data = parts.Count > 1 ? new Intent().SetData(Android.Net.Uri.Parse(parts[1])) : null;
                    if (!AndroidHost.AnswerOutside(ok ? Result.Ok : Result.Canceled, data)) throw new InvalidOperationException("No outside app is on screen");
                    break;
                }
                case "close": AndroidHost.RemoveTask(); break;
                case "launch":
                {
                    if (rest.Length == 0) { AndroidHost.Launch(); break; }
                    // Opened by another app or a link: the launcher activity with an action and string extras.
                    var (action, extras) = Split(rest, "launch [ACTION JSON]");
                    var intent = new Intent(action.Contains('.') ? action : "android.intent.action." + action)
                        .SetClass(AndroidHost.Application, AndroidHost.MainLauncherType).SetFlags(ActivityFlags.NewTask);
                    foreach (var extra in ParseData(extras)) intent.PutExtra(extra.Key, extra.Value);
                    AndroidHost.Launch(intent);
                    break;
                }
                case "wait":
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(Required(rest, "wait SECONDS"), CultureInfo.InvariantCulture)));
                    AndroidHost.Settle();
                    break;
                case "screen": AndroidHost.Settle(); break;
                default: throw new ArgumentException("unknown command '" + command + "' (see --help)");
            }
        }

        static string Required(string rest, string usage) => rest.Length > 0 ? rest : throw new ArgumentException("usage: " + usage);

        static (string, string) Split(string rest, string usage)
        {
            var space = Required(rest, usage).IndexOf(' ');
            if (space < 0) throw new ArgumentException("usage: " + usage);
            return (rest.Substring(0, space), rest.Substring(space + 1).Trim());
        }

        static string Unquote(string s) =>
            s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2).Replace("\\\"", "\"").Replace("\\n", "\n") : s;

        static List<string> Tokens(string s)
        {
            var result = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in s)
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (c == ' ' && !quoted)
                {
                    if (any || sb.Length > 0) result.Add(sb.ToString());
                    sb.Clear();
                    any = false;
                    continue;
                }
                sb.Append(c);
            }
            if (any || sb.Length > 0) result.Add(sb.ToString());
            return result;
        }

        /// <summary>A push's data: every JSON property as a string (numbers and booleans as written).</summary>
        static Dictionary<string, string> ParseData(string json)
        {
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("push takes a JSON object");
            return doc.RootElement.EnumerateObject().ToDictionary(p => p.Name,
                p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.ValueKind == JsonValueKind.Null ? null : p.Value.GetRawText());
        }

        static TimeSpan ParseSpan(string s)
        {
            s = s.TrimStart('+');
            if (s.Length < 2) throw new ArgumentException("usage: clock +N(d|h|m)");
            var n = double.Parse(s.Substring(0, s.Length - 1), CultureInfo.InvariantCulture);
            switch (char.ToLowerInvariant(s[s.Length - 1]))
            {
                case 'd': return TimeSpan.FromDays(n);
                case 'h': return TimeSpan.FromHours(n);
                case 'm': return TimeSpan.FromMinutes(n);
                default: throw new ArgumentException("usage: clock +N(d|h|m)");
            }
        }
    }
}
