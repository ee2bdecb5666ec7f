using System;
using System.Collections.Concurrent;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer
{
    /// <summary>
    /// The application's static service locator. A type is registered with a factory, either run on
    /// every resolve or run once and kept; resolving a type that was never registered gives null.
    /// </summary>
    public static class ApplicationContainer
    {
        private static readonly ConcurrentDictionary<Type, Func<object>> s_Factories = new ConcurrentDictionary<Type, Func<object>>();

        /// <summary>
        /// Registers a factory that is run on every resolve of the type.
        /// </summary>
        public static void RegisterType(Func<object> factory, Type type)
        {
            s_Factories[type] = factory;
        }

        /// <summary>
        /// Registers a factory that is run on the first resolve; later resolves give the same instance.
        /// </summary>
        public static void RegisterTypeAsSingleInstance(Func<object> factory, Type type)
        {
            var instance = new Lazy<object>(factory);
            s_Factories[type] = () => instance.Value;
        }

        /// <summary>
        /// Gives an instance of the registered type, or null when the type is not registered.
        /// </summary>
        public static T Resolve<T>()
        {
            return s_Factories.TryGetValue(typeof(T), out var factory) ? (T)factory() : default;
        }
    }
}
