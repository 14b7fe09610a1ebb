namespace QuareFen.Tests;

using System.Globalization;
using QuareFen.Constants.Environment;
using QuareFen.Core;
using QuareFen.Core.Contracts.Interfaces;
using QuareFen.Telemetry;

public class AppResourcesProviderTests
{
    private readonly TestResourceManager first = new TestResourceManager("First");
    private readonly TestResourceManager second = new TestResourceManager("Second");
    private readonly RecordingTelemetry telemetry = new RecordingTelemetry();
    private readonly AppResourcesProvider provider;

    public AppResourcesProviderTests()
    {
        provider = new AppResourcesProvider(new[] { first, second }, new FixedEnvironment(BuildType.Release), telemetry);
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
#if DEBUG
        Assert.Throws<KeyNotFoundException>(() => provider.GetString("Missing"));
#endif
    }

#if !DEBUG
    [Fact]
    public void ReleaseBuildReportsAMissingKeyInAReleaseEnvironmentAndThrowsInADebugOne()
    {
        var debugProvider = new AppResourcesProvider(new[] { first, second }, new FixedEnvironment(BuildType.Debug), telemetry);

        Assert.Null(provider.GetString("Missing"));
        Assert.Equal("Missing Localized string Missing", Assert.Single(telemetry.Events));
        Assert.Throws<KeyNotFoundException>(() => debugProvider.GetString("Missing"));
    }
#endif

    [Fact]
    public void SettingTheCultureReachesEveryManager()
    {
        var culture = new CultureInfo("de-DE");

        provider.CultureInfo = culture;

        Assert.Same(culture, first.CultureInfo);
        Assert.Same(culture, second.CultureInfo);
    }

    private sealed class FixedEnvironment(BuildType buildType) : IEnvironmentContext
    {
        public BuildType BuildType => buildType;
    }

    private sealed class RecordingTelemetry : ITelemetry
    {
        public List<string> Events { get; } = new List<string>();

        public void SendEvent(string eventName, Dictionary<string, object> properties) => Events.Add(eventName);
    }
}
