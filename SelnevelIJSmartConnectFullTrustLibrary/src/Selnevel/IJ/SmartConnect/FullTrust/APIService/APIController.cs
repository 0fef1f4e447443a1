/*
 * Runs a full-trust request loop over a named pipe belonging to the hosting app package.
 * StartAsync derives the package's AppContainer SID, connects to the pipe in that container's
 * session namespace, then reads length-prefixed BinaryFormatter dictionaries one after another.
 * Each request names a library and a method. ExecuteMethod runs it on a thread-pool task through a
 * shared static ILibraryContext chosen by GetLibraryContext, and writes a length-prefixed reply
 * that echoes the request's GUID. When the loop ends, by a CloseConnection request or an
 * exception, the streams are disposed, two libraries are told to terminate and the CountdownEvent
 * given to StartAsync is signalled.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.APIService
{
    internal class APIController
    {
        // Libraries
        private static readonly ILibraryContext _chmpContext = new Chmp();
        /// <summary>
        /// Each library instance is created once and shared by all requests. Dispatched requests
        /// are not awaited, so several tasks can call into the same instance at the same time.
        /// </summary>
        private static readonly ILibraryContext _chmpUsbContext = new ChmpUsb();
        private static readonly ILibraryContext _scanContext = new Scan();
        private static readonly ILibraryContext _usbContext = new Usb();
        private static readonly ILibraryContext _deviceIdContext = new DeviceId();
        private static readonly ILibraryContext _bidiContext = new Bidi();
        private static readonly ILibraryContext _appAnalyze = new AppAnalyze4();
        private static readonly ILibraryContext _printQueue = new PrintQueue();
        private static readonly ILibraryContext _printContext = new Print();
        private static readonly ILibraryContext _registry = new Registry();
        private static readonly ILibraryContext _processLauncher = new ProcessLauncher();
        private static readonly ILibraryContext _runtimInfo = new RuntimeInfo();
        private static readonly ILibraryContext _sessionInfo = new SessionInfo();
        private static readonly ILibraryContext _httpusb = new httpusb();
        private static readonly ILibraryContext _cnwidif = new Cnwidif();
        private static readonly ILibraryContext _cnwidcs = new Cnwidcs();
        private static readonly ILibraryContext _evroro = new Evroro();
        private static readonly ILibraryContext _cnwidus = new Cnwidus();
        private static readonly ILibraryContext _crgCollector = new CRGCollector();
        private static readonly ILibraryContext _eisRegistration = new EISRegistration();
        private static readonly ILibraryContext _proxy = new proxy();
        private static readonly ILibraryContext _shortcut = new Shortcut();

        // Static values
        private static CountdownEvent _condition;
        /// <summary>
        /// Allows one writer at a time. Every reply holds it across the length, the payload and the
        /// flush, so frames from concurrent tasks never interleave on the pipe.
        /// </summary>
        private static readonly SemaphoreSlim _writerSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Only the last segment of the pipe path; StartAsync puts the session id and the package
        /// SID in front of it.
        /// </summary>
        private const string PipeName = "selnevel-portal-pipe";
        /// <summary>
        /// Set once the pipe connects in StartAsync and then shared by the read loop and every
        /// ExecuteMethod task.
        /// </summary>
        private static BinaryReader _reader;
        private static BinaryWriter _writer;

        /// <summary>
        /// The SID returned through the out parameter is allocated by the system and must be
        /// released with FreeSid.
        /// </summary>
        [DllImport("userenv.dll", CharSet = CharSet.Unicode)]
        private static extern int DeriveAppContainerSidFromAppContainerName(string appContainerName, out IntPtr sid);

        [DllImport("advapi32.dll", SetLastError = false)]
        private static extern IntPtr FreeSid(IntPtr sid);

        /// <summary>
        /// Being async void, it can't be awaited; callers learn that it finished only through the
        /// CountdownEvent, which the finally block signals once.
        /// </summary>
        public static async void StartAsync(CountdownEvent condition)
        {
            FullTrustTrace.TraceInfo("Start");
            bool ret = false;
            _condition = condition;
            try
            {
                var current = System.Diagnostics.Process.GetCurrentProcess();
                var sId = AppContainerNameToSid(Windows.ApplicationModel.Package.Current.Id.Name);
                // Pipes created by an AppContainer live under Sessions\<session
                // id>\AppContainerNamedObjects\<package SID>\, so both values are needed to reach
                // the pipe.
                var pipname = string.Format(@"Sessions\{0}\AppContainerNamedObjects\{1}\{2}", current.SessionId, sId, PipeName);
                var client = new NamedPipeClientStream(".", pipname, PipeDirection.InOut, PipeOptions.Asynchronous);
                // Waits with no timeout until the server side has created the pipe.
                await client.ConnectAsync();
                _reader = new BinaryReader(client);
                _writer = new BinaryWriter(client);

                // Process requests.
                while (true)
                {
                    // Each frame is a 4-byte little-endian length followed by that many payload
                    // bytes; a 120-byte request arrives as the Int32 120 and then 120 bytes.
                    // ReadInt32 throws EndOfStreamException when the pipe closes, which ends the
                    // loop through the catch block.
                    var requestSize = _reader.ReadInt32();
                    var requestBytes = _reader.ReadBytes(requestSize);
                    FullTrustTrace.TraceInfo($"RequestReceived<size={requestSize}>");
                    var requestContainer = ByteArrayToObject(requestBytes);
                    // GUID and Session are optional keys. The GUID is echoed in the reply so the
                    // caller can match replies that may come back out of order.
                    var guid = requestContainer.ContainsKey("GUID") ? requestContainer["GUID"].ToString() : null;
                    var session = requestContainer.ContainsKey("Session") ? requestContainer["Session"] : null;

                    if (session != null && session.Equals("CloseConnection"))
                    {
                        FullTrustTrace.TraceInfo("RequestReceived CloseConnection");
                        // Library, Method and GUID are null in this reply; only Response carries
                        // the text Closed.
                        byte[] response = CreateResponseContainer(null, null, "Closed", null);
                        await _writerSemaphore.WaitAsync();
                        _writer.Write(response.Length);
                        _writer.Write(response);
                        _writer.Flush();
                        _writerSemaphore.Release();
                        // finally signals that the connection was closed
                        return;
                    }

                    // Library and Method are required. A missing key throws KeyNotFoundException
                    // here, which ends the whole loop rather than just this request.
                    var libName = requestContainer["Library"].ToString();
                    var method = requestContainer["Method"].ToString();
                    var param = requestContainer.ContainsKey("Input") ? requestContainer["Input"] : null;
                    // The request is dispatched without awaiting, so the loop goes straight back
                    // to reading and several requests can run at once.
                    FullTrustTrace.TraceInfo($"RequestReceived API={libName} Method={method}");
                    // Execute the api and return the response.
                    var task = Task.Run(async () => await ExecuteMethod(libName, method, param, guid));
                }
            }
            catch(Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }
            finally
            {
                // Disposing the reader and writer also disposes the pipe stream they wrap.
                _reader?.Dispose();
                _writer?.Dispose();
                // These Terminate calls still run the library methods. Their reply writes hit the
                // disposed writer, and ExecuteMethod only traces that exception.
                await ExecuteMethod("AppAnalyze", "Terminate", null, null);
                await ExecuteMethod("SCAN", "Terminate", null, null);
                // Signalled on every exit path, including a normal CloseConnection return.
                _condition.Signal();
            }
            FullTrustTrace.TraceInfo($"Completed ret - {(ret ? "TRUE" : "FALSE")}");
        }

        /// <summary>
        /// Any exception from the library call, serialization or the write is traced and swallowed,
        /// so one failed request never stops the read loop. acquired makes finally release the
        /// semaphore only if it was actually taken.
        /// </summary>
        private static async Task ExecuteMethod(string libName, string method, object param, string guid)
        {
            bool acquired = false;
            try
            {
                var context = GetLibraryContext(libName);
                var responseObject = context.CallMethod(method, param);
                // Serializing before taking the semaphore keeps the lock held only for the write
                // itself.
                var responseContainer = CreateResponseContainer(libName, method, responseObject, guid);

                await _writerSemaphore.WaitAsync();
                acquired = true;
                _writer.Write(responseContainer.Length);
                _writer.Write(responseContainer);
                _writer.Flush();
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError("Exception catch: " + e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }
            finally
            {
                if (acquired)
                    _writerSemaphore.Release();
            }
        }

        /// <summary>
        /// Matches with case-sensitive ordinal Equals, so "SCAN" returns _scanContext while "Scan"
        /// matches nothing. An unknown name yields null; CallMethod in ExecuteMethod then throws,
        /// and the request is only traced.
        /// </summary>
        private static ILibraryContext GetLibraryContext(string lib) =>
           lib.Equals("CHMP") ? _chmpContext :
           lib.Equals("SCAN") ? _scanContext :
           lib.Equals("USB") ? _usbContext :
           lib.Equals("DeviceID") ? _deviceIdContext :
           lib.Equals("Bidi") ? _bidiContext :
           lib.Equals("CHMPUSB") ? _chmpUsbContext :
           lib.Equals("httpusb") ? _httpusb :
           lib.Equals("AppAnalyze") ? _appAnalyze :
           lib.Equals("PrintQueue") ? _printQueue :
           lib.Equals("PRINT") ? _printContext :
           lib.Equals("Registry") ? _registry :
           lib.Equals("ProcessLauncher") ? _processLauncher :
           lib.Equals("RuntimeInfo") ? _runtimInfo :
           lib.Equals("SessionInfo") ? _sessionInfo :
           lib.Equals("Cnwidif") ? _cnwidif :
           lib.Equals("Cnwidcs") ? _cnwidcs :
           lib.Equals("Evroro") ? _evroro :
           lib.Equals("Cnwidus") ? _cnwidus :
           lib.Equals("CRGCollector") ? _crgCollector :
           lib.Equals("EISRegistration") ? _eisRegistration :
           lib.Equals("proxy") ? _proxy :
           lib.Equals("Shortcut") ? _shortcut :
           null;

        /// <summary>
        /// Uses the same key names as the request, so the caller reads Library, Method and GUID
        /// back the same way it wrote them.
        /// </summary>
        private static byte[] CreateResponseContainer(string libName, string method, object responseObject, string guid)
        {
            var responseContainer = new Dictionary<string, object>
            {
                ["Library"] = libName,
                ["Method"] = method,
                ["Response"] = responseObject,
                ["GUID"] = guid
            };

            return ObjectToByteArray(responseContainer);
        }

        /// <summary>
        /// Returns null for null input. CreateResponseContainer always passes a dictionary, so its
        /// result is never null there.
        /// </summary>
        private static byte[] ObjectToByteArray(object obj)
        {
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserializes through RequestBinder, which limits the types that may be created. Any
        /// failure, including a payload that is not a Dictionary&lt;string, object&gt;, is traced
        /// and yields null.
        /// </summary>
        private static Dictionary<string, object> ByteArrayToObject(byte[] arrBytes)
        {
            MemoryStream memStream = new MemoryStream();
            try
            {
                BinaryFormatter binForm = new BinaryFormatter { Binder = new RequestBinder() };
                memStream.Write(arrBytes, 0, arrBytes.Length);
                memStream.Seek(0, SeekOrigin.Begin);
                Dictionary<string, object> obj = (Dictionary<string, object>)binForm.Deserialize(memStream);
                return obj;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }
            finally
            {
                memStream.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Convert AppContainerNamed to PackageSID
        /// </summary>
        /// <param name="appContainerName">AppContainer name you want to convert</param>
        /// <returns>PackageSID</returns>
        public static string AppContainerNameToSid(string appContainerName)
        {
            IntPtr sid = IntPtr.Zero;
            try
            {
                // A result of 0 (S_OK) means sid points to a SID allocated by the system.
                int result = DeriveAppContainerSidFromAppContainerName(appContainerName, out sid);
                if (result == 0)
                {
                    // DeriveAppContainerSidFromAppContainerName is success
                    if (sid != IntPtr.Zero)
                    {
                        string sidStr = new SecurityIdentifier(sid).Value;

                        // Keep the first 11 parts as the PackageSID
                        string[] splitSid = sidStr.Split(new char[] { '-' });
                        string result2 = "";
                        // Pieces 0 to 10 are joined with a dash after each piece except index 10,
                        // so the result has exactly 11 pieces and no trailing dash. A SID with
                        // fewer than 11 pieces would throw IndexOutOfRangeException here.
                        for (int i = 0; i < 11; i++)
                        {
                            result2 += splitSid[i];
                            if (i != 10)
                                result2 += "-";
                        }
                        return result2;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // free the sid
                if (sid != IntPtr.Zero)
                {
                    // Freed in finally so the SID is released on every path, including an
                    // exception from SecurityIdentifier.
                    FreeSid(sid);
                }
            }
        }

        /// <summary>
        /// Lets only the types that the requests carry be deserialized: the basic system types and
        /// collections of mscorlib, delegates left out.
        /// </summary>
        private sealed class RequestBinder : SerializationBinder
        {
            /// <summary>
            /// With throwOnError false, GetType returns null for names it can't resolve. Both that
            /// case and a refused type throw SerializationException, which makes Deserialize fail
            /// and ByteArrayToObject return null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }

            private static bool IsAllowedType(Type type)
            {
                // Arrays are judged by their element type, so string[] and int[][] pass while an
                // array of a type from another assembly fails.
                if (type.IsArray)
                    return IsAllowedType(type.GetElementType());
                // typeof(object).Assembly is the core library, so any type from another assembly
                // is refused before the namespace check.
                if (type.Assembly != typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    return false;
                // A generic type passes only if every type argument passes too: Dictionary<string,
                // object> is allowed, but List<T> with T from another assembly is refused.
                // Non-generic types have no arguments, so All returns true for them.
                return (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic")
                    && type.GetGenericArguments().All(IsAllowedType);
            }
        }
    }
}
