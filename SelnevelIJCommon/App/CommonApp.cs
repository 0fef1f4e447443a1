using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.App
{
    /// <summary>
    /// A mode of the program, run with the parameters of its command line.
    /// </summary>
    public abstract class ExeModeBase<TExeParamName>
    {
        /// <summary>
        /// Runs the mode with its parameters, in command-line order.
        /// </summary>
        public abstract void Start(IReadOnlyList<KeyValuePair<TExeParamName, string>> exeParams);
    }

    /// <summary>
    /// Starts the program from its command line: the first switch picks the mode, each further switch is a
    /// parameter, given as /NAME or /NAME:value, whose value must meet the parameter's condition.
    /// </summary>
    public class CommonApp<TExeMode, TExeParamName>
    {
        private readonly IReadOnlyDictionary<string, TExeMode> exeModeDictionary;

        private readonly IReadOnlyDictionary<TExeMode, Type> exeModeTypeDictionary;

        private readonly IReadOnlyDictionary<string, TExeParamName> exeParamDictionary;

        private readonly IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary;

        /// <param name="exeModeDictionary">Mode switch to mode.</param>
        /// <param name="exeModeTypeDictionary">Mode to the class that runs it; none (null) for a mode whose
        /// parameters only change the settings, which the modes' common base class runs.</param>
        /// <param name="exeParamDictionary">Parameter switch to parameter.</param>
        /// <param name="exeParamNameValueConditionDictionary">Parameter to the condition its value must meet.</param>
        public CommonApp(IReadOnlyDictionary<string, TExeMode> exeModeDictionary, IReadOnlyDictionary<TExeMode, Type> exeModeTypeDictionary,
            IReadOnlyDictionary<string, TExeParamName> exeParamDictionary, IReadOnlyDictionary<TExeParamName, Predicate<string>> exeParamNameValueConditionDictionary)
        {
            this.exeModeDictionary = exeModeDictionary;
            this.exeModeTypeDictionary = exeModeTypeDictionary;
            this.exeParamDictionary = exeParamDictionary;
            this.exeParamNameValueConditionDictionary = exeParamNameValueConditionDictionary;
        }

        /// <summary>
        /// Runs the mode the command line names with its parameters.
        /// </summary>
        /// <exception cref="ArgumentException">No mode, an unknown switch, or a value its condition refuses.</exception>
        public void Run(string[] args)
        {
            CrossModelHandler.TraceLog("Command line: " + string.Join(" ", args ?? new string[0]));
            var modeSwitch = args?.FirstOrDefault();
            if (modeSwitch == null || !this.exeModeDictionary.TryGetValue(modeSwitch.ToUpperInvariant(), out var exeMode))
            {
                throw new ArgumentException($"No mode is named {modeSwitch}", nameof(args));
            }

            var exeParams = new List<KeyValuePair<TExeParamName, string>>();
            foreach (var arg in args.Skip(1))
            {
                var separator = arg.IndexOf(':');
                var name = (separator < 0 ? arg : arg.Substring(0, separator)).ToUpperInvariant();
                var value = separator < 0 ? string.Empty : arg.Substring(separator + 1);
                if (!this.exeParamDictionary.TryGetValue(name, out var exeParamName))
                {
                    throw new ArgumentException($"No parameter is named {name}", nameof(args));
                }

                if (this.exeParamNameValueConditionDictionary.TryGetValue(exeParamName, out var condition) && condition?.Invoke(value) == false)
                {
                    throw new ArgumentException($"{name} does not take the value '{value}'", nameof(args));
                }

                exeParams.Add(new KeyValuePair<TExeParamName, string>(exeParamName, value));
            }

            this.exeModeTypeDictionary.TryGetValue(exeMode, out var modeType);
            if (modeType == null)
            {
                modeType = this.exeModeTypeDictionary.Values.First(type => type != null);
                while (modeType.BaseType != typeof(ExeModeBase<TExeParamName>))
                {
                    modeType = modeType.BaseType;
                }
            }

            var mode = (ExeModeBase<TExeParamName>)Activator.CreateInstance(modeType, true);
            mode.Start(exeParams);
        }
    }
}
