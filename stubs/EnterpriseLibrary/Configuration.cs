// Stand-in for Enterprise Library 5's configuration types
// (Microsoft.Practices.EnterpriseLibrary.Common.Configuration and ...Logging.Configuration), which
// no registry here serves.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration element type that describes a configurable class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; }
    }

    /// <summary>
    /// A source of configuration.
    /// </summary>
    public interface IConfigurationSource
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// Configuration element of a custom trace listener.
    /// </summary>
    public class CustomTraceListenerData
    {
    }
}
