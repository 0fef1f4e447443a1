using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    /// <summary>
    /// A value gathered for one ALM tag.
    /// </summary>
    public interface IAlmUsageInfo
    {
        /// <summary>
        /// The ALM tag the value is gathered for.
        /// </summary>
        string AlmTagName { get; }
    }
}

namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// A usage value named after an ALM tag; the tag's action reads it back by that name.
    /// </summary>
    public class AlmUsageInfoBase : UsageInfo, IAlmUsageInfo
    {
        private readonly IReadOnlyList<string> almTagNameList;

        /// <param name="almTagName">The ALM tag.</param>
        /// <param name="updateFunc">Makes the value of an argument (UpdateByFunc).</param>
        /// <param name="almTagNameList">The tags the application defines.</param>
        public AlmUsageInfoBase(string almTagName, Func<object, object> updateFunc, IReadOnlyList<string> almTagNameList)
            : base(updateFunc, almTagName)
        {
            this.almTagNameList = almTagNameList ?? new List<string>();
        }

        public string AlmTagName => Name;

        /// <summary>
        /// Whether the tag is one the application defines.
        /// </summary>
        protected bool IsAlmTagName() => almTagNameList.Contains(AlmTagName);
    }
}
