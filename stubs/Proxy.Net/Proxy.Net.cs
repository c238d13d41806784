// Stand-in for the Proxy.Net plug-in framework: the host program loads the plug-ins through it.
// Only the members this project uses; the host's loading itself is not rebuilt here.
using System;

namespace Proxy.Net
{
    /// <summary>Marks a class that the host loads as a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
    }

    /// <summary>Base of the plug-ins that have no user interface.</summary>
    public class NonVisualPlugin
    {
    }
}

namespace Proxy.Net.CrossPlatform
{
    /// <summary>Marks an interface that is offered to the host across the platform boundary.</summary>
    public interface IHYCrossPlatformInterface
    {
    }
}

namespace Proxy.Net.WPF
{
    /// <summary>Base of the plug-ins that the host shows in its window.</summary>
    public class VisualPlugin : System.Windows.Controls.UserControl
    {
    }

    /// <summary>Marks a visual plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class VisualPluginAttribute : Attribute
    {
    }

    /// <summary>Names the wrapper through which the host calls a visual plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NeedsManagedWrapperAttribute : Attribute
    {
        public NeedsManagedWrapperAttribute(Type wrapperType)
        {
            WrapperType = wrapperType;
        }

        public Type WrapperType { get; private set; }
    }
}

namespace Proxy.Net.WPF.Internal
{
    /// <summary>Host-side wrapper of a visual plug-in; the host sets the plug-in it wraps.</summary>
    public class VisualPluginWrapper
    {
        public Proxy.Net.WPF.VisualPlugin PluginInstance { get; set; }
    }
}
