/*
 * Exposes a ResourceManager supplied by a subclass through IResourceManager. The overload without
 * a culture looks strings up in the current CultureInfo, which the subclass stores.
 */
using QuareFen.Core.Contracts.Interfaces;
using System.Globalization;
using System.Resources;

namespace QuareFen.Core;

public abstract class ResourceManagerBase : IResourceManager
{
    protected abstract ResourceManager ResourceManager { get; }

    public string GetString(string key, CultureInfo culture)
    {
        return ResourceManager.GetString(key, culture);
    }

    public string GetString(string key)
    {
        return GetString(key, CultureInfo);
    }

    public abstract CultureInfo CultureInfo { get; set; }

    public string Name => ResourceManager.BaseName;
}
