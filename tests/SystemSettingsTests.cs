/*
 * Checks that the regional format is the current thread culture's name; the finally block restores
 * the culture so other tests are unaffected.
 */
namespace QuareFen.Tests;

using System.Globalization;
using MiraLor.Utils;

public class SystemSettingsTests
{
    [Fact]
    public void RegionalFormatFollowsTheCurrentThreadsCulture()
    {
        var original = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-CA");

            Assert.Equal("fr-CA", SystemSettings.GetRegionalFormat());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = original;
        }
    }
}
