/*
 * Contract for localized string lookup with a settable culture; the Safe variants return null for
 * a missing key instead of throwing.
 */
namespace QuareFen.Core.Contracts.Interfaces;

using System.Globalization;

public interface IAppResourcesProvider
{
    CultureInfo CultureInfo { get; set; }

    string GetString(string resourceKey, CultureInfo culture);

    string GetString(string resourceKey);

    string GetStringSafe(string resourceKey, CultureInfo culture);

    string GetStringSafe(string resourceKey);
}
