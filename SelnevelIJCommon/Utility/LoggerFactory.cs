using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// A trace log.
    /// </summary>
    public interface ILogger
    {
        void TraceLog(string message);
    }

    /// <summary>
    /// Holds the program's trace log.
    /// </summary>
    public static partial class LoggerFactory
    {
        private static ILogger logger;

        /// <summary>
        /// The trace log, or null before <see cref="InitializeLogger"/>.
        /// </summary>
        public static ILogger GetLogger() => logger;

        /// <summary>
        /// Starts the trace log in the given file; the folder is created.
        /// </summary>
        public static void InitializeLogger(string logFilePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(logFilePath)));
            logger = new FileLogger(logFilePath);
        }

        /// <summary>
        /// Wraps an object in a proxy of type T (an interface, or a class deriving from MarshalByRefObject) that
        /// traces the start and end of each call and hands the call on to the object. Other types and null are
        /// given back as they are.
        /// </summary>
        public static T CreateAutoLogger<T>(T target) where T : class
        {
            if (target == null || !(typeof(T).IsInterface || typeof(MarshalByRefObject).IsAssignableFrom(typeof(T))))
            {
                return target;
            }

            return (T)new AutoLoggerProxy(typeof(T), target).GetTransparentProxy();
        }

        /// <summary>
        /// Traces each call made through the proxy and invokes it on the target.
        /// </summary>
        private sealed class AutoLoggerProxy : RealProxy
        {
            private readonly object target;

            public AutoLoggerProxy(Type type, object target)
                : base(type)
            {
                this.target = target;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = ImplementationOf((MethodInfo)call.MethodBase, target);
                var name = $"{target.GetType().Name}.{call.MethodName}";
                var args = call.Args;
                logger?.TraceLog($"{name} start");
                try
                {
                    var result = method.Invoke(target, args);
                    logger?.TraceLog($"{name} end");
                    return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    logger?.TraceLog($"{name} {ex.InnerException?.GetType().Name}: {ex.InnerException?.Message}");
                    return new ReturnMessage(ex.InnerException, call);
                }
            }
        }

        /// <summary>
        /// The target's own method for an interface method (Mono cannot invoke an interface method on a
        /// context-bound object by reflection).
        /// </summary>
        internal static MethodInfo ImplementationOf(MethodInfo method, object target)
        {
            if (!method.DeclaringType.IsInterface)
            {
                return method;
            }

            var definition = method.IsGenericMethod ? method.GetGenericMethodDefinition() : method;
            var map = target.GetType().GetInterfaceMap(method.DeclaringType);
            var implementation = map.TargetMethods[Array.IndexOf(map.InterfaceMethods, definition)];
            return method.IsGenericMethod ? implementation.MakeGenericMethod(method.GetGenericArguments()) : implementation;
        }

        /// <summary>
        /// Appends timestamped lines to a file.
        /// </summary>
        private sealed class FileLogger : ILogger
        {
            private readonly object gate = new object();
            private readonly string path;

            public FileLogger(string path)
            {
                this.path = path;
            }

            public void TraceLog(string message)
            {
                lock (gate)
                {
                    try
                    {
                        File.AppendAllText(path, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [T{System.Threading.Thread.CurrentThread.ManagedThreadId}] {message}{Environment.NewLine}");
                    }
                    catch (IOException)
                    {
                        // A line that cannot be written is dropped; tracing never stops the program.
                    }
                }
            }
        }
    }
}
