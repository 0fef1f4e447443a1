/*
 * Carries dictionaries between processes over a named pipe, using binary serialization with a
 * length prefix. Subclasses set Stream and ConnectTask, and WaitForConnection polls that task.
 * SendDataToStream serializes a dictionary, then writes its byte length as a 32-bit integer
 * followed by the bytes. ReadFromStream reads the length and then that many bytes, and
 * deserializes them through a binder that limits which types may load. The reader and writer are
 * created on first use and disposed together with the stream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers {
    public abstract class NamedPipeHandlerBase : ContextBoundObject, INamedPipeHandler {
        /// <summary>
        /// Set once Dispose has run, so resources are released only once.
        /// </summary>
        private bool disposed;
        private BinaryWriter writer;
        private BinaryReader reader;

        /// <summary>
        /// Passes false, so the finalizer thread does not touch the managed stream, reader or
        /// writer.
        /// </summary>
        ~NamedPipeHandlerBase() {
            Dispose(false);
        }

        #region PUBLIC

        /// <summary>
        /// Checks ConnectTask every 10 ms, and a faulted connect counts as failure. A negative
        /// timeout waits without limit. Otherwise it gives up on the first check after the elapsed
        /// time passes the timeout; with 500 it returns false shortly after 500 ms. It returns
        /// false at once if no connect was started.
        /// </summary>
        public bool WaitForConnection(int timeoutForConnection) {
            if (ConnectTask == null)
                return false;

            // to measure connection time
            var watch = new Stopwatch();
            watch.Start();
            while (true) {
                if (ConnectTask?.IsCompleted ?? false) {
                    if (ConnectTask.IsFaulted) {
                        CrossModelHandler.TraceLog("ConnectTask is Faulted");
                        return false;
                    }

                    return true;
                }

                if (timeoutForConnection < 0)
                    Thread.Sleep(10);
                else {
                    if (watch.ElapsedMilliseconds > timeoutForConnection) {
                        CrossModelHandler.TraceLog("Connection Timeout");
                        return false;
                    }

                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Runs the blocking read on a worker task and spins on the calling thread until that task
        /// completes or the cancellation source fires. CancelAfter only marks the source, and the
        /// read itself does not observe the token.
        /// </summary>
        public Dictionary<string, object> ReadFromStream(int timeout) {
            if (Stream == null) {
                CrossModelHandler.TraceLog("Stream is null");
                return null;
            }

            using (var cancellationTokenSource = new CancellationTokenSource()) {
                // The infinite constant skips CancelAfter, so the loop ends only when the task
                // completes.
                if (timeout != CoreConstants.TimeoutInfiniteForReadStream)
                    cancellationTokenSource.CancelAfter(timeout);

                var readTask = Task.Run(() => {
                    reader = reader ?? new BinaryReader(Stream);
                    // Get the count of the data size 
                    int dataSize;
                    try {
                        // The frame matches WriteToStream: a 4-byte length, then the payload. If
                        // the stream ends early, ReadBytes returns fewer bytes, and deserializing
                        // them then throws.
                        dataSize = reader.ReadInt32();
                        var arrBytes = reader.ReadBytes(dataSize);
                        return ConvertToStringObjectDictionary(arrBytes);
                    }
                    catch (Exception ex) {
                        CrossModelHandler.TraceLog(ex.Message);
                        return null;
                    }
                });

                while ((!readTask.IsCompleted) && !cancellationTokenSource.IsCancellationRequested) {
                    // Wait for completion
                }

                // A completed task holds either a dictionary or the null from the catch block.
                if (readTask.IsCompleted && (!readTask.IsFaulted))
                    return readTask.Result;

                CrossModelHandler.TraceLog("ReadTask has not Completed or Exception Occurred");
                return null;
            }
        }

        public bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary) {
            var byteData = ConvertToByteArray(sendDataDictionary);
            return WriteToStream(byteData);
        }

        #endregion PUBLIC

        #region Implement IDisposable

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Implement IDisposable

        #region Protected Method

        private readonly object syncObject = new object();
        protected PipeStream Stream { get; set; }

        protected Task ConnectTask { get; set; }

        protected virtual void Dispose(bool disposing) {
            // The lock and the flag make repeated or concurrent calls release the resources once.
            lock (syncObject) {
                if (!disposed) {
                    if (disposing) {
                        Stream?.Dispose();
                        reader?.Dispose();
                        writer?.Dispose();
                    }

                    disposed = true;
                }
            }
        }

        /// <summary>
        /// <para>Send the totalByteCount + actual data</para>
        /// </summary>
        protected bool WriteToStream(byte[] byteArray) {
            // A null payload, which ConvertToByteArray returns for null data, or a missing stream
            // writes nothing and returns false.
            if ((byteArray == null) || (Stream == null))
                return false;

            writer = writer ?? new BinaryWriter(Stream);

            try {
                // Write(int) emits 4 bytes, so a 100-byte payload goes out as 104 bytes. Flush
                // pushes them onto the pipe before the method returns true.
                writer.Write(byteArray.Length);
                writer.Write(byteArray);
                writer.Flush();
                return true;
            }
            catch (Exception ex) {
                CrossModelHandler.TraceLog(ex.Message);
                return false;
            }
        }

        protected static Dictionary<string, object> ConvertToStringObjectDictionary(byte[] arrBytes) {
            if (arrBytes == null)
                return null;

            using (var memStream = new MemoryStream()) {
                var binForm = new BinaryFormatter { Binder = new RestrictedSerializationBinder() };
                // The bytes are copied into the memory stream and the stream is rewound, so the
                // formatter reads from the start.
                memStream.Write(arrBytes, 0, arrBytes.Length);
                memStream.Seek(0, SeekOrigin.Begin);
                var obj = binForm.Deserialize(memStream);
                // A payload that is not a Dictionary<string, object> throws here, and
                // ReadFromStream catches that.
                return (Dictionary<string, object>)obj;
            }
        }

        protected static byte[] ConvertToByteArray(object data) {
            if (data == null)
                return null;

            // No binder is set here, so the type limit applies only when deserializing.
            var bf = new BinaryFormatter();
            using (var memStream = new MemoryStream()) {
                bf.Serialize(memStream, data);
                return memStream.ToArray();
            }
        }

        #endregion Protected Method

        /// <summary>
        /// Only lets basic system types, collections and the program's own types be deserialized.
        /// </summary>
        private sealed class RestrictedSerializationBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                // With throwOnError false, an unknown name yields null. That case and a refused
                // type both throw SerializationException, which aborts the whole deserialization.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are checked by their element type and generics by each type argument,
            /// recursively. Delegates are refused. Types from the core library pass only in the
            /// three namespaces named below, and types from other assemblies pass only when they
            /// were not loaded from the GAC. For example, Dictionary&lt;string, object&gt; passes:
            /// string and object are in System, and Dictionary is in System.Collections.Generic.
            /// </summary>
            private static bool IsAllowedType(Type type) {
                if (type.IsArray)
                    return IsAllowedType(type.GetElementType());
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowedType))
                    return false;
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    return false;
                if (type.Assembly == typeof(object).Assembly)
                    return type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic";
                return !type.Assembly.GlobalAssemblyCache;
            }
        }
    }
}
