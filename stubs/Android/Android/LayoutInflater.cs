// Stand-in for Mono.Android (not served): LayoutInflater building view trees from Resources/layout/NAME.xml.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        public const string AutoNs = "http://schemas.android.com/apk/res-auto";

        static readonly ConditionalWeakTable<Context, LayoutInflater> ForContexts = new ConditionalWeakTable<Context, LayoutInflater>();

        protected LayoutInflater(Context context) { Context = context; }

        protected LayoutInflater(LayoutInflater original, Context newContext)
        {
            Context = newContext;
            Factory = original.Factory;
            Factory2 = original.Factory2;
        }

        public Context Context { get; }
        public IFactory Factory { get; set; }
        public IFactory2 Factory2 { get; set; }

        /// <summary>The inflater of a context (one per context, as Context.getSystemService hands out).</summary>
        public static LayoutInflater From(Context context) => (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        public static LayoutInflater FromContext(Context context) => From(context);

        internal static LayoutInflater ForContext(Context context)
        {
            lock (ForContexts) return ForContexts.GetValue(context, c => new PhoneLayoutInflater(c));
        }

        public virtual LayoutInflater CloneInContext(Context newContext) => new PhoneLayoutInflater(this, newContext);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.NameOf(resource)?.Name ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var file = FindResourceFile("layout", name) ?? throw new Android.Content.Res.Resources.NotFoundException("layout/" + name + ".xml (" + ResourceTable.ResourceDir + ")");
            return Inflate(LoadLayout(file), root, attachToRoot);
        }

        static readonly ConcurrentDictionary<string, XElement> Layouts = new ConcurrentDictionary<string, XElement>();
        static XElement LoadLayout(string file) => Layouts.GetOrAdd(file, f => XDocument.Load(f).Root);

        /// <summary>Resources/KIND/NAME.xml, name matched case-insensitively; null when missing.</summary>
        public static string FindResourceFile(string kind, string name)
        {
            var dir = Path.Combine(ResourceTable.ResourceDir, kind);
            if (!Directory.Exists(dir)) return null;
            var exact = Path.Combine(dir, name + ".xml");
            if (File.Exists(exact)) return exact;
            return Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        View Inflate(XElement rootElement, ViewGroup root, bool attachToRoot)
        {
            if (rootElement.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(rootElement, root);
                return root;
            }
            var attrs = new XmlAttributeSet(rootElement);
            var view = CreateViewFromTag(root, rootElement.Name.LocalName, attrs);
            ViewGroup.LayoutParams p = null;
            if (root != null)
            {
                p = root.GenerateLayoutParams(attrs);
                if (!attachToRoot) view.LayoutParameters = p;
            }
            if (view is ViewGroup group) InflateChildren(rootElement, group);
            if (root != null && attachToRoot)
            {
                root.AddView(view, p);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var e in parentElement.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        continue;
                    case "include":
                        InflateInclude(e, parent);
                        continue;
                }
                var attrs = new XmlAttributeSet(e);
                var view = CreateViewFromTag(parent, e.Name.LocalName, attrs);
                var p = parent.GenerateLayoutParams(attrs);
                if (view is ViewGroup group) InflateChildren(e, group);
                parent.AddView(view, p);
            }
            (parent as IInflateFinished)?.OnFinishInflate();
        }

        void InflateInclude(XElement include, ViewGroup parent)
        {
            var layout = (string)include.Attribute("layout");
            var name = layout?.Substring(layout.IndexOf('/') + 1);
            var file = name == null ? null : FindResourceFile("layout", name);
            if (file == null) throw new Android.Content.Res.Resources.NotFoundException("include layout " + layout);
            var element = LoadLayout(file);
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, parent);
                return;
            }
            var attrs = new XmlAttributeSet(element);
            var view = CreateViewFromTag(parent, element.Name.LocalName, attrs);
            var includeAttrs = new XmlAttributeSet(include);
            ViewGroup.LayoutParams p;
            try { p = include.Attribute(XName.Get("layout_width", AndroidNs)) != null ? parent.GenerateLayoutParams(includeAttrs) : parent.GenerateLayoutParams(attrs); }
            catch { p = parent.GenerateLayoutParams(attrs); }
            if (view is ViewGroup group) InflateChildren(element, group);
            var id = includeAttrs.GetAttributeValue(AndroidNs, "id");
            if (id != null) view.Id = ResourceTable.Resolve(id);
            switch (includeAttrs.GetAttributeValue(AndroidNs, "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            parent.AddView(view, p);
        }

        View CreateViewFromTag(View parent, string name, XmlAttributeSet attrs)
        {
            if (name == "view") name = attrs.GetAttributeValue(null, "class") ?? name;
            View view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs);
            if (view == null)
                view = name.IndexOf('.') < 0 ? OnCreateView(name, attrs) : CreateView(name, null, attrs);
            view.LayoutElementName = name;
            return view;
        }

        protected virtual View OnCreateView(string name, IAttributeSet attrs) => CreateView(name, "android.view.", attrs);

        /// <summary>
        /// Creates the view an element names: framework views by simple name, others by full .NET type name
        /// (case-insensitive, so java-style names work) or by bare simple name in the app's assemblies.
        /// Uses the (Context, IAttributeSet) constructor when there is one, else (Context).
        /// </summary>
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = ViewTypes.Resolve(name) ?? throw new InflateException("Binary XML file: Error inflating class " + name);
            return ViewTypes.Construct(type, Context, attrs);
        }

        public interface IFactory : Android.Runtime.IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }

        /// <summary>The attributes of one layout element.</summary>
        sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XElement _element;
            readonly List<XAttribute> _attributes;

            public XmlAttributeSet(XElement element)
            {
                _element = element;
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            }

            public int AttributeCount => _attributes.Count;
            public string GetAttributeName(int index) => _attributes[index].Name.LocalName;
            public string GetAttributeNamespace(int index) => _attributes[index].Name.NamespaceName;
            public string GetAttributeValue(int index) => _attributes[index].Value;

            public string GetAttributeValue(string namespaceUri, string name) =>
                _attributes.FirstOrDefault(a => a.Name.LocalName == name && (a.Name.NamespaceName == (namespaceUri ?? "")))?.Value;

            public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
            {
                var v = GetAttributeValue(namespaceUri, attribute);
                var id = ResourceTable.Resolve(v);
                return id == 0 ? defaultValue : id;
            }

            public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
            {
                var v = GetAttributeValue(namespaceUri, attribute);
                return v == null ? defaultValue : v == "true";
            }

            public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) =>
                int.TryParse(GetAttributeValue(namespaceUri, attribute), out var i) ? i : defaultValue;

            public string PositionDescription => "<" + _element.Name.LocalName + ">";
        }
    }

    /// <summary>Lets a view group finish setting itself up once its layout children are added.</summary>
    internal interface IInflateFinished
    {
        void OnFinishInflate();
    }

    sealed class PhoneLayoutInflater : LayoutInflater
    {
        public PhoneLayoutInflater(Context context) : base(context) { }
        public PhoneLayoutInflater(LayoutInflater original, Context newContext) : base(original, newContext) { }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, System.Exception inner) : base(message, inner) { }
    }

    /// <summary>Finds view types by layout element name and constructs them.</summary>
    public static class ViewTypes
    {
        static readonly ConcurrentDictionary<string, Type> Cache = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        public static Type Resolve(string name)
        {
            return Cache.GetOrAdd(name, n =>
            {
                var candidates = AllViewTypes();
                if (n.IndexOf('.') >= 0)
                    return candidates.FirstOrDefault(t => string.Equals(t.FullName, n, StringComparison.OrdinalIgnoreCase));
                var framework = candidates.FirstOrDefault(t => t.Assembly == typeof(View).Assembly && t.Name == n
                    && (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit"));
                if (framework != null) return framework;
                var matches = candidates.Where(t => string.Equals(t.Name, n, StringComparison.OrdinalIgnoreCase)).ToList();
                // Several with one simple name (twins): the most derived one.
                return matches.FirstOrDefault(t => matches.All(o => o == t || t.IsSubclassOf(o))) ?? matches.FirstOrDefault();
            });
        }

        static List<Type> AllViewTypes()
        {
            var assemblies = new List<Assembly> { typeof(View).Assembly };
            if (AndroidHost.AppAssembly != null) assemblies.AddRange(Android.Runtime.ResourceIdManager.AppAssemblies(AndroidHost.AppAssembly));
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !Android.Runtime.ResourceIdManager.IsFramework(a.GetName().Name)));
            return assemblies.Distinct().SelectMany(Android.Runtime.ResourceIdManager.SafeTypes)
                .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
        }

        public static View Construct(Type type, Context context, IAttributeSet attrs)
        {
            try
            {
                var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
                if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { context, attrs });
                var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
                if (plain != null) return (View)plain.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException("Binary XML file: Error inflating class " + type.FullName + ": " + e.InnerException?.Message, e.InnerException);
            }
            throw new InflateException("Binary XML file: Error inflating class " + type.FullName + " (no (Context[, IAttributeSet]) constructor)");
        }
    }

    /// <summary>Drawables by resource: Resources/drawable/NAME.xml decides the kind (animation-list, shape, selector), else a named image.</summary>
    internal static class DrawableLoader
    {
        public static Drawable Load(int resId)
        {
            var entry = ResourceTable.NameOf(resId);
            if (entry == null) return new ResourceDrawable("#0x" + resId.ToString("x"));
            if (entry.Kind == "color") return new ColorDrawable(Android.Host.ResourceTable.ParseColor("@color/" + entry.Name)) { Description = "@color/" + entry.Name };
            return Load(entry.Name);
        }

        public static Drawable Load(string name)
        {
            var file = LayoutInflater.FindResourceFile("drawable", name);
            Drawable d;
            switch (file == null ? null : XDocument.Load(file).Root.Name.LocalName)
            {
                case "animation-list": d = new AnimationDrawable(); break;
                case "shape": d = new GradientDrawable(); break;
                case "selector": d = new StateListDrawable(); break;
                default: d = new ResourceDrawable(name); break;
            }
            d.Description = name;
            return d;
        }

        public static Drawable FromAttribute(string value)
        {
            if (value.StartsWith("#", StringComparison.Ordinal)) return new ColorDrawable(ResourceTable.ParseColor(value));
            if (value.StartsWith("@color/", StringComparison.Ordinal))
            {
                try { return new ColorDrawable(ResourceTable.ParseColor(value)) { Description = value }; }
                catch { return new ResourceDrawable(value); }
            }
            var slash = value.IndexOf('/');
            return Load(slash >= 0 ? value.Substring(slash + 1) : value);
        }
    }
}
