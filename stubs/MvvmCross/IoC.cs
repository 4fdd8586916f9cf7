// Stand-in for MvvmCross (not served here): the Mvx static and its IoC container, written from the app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace MvvmCross
{
    public static class Mvx
    {
        // A setup (or a test) may install a fresh container before the app registers its services.
        public static IMvxIoCProvider IoCProvider { get; set; } = new MvxIoCContainer();

        public static T Resolve<T>() => IoCProvider.Resolve<T>();
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        T Resolve<T>();
        object Resolve(Type type);
        bool CanResolve(Type type);
        object IoCConstruct(Type type);
        void RegisterType<T>(Func<T> factory);
        void RegisterType<TInterface, TImpl>(Func<IMvxIoCProvider, TInterface> factory) where TImpl : TInterface;
        void RegisterSingleton<T>(T instance);
        void RegisterSingleton<T>(Func<T> factory);
        void LazyConstructAndRegisterSingleton<T>(Func<T> factory);
        void LazyConstructAndRegisterSingleton<TInterface, TImpl>(Func<IMvxIoCProvider, TInterface> factory) where TImpl : TInterface;
        void LazyConstructAndRegisterSingleton<TInterface, TImpl>() where TImpl : TInterface;
    }

    // Factories run at resolve time; a later registration of a type replaces the earlier one.
    // Unregistered concrete classes are built through the public constructor with the most parameters it can resolve.
    public class MvxIoCContainer : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// A new container here already holds the dispatcher, messenger, converter registry, view
        /// model loader and navigation service; in MvvmCross a fresh container is empty and the
        /// app's setup registers those.
        /// </summary>
        public MvxIoCContainer()
        {
            var dispatcher = new MvxMainThreadDispatcher();
            RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            RegisterSingleton<IMvxMainThreadAsyncDispatcher>(dispatcher);
            RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            RegisterSingleton<IMvxValueConverterRegistry>(new MvxValueConverterRegistry());
            RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader(this));
            RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(this));
        }

        private void Set(Type type, Func<object> factory)
        {
            lock (_factories) _factories[type] = factory;
        }

        private static Func<object> Once(Func<object> factory)
        {
            var gate = new object();
            var built = false;
            object value = null;
            return () =>
            {
                lock (gate)
                {
                    if (!built) { value = factory(); built = true; }
                    return value;
                }
            };
        }

        public void RegisterType<T>(Func<T> factory) => Set(typeof(T), () => factory());
        public void RegisterType<TInterface, TImpl>(Func<IMvxIoCProvider, TInterface> factory) where TImpl : TInterface => Set(typeof(TInterface), () => factory(this));
        public void RegisterSingleton<T>(T instance) => Set(typeof(T), () => instance);
        public void RegisterSingleton<T>(Func<T> factory) => Set(typeof(T), Once(() => factory()));
        public void LazyConstructAndRegisterSingleton<T>(Func<T> factory) => Set(typeof(T), Once(() => factory()));
        public void LazyConstructAndRegisterSingleton<TInterface, TImpl>(Func<IMvxIoCProvider, TInterface> factory) where TImpl : TInterface => Set(typeof(TInterface), Once(() => factory(this)));
        public void LazyConstructAndRegisterSingleton<TInterface, TImpl>() where TImpl : TInterface => Set(typeof(TInterface), Once(() => IoCConstruct(typeof(TImpl))));

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (_factories) _factories.TryGetValue(type, out factory);
            if (factory != null) return factory();
            // Unregistered concrete classes are built on the fly here, while MvvmCross's Resolve
            // throws for any type that was not registered.
            if (Constructible(type, new HashSet<Type>())) return IoCConstruct(type);
            throw new InvalidOperationException($"MvxIoCContainer: nothing registered for {type.FullName} and it cannot be constructed");
        }

        public bool CanResolve(Type type) => CanResolve(type, new HashSet<Type>());

        private bool CanResolve(Type type, HashSet<Type> visiting)
        {
            lock (_factories) if (_factories.ContainsKey(type)) return true;
            return Constructible(type, visiting);
        }

        private bool Constructible(Type type, HashSet<Type> visiting) =>
            Pick(type, visiting) != null;

        private System.Reflection.ConstructorInfo Pick(Type type, HashSet<Type> visiting)
        {
            if (!type.IsClass || type.IsAbstract || type == typeof(string) || typeof(Delegate).IsAssignableFrom(type)
                || type.ContainsGenericParameters || !visiting.Add(type))
                return null;
            try
            {
                // If the largest constructor has an unresolvable parameter, a smaller one is
                // tried; MvvmCross takes the constructor with the most parameters and fails if any
                // of them cannot be resolved.
                return type.GetConstructors()
                    .OrderByDescending(c => c.GetParameters().Length)
                    .FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || CanResolve(p.ParameterType, visiting)));
            }
            finally { visiting.Remove(type); }
        }

        public object IoCConstruct(Type type)
        {
            var ctor = Pick(type, new HashSet<Type>())
                ?? throw new InvalidOperationException($"MvxIoCContainer: no constructor of {type.FullName} can be satisfied");
            var args = ctor.GetParameters()
                .Select(p => !p.HasDefaultValue || CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                .ToArray();
            return ctor.Invoke(args);
        }
    }
}
