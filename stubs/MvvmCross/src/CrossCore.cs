// Stand-in for the portable part of MvvmCross 3 (Cirrious.CrossCore): the IoC container, tracing,
// dispatchers, value converters and the plugin bootstrap. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;

namespace Cirrious.CrossCore
{
    /// <summary>
    /// Static front of the IoC container.
    /// </summary>
    public static class Mvx
    {
        public static T Resolve<T>() where T : class
        {
            return (T)MvxSimpleIoCContainer.Instance.Resolve(typeof(T));
        }

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            object result;
            bool found = MvxSimpleIoCContainer.Instance.TryResolve(typeof(T), out result);
            resolved = (T)result;
            return found;
        }

        /// <summary>
        /// Every resolve constructs a new TType, its constructor parameters resolved in turn.
        /// </summary>
        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => IocConstruct(typeof(TType)));
        }

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
        {
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => instance);
        }

        /// <summary>
        /// The constructor runs once, at the first resolve.
        /// </summary>
        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(constructor, LazyThreadSafetyMode.ExecutionAndPublication);
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => lazy.Value);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            RegisterSingleton<TInterface>(() => (TInterface)IocConstruct(typeof(TType)));
        }

        public static T IocConstruct<T>() where T : class
        {
            return (T)IocConstruct(typeof(T));
        }

        /// <summary>
        /// Uses the public constructor with the most parameters; each parameter is resolved.
        /// </summary>
        public static object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters()
                .Select(p => MvxSimpleIoCContainer.Instance.Resolve(p.ParameterType))
                .ToArray();
            return constructor.Invoke(arguments);
        }

        public static void Warning(string message, params object[] args)
        {
            MvxTrace.Trace(MvxTraceLevel.Warning, message, args);
        }
    }
}

namespace Cirrious.CrossCore.IoC
{
    public static class MvxTypeExtensions
    {
        /// <summary>
        /// Classes of the assembly that are not abstract and have a public constructor.
        /// </summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .Where(t => t.GetConstructors().Any());
        }
    }

    public class MvxSimpleIoCContainer
    {
        private static MvxSimpleIoCContainer instance = new MvxSimpleIoCContainer();
        private readonly Dictionary<Type, Func<object>> resolvers = new Dictionary<Type, Func<object>>();

        public static MvxSimpleIoCContainer Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Starts an empty container, as each setup run does.
        /// </summary>
        public static MvxSimpleIoCContainer Initialize()
        {
            instance = new MvxSimpleIoCContainer();
            return instance;
        }

        public void Register(Type type, Func<object> resolver)
        {
            lock (resolvers)
            {
                resolvers[type] = resolver;
            }
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (resolvers)
            {
                resolvers.TryGetValue(type, out resolver);
            }
            resolved = resolver == null ? null : resolver();
            return resolver != null;
        }

        public object Resolve(Type type)
        {
            object resolved;
            if (!TryResolve(type, out resolved))
            {
                throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            }
            return resolved;
        }
    }
}

namespace Cirrious.CrossCore.Core
{
    public static class MvxAsyncDispatcher
    {
        public static void BeginAsync(Action action)
        {
            ThreadPool.QueueUserWorkItem(ignored => action());
        }
    }

    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }

    /// <summary>
    /// Runs actions on the platform's main thread; with no platform dispatcher registered they
    /// run at once on the calling thread.
    /// </summary>
    public abstract class MvxMainThreadDispatchingObject
    {
        protected void InvokeOnMainThread(Action action)
        {
            IMvxMainThreadDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
            {
                dispatcher.RequestMainThreadAction(action);
            }
            else
            {
                action();
            }
        }
    }
}

namespace Cirrious.CrossCore.Exceptions
{
    public static class MvxExceptionExtensionMethods
    {
        public static string ToLongString(this Exception exception)
        {
            return exception == null ? "null exception" : exception.ToString();
        }
    }
}

namespace Cirrious.CrossCore.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }

    /// <summary>
    /// Hands every message to the registered IMvxTrace; with none registered, messages are dropped.
    /// </summary>
    public static class MvxTrace
    {
        public const string DefaultTag = "mvx";

        public static void Trace(MvxTraceLevel level, string message, params object[] args)
        {
            TaggedTrace(level, DefaultTag, message, args);
        }

        public static void TaggedTrace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            IMvxTrace trace;
            if (Mvx.TryResolve(out trace))
            {
                trace.Trace(level, tag, message, args);
            }
        }
    }

    public interface IMvxJsonConverter
    {
        string SerializeObject(object toSerialise);
        T DeserializeObject<T>(string inputText);
    }
}

namespace Cirrious.CrossCore.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert((TFrom)value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack((TTo)value, targetType, parameter, culture);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

namespace Cirrious.CrossCore.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed,
        Hidden
    }
}

namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxBootstrapAction
    {
        void Run();
    }

    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>
    /// Loads one plugin when the setup runs the bootstrap actions it finds in the app assembly.
    /// </summary>
    public class MvxPluginBootstrapAction<TPlugin> : IMvxBootstrapAction where TPlugin : IMvxPluginLoader, new()
    {
        public virtual void Run()
        {
            new TPlugin().EnsureLoaded();
        }
    }
}
