// Example of the store app's side: starts the full-trust process, sends it the requests given on the command
// line and prints the replies, then closes the connection.
//   FullTrustHost.exe <full-trust exe> Library.Method [key=value ...] [Library.Method [key=value ...] ...]
// The key=value pairs after a request make its Input dictionary (string values); "=value" makes the string
// value itself the Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace FullTrustHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            var timeout = TimeSpan.FromSeconds(30);
            using (var pipe = new PortalPipe())
            {
                bool mono = Type.GetType("Mono.Runtime") != null;
                Process fullTrust = Process.Start(mono ? "mono" : args[0], mono ? $"\"{args[0]}\"" : "");
                pipe.WaitForConnection(timeout);

                var requests = new List<(string Library, string Method, object Input)>();
                foreach (string arg in args.Skip(1))
                {
                    int eq = arg.IndexOf('=');
                    if (eq == 0 && requests.Count > 0)
                    {
                        requests[requests.Count - 1] = (requests[requests.Count - 1].Library, requests[requests.Count - 1].Method, arg.Substring(1));
                    }
                    else if (eq > 0 && requests.Count > 0)
                    {
                        ((Dictionary<string, object>)requests[requests.Count - 1].Input)[arg.Substring(0, eq)] = arg.Substring(eq + 1);
                    }
                    else
                    {
                        int dot = arg.IndexOf('.');
                        requests.Add((arg.Substring(0, dot), arg.Substring(dot + 1), new Dictionary<string, object>()));
                    }
                }
                foreach (var request in requests)
                {
                    var reply = pipe.Call(request.Library, request.Method, request.Input, timeout);
                    Console.WriteLine($"{request.Library}.{request.Method}: {(reply == null ? "(no reply)" : Show(reply["Response"]))}");
                }
                Console.WriteLine($"CloseConnection: {Show(pipe.Close(timeout)?["Response"])}");
                fullTrust.WaitForExit();
                return fullTrust.ExitCode;
            }
        }

        private static string Show(object value)
        {
            switch (value)
            {
                case null: return "null";
                case string s: return s;
                case byte[] bytes: return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
                case IDictionary dictionary: return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => $"{k}: {Show(dictionary[k])}")) + "}";
                case IEnumerable items: return "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]";
                default: return value.ToString();
            }
        }
    }
}
