// Stand-in for CYLEDOR's activity attributes (CYLEDORPluginsCommon), which ship with the CYLEDOR designer and can't be had here.
// Each gives its key's string from the resources of the type's assembly (<assembly name>.Properties.Resources), as a designer shows them.
using System;
using System.ComponentModel;
using System.Resources;

namespace CYLEDORPluginsCommon.Attributes
{
    internal static class LocalizedResources
    {
        public static string GetString(string resourceKey, Type type)
        {
            return new ResourceManager(type.Assembly.GetName().Name + ".Properties.Resources", type.Assembly).GetString(resourceKey);
        }
    }

    public sealed class LocalizedPluginDisplayNameAttribute : Attribute
    {
        public LocalizedPluginDisplayNameAttribute(string resourceKey, Type type)
        {
            DisplayName = LocalizedResources.GetString(resourceKey, type);
        }

        public string DisplayName { get; }
    }

    public sealed class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string resourceKey, Type type) : base(LocalizedResources.GetString(resourceKey, type))
        {
        }
    }

    public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string resourceKey, Type type) : base(LocalizedResources.GetString(resourceKey, type))
        {
        }
    }

    public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string resourceKey, Type type) : base(LocalizedResources.GetString(resourceKey, type))
        {
        }
    }
}
