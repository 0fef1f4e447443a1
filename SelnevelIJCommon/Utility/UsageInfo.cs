using System;
using Selnevel.IJ.Common.Utility.ICrossModel;

namespace Selnevel.IJ.Common.Utility.ICrossModel
{
    /// <summary>
    /// A named value gathered for the analytics (GA events, ALM tags).
    /// </summary>
    public interface IUsageInfo
    {
        string Name { get; }

        object Value { get; }

        void UpdateByValue(object value);

        void UpdateByFunc(object arg);
    }
}

namespace Selnevel.IJ.Common.Utility
{
    /// <summary>
    /// A named value gathered for the analytics: the last value given, or the value its function makes of an
    /// argument.
    /// </summary>
    public class UsageInfo : IUsageInfo
    {
        private readonly Func<object, object> updateFunc;

        public UsageInfo(string name)
            : this(null, name)
        {
        }

        public UsageInfo(Func<object, object> updateFunc, string name)
        {
            this.updateFunc = updateFunc;
            Name = name;
            UsageInfoRegistry.Add(this);
        }

        public string Name { get; }

        public object Value { get; private set; }

        public virtual void UpdateByValue(object value)
        {
            Value = value;
        }

        public void UpdateByFunc(object arg)
        {
            UpdateByValue(updateFunc?.Invoke(arg));
        }
    }
}
