// Stand-in for MvvmCross (not served on NuGet): platform-independent binding engine (source paths, target bindings, converters, fluent sets, MvxBind parser).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using MvvmCross.Base;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    /// <summary>Where binding failures are reported (the platform points it at its log); they never stop the app.</summary>
    internal static class MvxBindingLog
    {
        internal static Action<string> Write { get; set; } = message => Console.Error.WriteLine("MvxBind: " + message);
    }

    /// <summary>One binding as written: target name, source path, converter and mode.</summary>
    internal class MvxBindingDescription
    {
        public string TargetName;
        public string SourcePath;
        public IMvxValueConverter Converter;
        public object ConverterParameter;
        public MvxBindingMode Mode;

        /// <summary>
        /// Parses MvxBind text: "Target Path[, Converter=Name][, ConverterParameter=Value][, Mode=X]",
        /// several separated by ';'.
        /// </summary>
        internal static List<MvxBindingDescription> Parse(string text)
        {
            var result = new List<MvxBindingDescription>();
            foreach (var part in Split(text, ';'))
            {
                var pieces = Split(part, ',');
                if (pieces.Count == 0 || pieces[0].Length == 0)
                    continue;
                var head = pieces[0];
                var space = head.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                var description = new MvxBindingDescription
                {
                    TargetName = space < 0 ? head : head.Substring(0, space),
                    SourcePath = space < 0 ? "." : head.Substring(space).Trim()
                };
                foreach (var option in pieces.Skip(1))
                {
                    var eq = option.IndexOf('=');
                    if (eq < 0)
                        throw new FormatException("Bad MvxBind option '" + option + "' in: " + text);
                    var key = option.Substring(0, eq).Trim();
                    var value = option.Substring(eq + 1).Trim();
                    switch (key)
                    {
                        // An unregistered converter name throws KeyNotFoundException in this stub.
                        // MvvmCross logs an error and goes on to bind without a converter.
                        case "Converter": description.Converter = MvxValueConverterRegistry.Find(Unquote(value)); break;
                        case "ConverterParameter": description.ConverterParameter = Literal(value); break;
                        case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value); break;
                        // Only Converter, ConverterParameter and Mode are accepted here, so any
                        // other option throws FormatException. MvvmCross also accepts options such
                        // as FallbackValue and CommandParameter, and its parser reads richer
                        // syntax than this split on ';', ',' and '='.
                        default: throw new FormatException("Unknown MvxBind option '" + key + "' in: " + text);
                    }
                }
                result.Add(description);
            }
            return result;
        }

        static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == separator)
                {
                    parts.Add(current.ToString().Trim());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            var last = current.ToString().Trim();
            if (last.Length > 0)
                parts.Add(last);
            return parts;
        }

        static string Unquote(string value)
            => value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0]
                ? value.Substring(1, value.Length - 2) : value;

        static object Literal(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"'))
                return Unquote(value);
            if (value == "true" || value == "false")
                return value == "true";
            if (value == "null")
                return null;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
                return i;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                return d;
            return value;
        }
    }

    /// <summary>
    /// Follows a source path ("." is the source itself; "A.B", "Errors['Name']", "Items[0].Name"),
    /// listening for changes on every step. A step that cannot be read (null on the way, a missing
    /// key) gives null.
    /// </summary>
    internal sealed class MvxSourcePath : IDisposable
    {
        sealed class Step
        {
            public string Property;
            public object Index;
            public bool IsIndexer;
        }

        readonly List<Step> _steps = new List<Step>();
        readonly List<Action> _unlisteners = new List<Action>();
        object _root;

        public MvxSourcePath(string path)
        {
            path = (path ?? "").Trim();
            var i = 0;
            while (i < path.Length)
            {
                var c = path[i];
                if (c == '.' || char.IsWhiteSpace(c))
                    i++;
                else if (c == '[')
                {
                    var close = path.IndexOf(']', i);
                    var key = path.Substring(i + 1, close - i - 1).Trim();
                    object index = key.Length >= 2 && (key[0] == '\'' || key[0] == '"') ? key.Substring(1, key.Length - 2)
                        : int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : (object)key;
                    _steps.Add(new Step { Index = index, IsIndexer = true });
                    i = close + 1;
                }
                else
                {
                    var startName = i;
                    while (i < path.Length && path[i] != '.' && path[i] != '[')
                        i++;
                    _steps.Add(new Step { Property = path.Substring(startName, i - startName).Trim() });
                }
            }
        }

        public event Action Changed;

        public void SetRoot(object root)
        {
            _root = root;
            Listen();
        }

        void Listen()
        {
            Unlisten();
            var current = _root;
            foreach (var step in _steps)
            {
                if (current == null)
                    break;
                if (current is INotifyPropertyChanged notifier)
                {
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || (step.IsIndexer ? e.PropertyName.StartsWith("Item", StringComparison.Ordinal) : e.PropertyName == step.Property))
                            OnChanged();
                    };
                    notifier.PropertyChanged += handler;
                    _unlisteners.Add(() => notifier.PropertyChanged -= handler);
                }
                if (step.IsIndexer && current is INotifyCollectionChanged collection)
                {
                    NotifyCollectionChangedEventHandler handler = (s, e) => OnChanged();
                    collection.CollectionChanged += handler;
                    _unlisteners.Add(() => collection.CollectionChanged -= handler);
                }
                current = Read(current, step);
            }
        }

        void OnChanged()
        {
            Listen();
            Changed?.Invoke();
        }

        void Unlisten()
        {
            foreach (var unlisten in _unlisteners)
                unlisten();
            _unlisteners.Clear();
        }

        /// <summary>
        /// A source property that does not exist throws MissingMemberException in this stub.
        /// MvvmCross instead logs a warning that it is unable to bind because the source property
        /// was not found.
        /// </summary>
        static PropertyInfo Property(object owner, string name)
            => owner.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
               ?? throw new MissingMemberException(owner.GetType().FullName, name);

        static PropertyInfo Indexer(object owner)
            => owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.GetIndexParameters().Length == 1)
               ?? throw new MissingMemberException(owner.GetType().FullName, "Item[]");

        static object Read(object owner, Step step)
        {
            if (!step.IsIndexer)
                return Property(owner, step.Property).GetValue(owner);
            if (owner is IList list && step.Index is int position)
                return position >= 0 && position < list.Count ? list[position] : null;
            var indexer = Indexer(owner);
            var key = MvxBindingValue.ConvertTo(step.Index, indexer.GetIndexParameters()[0].ParameterType);
            var containsKey = owner.GetType().GetMethod("ContainsKey");
            if (containsKey != null && !(bool)containsKey.Invoke(owner, new[] { key }))
                return null;
            return indexer.GetValue(owner, new[] { key });
        }

        /// <summary>The value at the end of the path, or null when a step on the way is null.</summary>
        public object GetValue()
        {
            var current = _root;
            foreach (var step in _steps)
            {
                if (current == null)
                    return null;
                current = Read(current, step);
            }
            return current;
        }

        public void SetValue(object value)
        {
            if (_steps.Count == 0)
                return;
            var owner = _root;
            for (var i = 0; i < _steps.Count - 1 && owner != null; i++)
                owner = Read(owner, _steps[i]);
            if (owner == null)
                return;
            var last = _steps[_steps.Count - 1];
            if (last.IsIndexer)
            {
                var indexer = Indexer(owner);
                if (indexer.CanWrite)
                    indexer.SetValue(owner, MvxBindingValue.ConvertTo(value, indexer.PropertyType), new[] { MvxBindingValue.ConvertTo(last.Index, indexer.GetIndexParameters()[0].ParameterType) });
                return;
            }
            var property = Property(owner, last.Property);
            if (property.CanWrite)
                property.SetValue(owner, MvxBindingValue.ConvertTo(value, property.PropertyType));
        }

        public void Dispose() => Unlisten();
    }

    internal static class MvxBindingValue
    {
        /// <summary>Makes a value fit a target type: strings by ToString, numbers and enums by conversion.</summary>
        internal static object ConvertTo(object value, Type type)
        {
            if (type == null || type == typeof(object))
                return value;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return type.IsValueType && underlying == type ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return value.ToString();
            if (underlying.IsEnum)
                return value is string s ? Enum.Parse(underlying, s) : Enum.ToObject(underlying, value);
            if (value is IConvertible)
                return System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
            return value;
        }
    }

    /// <summary>A source path tied to a target binding, in the description's mode.</summary>
    internal sealed class MvxFullBinding : IDisposable
    {
        readonly MvxSourcePath _path;
        readonly IMvxTargetBinding _target;
        readonly MvxBindingDescription _description;
        readonly MvxBindingMode _mode;
        bool _updating;

        public MvxFullBinding(object source, IMvxTargetBinding target, MvxBindingDescription description)
        {
            _target = target;
            _description = description;
            _mode = description.Mode != MvxBindingMode.Default ? description.Mode
                : target.DefaultMode != MvxBindingMode.Default ? target.DefaultMode : MvxBindingMode.OneWay;
            _path = new MvxSourcePath(description.SourcePath);
            if (_mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay)
                _path.Changed += UpdateTarget;
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
            {
                _target.ValueChanged += (s, e) => UpdateSource(e.Value);
                _target.SubscribeToEvents();
            }
            SetSource(source);
        }

        public void SetSource(object source)
        {
            _path.SetRoot(source);
            if (_mode != MvxBindingMode.OneWayToSource)
                UpdateTarget();
        }

        void UpdateTarget()
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                var value = _path.GetValue();
                if (_description.Converter != null)
                    value = _description.Converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                _target.SetValue(MvxBindingValue.ConvertTo(value, _target.TargetType));
            }
            catch (Exception e)
            {
                Report("update target", e);
            }
            finally
            {
                _updating = false;
            }
        }

        void UpdateSource(object value)
        {
            if (_updating)
                return;
            _updating = true;
            try
            {
                if (_description.Converter != null)
                    value = _description.Converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
                _path.SetValue(value);
            }
            catch (Exception e)
            {
                Report("update source", e);
            }
            finally
            {
                _updating = false;
            }
        }

        void Report(string what, Exception e)
            => MvxBindingLog.Write("failed to " + what + " for " + _description.TargetName + " " + _description.SourcePath + ": " + (e.InnerException ?? e).Message);

        public void Dispose()
        {
            _path.Dispose();
            _target.Dispose();
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    using MvvmCross.Binding;

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        void SubscribeToEvents();
        event EventHandler<MvxValueEventArgs<object>> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        public event EventHandler<MvxValueEventArgs<object>> ValueChanged;

        protected void FireValueChanged(object newValue) => ValueChanged.Raise(this, newValue);

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }

    /// <summary>A target binding that sets its value through SetValueImpl.</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target) : base(target)
        {
        }

        public override void SetValue(object value)
        {
            if (Target != null)
                SetValueImpl(Target, value);
        }

        protected abstract void SetValueImpl(object target, object value);
    }

    /// <summary>A public property of the target; two-way when the target also has an event named "{Name}Changed".</summary>
    internal class MvxPropertyInfoTargetBinding : MvxConvertingTargetBinding
    {
        readonly PropertyInfo _property;
        readonly EventInfo _changed;
        Delegate _handler;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property) : base(target)
        {
            _property = property;
            _changed = target.GetType().GetEvent(property.Name + "Changed");
        }

        public override Type TargetType => _property.PropertyType;

        public override MvxBindingMode DefaultMode => _changed != null ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value) => _property.SetValue(target, value);

        public override void SubscribeToEvents()
        {
            if (_changed == null)
                return;
            _handler = MvxEventHandlers.Create(_changed, () => FireValueChanged(_property.GetValue(Target)));
            _changed.AddEventHandler(Target, _handler);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (_handler != null)
                _changed.RemoveEventHandler(Target, _handler);
            _handler = null;
        }
    }

    /// <summary>An event of the target (Click, LongClick...) that executes the bound ICommand.</summary>
    internal class MvxEventCommandTargetBinding : MvxTargetBinding
    {
        readonly EventInfo _event;
        readonly Delegate _handler;
        ICommand _command;

        public MvxEventCommandTargetBinding(object target, EventInfo eventInfo) : base(target)
        {
            _event = eventInfo;
            _handler = MvxEventHandlers.Create(eventInfo, () =>
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            });
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value) => _command = value as ICommand;

        protected override void Dispose(bool isDisposing) => _event.RemoveEventHandler(Target, _handler);
    }

    internal static class MvxEventHandlers
    {
        /// <summary>A handler of the event's delegate type (sender, args) that runs the action.</summary>
        internal static Delegate Create(EventInfo eventInfo, Action action)
        {
            var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var body = Expression.Invoke(Expression.Constant(action));
            return Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile();
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    using MvvmCross.Binding.Bindings.Target;

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class;
    }

    /// <summary>
    /// Finds the binding for a target name: a registered factory for the nearest type, else a
    /// public property, else an event bound to a command.
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        internal static readonly MvxTargetBindingFactoryRegistry Instance = new MvxTargetBindingFactoryRegistry();

        readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> _factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();
        readonly Dictionary<Type, string> _defaultNames = new Dictionary<Type, string>();

        public void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
            => _factories[(typeof(TView), customName)] = target => creator((TView)target);

        /// <summary>The target name used when a binding gives none (e.g. Checked for a switch).</summary>
        internal void RegisterDefaultName(Type viewType, string name) => _defaultNames[viewType] = name;

        internal string DefaultName(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
                if (_defaultNames.TryGetValue(type, out var name))
                    return name;
            throw new InvalidOperationException("No default binding target for " + viewType.FullName);
        }

        internal IMvxTargetBinding Create(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
                if (_factories.TryGetValue((type, name), out var factory))
                    return factory(target);
            var property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
                return new MvxPropertyInfoTargetBinding(target, property);
            var eventInfo = target.GetType().GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo != null)
                return new MvxEventCommandTargetBinding(target, eventInfo);
            // In this stub, a name that has no registered factory, no writable public property and
            // no public event throws. MvvmCross logs that it failed to create the target binding
            // and carries on without it.
            throw new MissingMemberException(target.GetType().FullName, name);
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    using MvvmCross.Binding;
    using MvvmCross.Binding.Bindings.Target.Construction;

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>Holds the bindings of one view tree; a new DataContext re-points them all.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<MvxFullBinding> _bindings = new List<MvxFullBinding>();
        object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToList())
                    binding.SetSource(value);
            }
        }

        internal void Bind(object target, MvxBindingDescription description)
        {
            var registry = MvxTargetBindingFactoryRegistry.Instance;
            if (string.IsNullOrEmpty(description.TargetName))
                description.TargetName = registry.DefaultName(target.GetType());
            _bindings.Add(new MvxFullBinding(_dataContext, registry.Create(target, description.TargetName), description));
        }

        /// <summary>Binds a target by MvxBind text; a faulty binding is reported and skipped.</summary>
        internal void Bind(object target, string bindingText)
        {
            foreach (var description in MvxBindingDescription.Parse(bindingText))
            {
                try
                {
                    Bind(target, description);
                }
                catch (Exception e)
                {
                    MvxBindingLog.Write("cannot bind " + target.GetType().Name + "." + description.TargetName + " to " + description.SourcePath + ": " + e.Message);
                }
            }
        }

        internal void ClearAllBindings()
        {
            foreach (var binding in _bindings)
                binding.Dispose();
            _bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
    {
        readonly TOwner _owner;
        readonly List<IApplicable> _descriptions = new List<IApplicable>();

        internal MvxFluentBindingDescriptionSet(TOwner owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(_owner, target);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
                description.Apply();
        }
    }

    internal interface IApplicable
    {
        void Apply();
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : IApplicable where TTarget : class
    {
        readonly IMvxBindingContextOwner _owner;
        readonly TTarget _target;
        readonly MvxBindingDescription _description = new MvxBindingDescription { SourcePath = "." };
        bool _applied;

        internal MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        /// <summary>
        /// This fluent description has no mode setters such as TwoWay() or OneTime(), which
        /// MvvmCross's fluent API provides. Mode stays Default, so a fluent binding takes the
        /// target's default mode, or OneWay when the target has none.
        /// </summary>
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _description.TargetName = Path(targetProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _description.SourcePath = Path(sourceProperty.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.Converter = MvxValueConverterRegistry.Find(converterName);
            _description.ConverterParameter = converterParameter;
            return this;
        }

        public void Apply()
        {
            if (_applied)
                return;
            _applied = true;
            ((MvxBindingContext)_owner.BindingContext).Bind(_target, _description);
        }

        static string Path(Expression body)
        {
            var names = new List<string>();
            if (body is UnaryExpression unary)
                body = unary.Operand;
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }
            if (!(body is ParameterExpression))
                throw new ArgumentException("Binding expression must be a property path: " + body);
            return names.Count == 0 ? "." : string.Join(".", names);
        }
    }
}

namespace MvvmCross.Binding.Binders
{
    using MvvmCross.Converters;

    /// <summary>Converters by name: a class XValueConverter (or XConverter) is registered as X.</summary>
    public static class MvxValueConverterRegistry
    {
        static readonly Dictionary<string, IMvxValueConverter> Converters = new Dictionary<string, IMvxValueConverter>();

        internal static void Add(string name, IMvxValueConverter converter)
        {
            lock (Converters)
                Converters[name] = converter;
        }

        internal static void AddFrom(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract
                                                               && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null))
            {
                var name = type.Name;
                foreach (var suffix in new[] { "ValueConverter", "Converter" })
                    if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                    {
                        name = name.Substring(0, name.Length - suffix.Length);
                        break;
                    }
                Add(name, (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        internal static IMvxValueConverter Find(string name)
        {
            lock (Converters)
                return Converters.TryGetValue(name, out var converter) ? converter
                    : throw new KeyNotFoundException("No value converter named " + name);
        }
    }
}
