using System;
using System.IO;
using System.Reflection;

namespace Selnevel.Tests
{
    /// <summary>Runs a referenced program's own Main in this process and gives back its exit code and output.</summary>
    internal static class ProgramRunner
    {
        public static (int ExitCode, string Output) Run(string assemblyName, params string[] args)
        {
            var entry = Assembly.Load(assemblyName).EntryPoint;
            var saved = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                object code = entry.Invoke(null, new object[] { args });
                return (code is int c ? c : 0, output.ToString());
            }
            finally
            {
                Console.SetOut(saved);
            }
        }
    }
}
