using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.USetup.WPF.AppModel.ALM;

namespace Selnevel.IJ.USetup.Debug.ALM
{
    /// <summary>
    /// The ALM tags of the sample record (/ALMSAMPLE): every tag of the wizard, with its name as its value, so
    /// that the record shows each tag.
    /// </summary>
    internal static class DebugUSetupAlmTags
    {
        public static IReadOnlyDictionary<string, Func<string>> AlmTagActionDictionary =>
            USetupAlmTags.AlmTagActionDictionary.Keys.ToDictionary(tag => tag, tag => (Func<string>)(() => tag));
    }
}
