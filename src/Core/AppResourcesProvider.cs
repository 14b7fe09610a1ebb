namespace QuareFen.Core;

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Contracts.Interfaces;
using QuareFen.Constants.Environment;
using QuareFen.Telemetry;

public class AppResourcesProvider : IAppResourcesProvider
{
    private readonly IReadOnlyList<IResourceManager> resourceManagers;
    private readonly string resxManagersString;
    private readonly IEnvironmentContext environmentContext;
    private readonly ITelemetry telemetry;
    private CultureInfo cultureInfo;

    public AppResourcesProvider(IReadOnlyList<IResourceManager> resourceManagers, IEnvironmentContext environmentContext, ITelemetry telemetry)
    {
        // the order of the resource managers is important because the first one is the default one
        // we want to iterate them in the reverse order to get the first matching resource
        this.resourceManagers = resourceManagers.Reverse().ToList();
        var resxManagerStrings = this.resourceManagers.Select((x, i) => $"{i + 1}. {x.Name}");
        resxManagersString = string.Join(Environment.NewLine, resxManagerStrings);
        CultureInfo = CultureInfo.CurrentUICulture;
        this.environmentContext = environmentContext;
        this.telemetry = telemetry;
    }

    public string GetString(string resourceKey, CultureInfo culture)
    {
        string value = GetStringSafe(resourceKey, culture);
#if DEBUG
        if (value == null)
        {
            // if the value is not found in the resource manager, throw an exception
            // with a note to the developer to add the string to the resource file
            string errorMessage = 
                $"Resource string with key '{resourceKey}' not found. " +
                $"Registered ResourceManager(s): \n{resxManagersString}\n" +
                $"Ensure the key exists in a registered .resx file and is correctly spelled.";

            throw new KeyNotFoundException(errorMessage);
        }
#else
        if(value == null)
        {
            if (environmentContext.BuildType != BuildType.Debug)
            {
                 telemetry.SendEvent("Missing Localized string " + resourceKey, new Dictionary<string, object>
                  {
                      { "key", resourceKey },
                      { "culture", culture.Name }
                  });
            }
            else
            {
                throw new KeyNotFoundException(
                    $"Resource string with key '{resourceKey}' not found. " +
                    $"Registered ResourceManager(s): \n{resxManagersString}\n" +
                    $"Ensure the key exists in a registered .resx file and is correctly spelled.");
            }
        }
#endif

        return value;
    }

    public string GetString(string resourceKey)
    {
        return GetString(resourceKey, cultureInfo);
    }

    public string GetStringSafe(string resourceKey, CultureInfo culture)
    {
        string localizedString = null;
        foreach (IResourceManager resourceManager in resourceManagers)
        {
            localizedString = resourceManager.GetString(resourceKey, culture);
            if (localizedString != null)
            {
                break;
            }
        }

        return localizedString;
    }

    public string GetStringSafe(string resourceKey)
    {
        return GetStringSafe(resourceKey, cultureInfo);
    }

    public CultureInfo CultureInfo
    {
        get
        {
            return cultureInfo;
        }

        set
        {
            if (cultureInfo != value)
            {
                cultureInfo = value;

                foreach (IResourceManager resourceManager in resourceManagers)
                {
                    resourceManager.CultureInfo = cultureInfo;
                }
            }
        }
    }
}
