// Stand-in for Mono.Android (not served): Android.Runtime (JavaCast, attributes, resource id copying) and framework ids.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Java.Lang
{
    public partial class Object : Android.Runtime.IJavaObject { }
}

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public static class Extensions
    {
        /// <summary>Casts a Java object to a bound type; throws like the Java cast when it is not one.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null) return null;
            if (instance is TResult result) return result;
            if (instance is Java.Lang.JavaObjectWrapper w && w.Instance is TResult inner) return inner;
            // This checks only the .NET type of the object, or of a wrapper's instance. The
            // Xamarin JavaCast checks the Java-side type and can return a new managed wrapper for
            // an object that implements the target interface only in Java.
            throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType().FullName}' to type '{typeof(TResult).FullName}'.");
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Constructor)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>Names the app's generated Resource class (assembly attribute of the app heads).</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    /// <summary>
    /// Copies the app's resource ids (from its `&lt;AssemblyName&gt;.Resource` designer) into every other loaded
    /// `*.Resource` class, matching nested class and field name, as the Xamarin runtime does for libraries.
    /// </summary>
    public static class ResourceIdManager
    {
        static readonly object Gate = new object();
        static bool _running;
        static readonly HashSet<Assembly> Updated = new HashSet<Assembly>();
        static Type _appResource;
        static bool _hooked;

        public static void UpdateIdValues()
        {
            lock (Gate)
            {
                if (_running) return;
                _running = true;
                try
                {
                    var app = Android.Host.AndroidHost.AppAssembly;
                    if (app == null) return;
                    _appResource = FindAppResource(app);
                    if (_appResource == null) return;
                    if (!_hooked)
                    {
                        _hooked = true;
                        AppDomain.CurrentDomain.AssemblyLoad += (s, e) => UpdateAssembly(e.LoadedAssembly);
                    }
                    foreach (var asm in AppAssemblies(app)) UpdateAssembly(asm);
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) UpdateAssembly(asm);
                }
                finally { _running = false; }
            }
        }

        internal static Type FindAppResource(Assembly app)
        {
            var designer = app.GetCustomAttribute<ResourceDesignerAttribute>();
            return app.GetType(app.GetName().Name + ".Resource")
                ?? (designer != null && designer.IsApplication ? app.GetType(designer.FullName) : null)
                ?? SafeTypes(app).FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("Id") != null);
        }

        /// <summary>The app assembly and the non-framework assemblies it references, loaded.</summary>
        internal static List<Assembly> AppAssemblies(Assembly app)
        {
            var result = new List<Assembly>();
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>();
            queue.Enqueue(app);
            seen.Add(app.GetName().Name);
            while (queue.Count > 0)
            {
                var asm = queue.Dequeue();
                result.Add(asm);
                foreach (var reference in asm.GetReferencedAssemblies())
                {
                    if (IsFramework(reference.Name) || !seen.Add(reference.Name)) continue;
                    try { queue.Enqueue(Assembly.Load(reference)); } catch { }
                }
            }
            return result;
        }

        internal static bool IsFramework(string name) =>
            name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft.", StringComparison.Ordinal) && !name.StartsWith("Microsoft.AppCenter", StringComparison.Ordinal)
            || name == "netstandard" || name == "mscorlib" || name == "Newtonsoft.Json" || name.StartsWith("SQLite", StringComparison.Ordinal)
            || name.StartsWith("xunit", StringComparison.Ordinal) || name.StartsWith("zxing", StringComparison.OrdinalIgnoreCase) && !name.Contains("Mobile");

        static void UpdateAssembly(Assembly asm)
        {
            lock (Gate)
            {
                if (_appResource == null || asm.IsDynamic || IsFramework(asm.GetName().Name) || !Updated.Add(asm)) return;
                foreach (var target in SafeTypes(asm).Where(t => t.Name == "Resource" && !t.IsNested && t != _appResource))
                {
                    foreach (var nested in target.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var source = _appResource.GetNestedType(nested.Name, BindingFlags.Public | BindingFlags.NonPublic);
                        if (source == null) continue;
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                        {
                            if (field.IsLiteral || field.IsInitOnly) continue;
                            var from = source.GetField(field.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                            if (from == null || from.FieldType != field.FieldType) continue;
                            field.SetValue(null, from.GetValue(null));
                        }
                    }
                }
            }
        }

        internal static IEnumerable<Type> SafeTypes(Assembly asm)
        {
            try { return asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}

namespace Android
{
    /// <summary>Framework resource ids.</summary>
    public sealed partial class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }

        public sealed class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StatePressed = 16842919;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
