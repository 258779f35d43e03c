// Stand-in for MvvmCross (not served on NuGet): IoC container with singletons, lazy singletons, types and constructor injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class;
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        T Resolve<T>() where T : class;
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }

    /// <summary>
    /// One container for the whole app. Registered types win; an unregistered concrete class is
    /// built by Resolve (not by TryResolve) through its constructor, each parameter resolved in turn.
    /// </summary>
    public class MvxIoCContainer : IMvxIoCProvider
    {
        readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        readonly object _lock = new object();

        internal void Register(Type type, Func<object> resolver)
        {
            lock (_lock)
                _resolvers[type] = resolver;
        }

        internal bool IsRegistered(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type);
        }

        internal static Func<object> Lazy(Func<object> create)
        {
            var lazy = new Lazy<object>(create, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
            return () => lazy.Value;
        }

        public void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => Register(typeof(TInterface), () => instance);

        public void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Register(typeof(TInterface), Lazy(() => constructor()));

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Register(typeof(TInterface), Lazy(() => IoCConstruct(typeof(TType))));

        public void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Register(typeof(TInterface), () => IoCConstruct(typeof(TType)));

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (TryResolve(type, out var resolved))
                return resolved;
            if (CanConstruct(type))
                return IoCConstruct(type);
            // A failed resolve throws InvalidOperationException here, unlike MvvmCross, whose
            // container throws MvxIoCResolveException.
            throw new InvalidOperationException("Failed to resolve type " + type.FullName);
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var obj);
            resolved = obj as T;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (_lock)
                _resolvers.TryGetValue(type, out resolver);
            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public object IoCConstruct(Type type)
        {
            // The constructor with the most parameters that can all be supplied is used.
            string missing = null;
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                var args = new object[parameters.Length];
                var ok = true;
                for (var i = 0; i < parameters.Length && ok; i++)
                {
                    var p = parameters[i];
                    if (TryResolve(p.ParameterType, out var value) || (CanConstruct(p.ParameterType) && TryConstruct(p.ParameterType, out value)))
                        args[i] = value;
                    else if (p.HasDefaultValue)
                        args[i] = p.DefaultValue;
                    else
                    {
                        ok = false;
                        missing = missing ?? p.ParameterType.FullName + " " + p.Name;
                    }
                }
                if (ok)
                    return ctor.Invoke(args);
            }
            // A failed construction also throws InvalidOperationException, unlike MvvmCross, which
            // throws MvxIoCResolveException.
            throw new InvalidOperationException("Failed to construct " + type.FullName + ": cannot resolve " + (missing ?? "a public constructor"));
        }

        bool TryConstruct(Type type, out object value)
        {
            try
            {
                value = IoCConstruct(type);
                return true;
            }
            catch (InvalidOperationException)
            {
                value = null;
                return false;
            }
        }

        static bool CanConstruct(Type type)
            => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string)
               && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructors().Length > 0;
    }
}

namespace MvvmCross
{
    using MvvmCross.IoC;

    public static class Mvx
    {
        static readonly MvxIoCContainer _container = new MvxIoCContainer();

        public static IMvxIoCProvider IoCProvider => _container;

        internal static MvxIoCContainer Container => _container;

        public static T Resolve<T>() where T : class => _container.Resolve<T>();

        public static bool TryResolve<T>(out T resolved) where T : class => _container.TryResolve(out resolved);

        public static T IoCConstruct<T>() where T : class => _container.IoCConstruct<T>();
    }
}

namespace MvvmCross.Platform
{
    using MvvmCross.IoC;

    /// <summary>v5 name: forwards to the one container behind MvvmCross.Mvx.</summary>
    public static class Mvx
    {
        static IMvxIoCProvider Provider => MvvmCross.Mvx.IoCProvider;

        public static T Resolve<T>() where T : class => Provider.Resolve<T>();

        public static bool TryResolve<T>(out T resolved) where T : class => Provider.TryResolve(out resolved);

        public static bool TryResolve(Type type, out object resolved) => Provider.TryResolve(type, out resolved);

        public static T IocConstruct<T>() where T : class => Provider.IoCConstruct<T>();

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => Provider.RegisterSingleton(instance);

        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Provider.RegisterSingleton(constructor);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Provider.LazyConstructAndRegisterSingleton<TInterface, TType>();

        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Provider.RegisterType<TInterface, TType>();
    }
}

namespace MvvmCross.Platform.IoC
{
    /// <summary>A class and the interfaces it is to be registered under.</summary>
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>Public non-abstract, non-generic classes with a public constructor.</summary>
        internal static IEnumerable<Type> CreatableTypes(Assembly assembly)
            => assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                              && t.GetConstructors().Length > 0);

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
            => types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>One shared instance per class, built on first resolve of any of its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var container = MvvmCross.Mvx.Container;
            foreach (var pair in pairs)
            {
                var implementation = pair.ImplementationType;
                var resolver = MvvmCross.IoC.MvxIoCContainer.Lazy(() => container.IoCConstruct(implementation));
                foreach (var serviceType in pair.ServiceTypes)
                    container.Register(serviceType, resolver);
            }
        }
    }
}
