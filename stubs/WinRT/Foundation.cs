// Stand-in for WinRT's Windows.Foundation types: the async operation, the value set and the
// logging channel, which on Windows writes to ETW. Here the channel writes its messages to stderr.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public interface IAsyncOperation<TResult>
    {
        Task<TResult> Task { get; }
    }

    internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        public AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }

        public Task<TResult> Task { get; }
    }
}

namespace Windows.Foundation.Collections
{
    public sealed class ValueSet : Dictionary<string, object>
    {
    }
}

namespace Windows.Foundation.Diagnostics
{
    public sealed class LoggingChannelOptions
    {
    }

    public sealed class LoggingChannel : IDisposable
    {
        private bool disposed;

        public LoggingChannel(string name, LoggingChannelOptions options, Guid id)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsEnabled() => !disposed;

        public void LogMessage(string eventString) => Console.Error.WriteLine($"{Name}: {eventString}");

        public void Dispose() => disposed = true;
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source) => source.Task;
    }
}
