namespace QuareFen.Tests;

using System.Globalization;
using QuareFen.Constants.Environment;
using QuareFen.Core;
using QuareFen.Core.Contracts.Interfaces;

public class AppResourcesProviderTests
{
    private readonly TestResourceManager first = new TestResourceManager("First");
    private readonly TestResourceManager second = new TestResourceManager("Second");
    private readonly AppResourcesProvider provider;

    public AppResourcesProviderTests()
    {
        provider = new AppResourcesProvider(new[] { first, second }, new ReleaseEnvironment(), null);
    }

    [Fact]
    public void LaterManagerWinsAndAKeyOnlyInAnEarlierOneIsStillFound()
    {
        Assert.Equal("Hello from second", provider.GetString("Greeting"));
        Assert.Equal("Only in first", provider.GetString("OnlyFirst"));
    }

    [Fact]
    public void MissingKeyGivesNullSafelyAndThrowsOtherwise()
    {
        Assert.Null(provider.GetStringSafe("Missing"));
        Assert.Throws<KeyNotFoundException>(() => provider.GetString("Missing"));
    }

    [Fact]
    public void SettingTheCultureReachesEveryManager()
    {
        var culture = new CultureInfo("de-DE");

        provider.CultureInfo = culture;

        Assert.Same(culture, first.CultureInfo);
        Assert.Same(culture, second.CultureInfo);
    }

    private sealed class ReleaseEnvironment : IEnvironmentContext
    {
        public BuildType BuildType => BuildType.Release;
    }
}
