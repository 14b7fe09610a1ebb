/*
 * A named set of localized strings with its own culture, looked up by key and culture.
 */
namespace QuareFen.Core.Contracts.Interfaces;

using System.Globalization;

public interface IResourceManager
{
    string Name { get; }

    CultureInfo CultureInfo { get; set; }

    string GetString(string key, CultureInfo culture);
}
