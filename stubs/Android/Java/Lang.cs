// Stand-in for Mono.Android (not served): Java.Lang/Java.IO/Java.Util/Java.Interop types as the apps call them.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of every Java-bound class. Boxes .NET values for the Java-typed APIs.</summary>
    public partial class Object : IDisposable
    {
        static long _nextHandle;
        IntPtr _handle;

        public Object()
        {
            // The handle is taken from a process-wide counter, not a JNI reference to a Java peer
            // as in Mono.Android.
            _handle = new IntPtr(System.Threading.Interlocked.Increment(ref _nextHandle));
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            _handle = handle == IntPtr.Zero ? new IntPtr(System.Threading.Interlocked.Increment(ref _nextHandle)) : handle;
        }

        public IntPtr Handle => _handle;

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed) return;
            Dispose(true);
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty in this stub, so disposing frees nothing, while Mono.Android's Dispose releases
        /// the Java peer reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(Object[] value) => value == null ? null : new JavaArray(value);
    }

    /// <summary>An array handed to an API that takes one Java object (e.g. IValueCallback.OnReceiveValue).</summary>
    public sealed class JavaArray : Object
    {
        public JavaArray(Object[] items) { Items = items; }
        public Object[] Items { get; }
        public override string ToString() => "[" + string.Join(", ", (IEnumerable<Object>)Items) + "]";
    }

    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    public class String : Object, ICharSequence
    {
        readonly string _value;
        public String(string value) { _value = value ?? ""; }
        public int Length() => _value.Length;
        public char CharAt(int index) => _value[index];
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String s ? s._value == _value : obj is string t && t == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public static implicit operator String(string value) => value == null ? null : new String(value);
        public static implicit operator string(String value) => value?._value;
    }

    public sealed class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);
        readonly bool _value;
        public Boolean(bool value) { _value = value; }
        public bool BooleanValue() => _value;
        public override string ToString() => _value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public static implicit operator bool(Boolean value) => value != null && value._value;
        public static implicit operator Boolean(bool value) => new Boolean(value);
    }

    public sealed class Integer : Object
    {
        readonly int _value;
        public Integer(int value) { _value = value; }
        public int IntValue() => _value;
        public override string ToString() => _value.ToString();
        public override bool Equals(object obj) => obj is Integer i && i._value == _value;
        public override int GetHashCode() => _value;
        public static implicit operator int(Integer value) => value._value;
        public static implicit operator Integer(int value) => new Integer(value);
    }

    /// <summary>Wraps a .NET value stored where a Java object is expected (view tags, extras).</summary>
    public sealed class JavaObjectWrapper : Object
    {
        public JavaObjectWrapper(object instance) { Instance = instance; }
        public object Instance { get; }
        public override string ToString() => Instance?.ToString();
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => Android.Host.AndroidHost.CurrentTimeMillis;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }
        public File(string dir, string name) { Path = System.IO.Path.Combine(dir, name); }

        public string Path { get; }
        /// <summary>
        /// GetFullPath also resolves ".." segments, while java.io.File.getAbsolutePath leaves them
        /// in place.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        /// <summary>
        /// Returns true even when the directory already exists, while java.io.File.mkdirs returns
        /// false then.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(Path); return true; }
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // Deletes a non-empty directory recursively, while java.io.File.delete fails and
            // returns false for one.
            if (System.IO.Directory.Exists(Path)) { System.IO.Directory.Delete(Path, true); return true; }
            return false;
        }

        /// <summary>Free bytes on the drive that holds the path.</summary>
        public long FreeSpace
        {
            get
            {
                // A missing path is measured on its nearest existing ancestor, while
                // java.io.File.getFreeSpace returns 0 for a path that names no partition.
                var full = System.IO.Path.GetFullPath(Path);
                while (!System.IO.Directory.Exists(full) && System.IO.Path.GetDirectoryName(full) != null)
                    full = System.IO.Path.GetDirectoryName(full);
                return new System.IO.DriveInfo(full).AvailableFreeSpace;
            }
        }

        public override string ToString() => Path;
    }

    public class FileDescriptor : Java.Lang.Object
    {
        public FileDescriptor(string path) { Path = path; }
        internal string Path { get; }
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country = "") { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
            System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName);
        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }
}

namespace Java.Interop
{
    /// <summary>Exposes a method to Java (here: to the JavaScript bridge of a WebView) under a name.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
