/*
 * Reads the current region name and formatting culture name, and returns an empty string after
 * logging when a lookup throws.
 */
namespace MiraLor.Utils;

using System.Globalization;
using QuareFen.Logging;

public class SystemSettings 
{
  public static string GetRegion()
  {
    string region = string.Empty;
    try
    {
      region = RegionInfo.CurrentRegion.Name;
    }
    catch (Exception ex)
    {
      Log.WriteRelease(nameof(GetRegion), $"GetRegion failed with exception: => {ex}");
    }

    return region;
  }

  public static string GetRegionalFormat()
  {
    string region = string.Empty;
    try
    {
      // The thread culture name has a language-region form such as en-US, unlike the region-only
      // name such as US above.
      region = Thread.CurrentThread.CurrentCulture.Name;
    }
    catch (Exception ex)
    {
      Log.WriteRelease(nameof(GetRegionalFormat), $"GetRegionalFormat failed with exception: => {ex}");
    }

    return region;
  }
}
