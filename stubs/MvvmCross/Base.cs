// Stand-in for MvvmCross (not served on NuGet): main-thread hook, event helpers, property-name extraction, text serializer.
using System;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace MvvmCross.Base
{
    /// <summary>
    /// Runs actions on the UI thread. The platform sets Dispatcher (MvvmCross.Android posts to the
    /// host's UI queue unless already on the UI thread); with none set, actions run inline.
    /// </summary>
    public static class MvxMainThread
    {
        public static Action<Action> Dispatcher { get; set; }

        public static void Run(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null)
                action();
            else
                dispatcher(action);
        }
    }

    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public static class MvxDelegateExtensions
    {
        public static void Raise(this EventHandler eventHandler, object sender)
            => eventHandler?.Invoke(sender, EventArgs.Empty);

        public static void Raise<T>(this EventHandler<MvxValueEventArgs<T>> eventHandler, object sender, T value)
            => eventHandler?.Invoke(sender, new MvxValueEventArgs<T>(value));
    }

    public static class MvxPropertyNameExtensions
    {
        public static string GetPropertyNameFromExpression<T>(this object target, Expression<Func<T>> expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("Expression is not a property access: " + expression);
        }
    }

    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
    }

    /// <summary>JSON text serializer; Type values are written as assembly-qualified names.</summary>
    public class MvxJsonTextSerializer : IMvxTextSerializer
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new TypeConverter() }
        };

        public T DeserializeObject<T>(string inputText) => JsonSerializer.Deserialize<T>(inputText, Options);

        public string SerializeObject(object toSerialise) => JsonSerializer.Serialize(toSerialise, toSerialise?.GetType() ?? typeof(object), Options);

        class TypeConverter : JsonConverter<Type>
        {
            public override Type Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                var name = reader.GetString();
                return name == null ? null : Type.GetType(name, true);
            }

            public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options)
                => writer.WriteStringValue(value.AssemblyQualifiedName);
        }
    }
}

namespace MvvmCross.Views
{
    using MvvmCross.Base;

    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }

    public class MvxNavigationSerializer : IMvxNavigationSerializer
    {
        public IMvxTextSerializer Serializer { get; } = new MvxJsonTextSerializer();
    }
}
