/*
 * Checks that the day-passed notifier fires when the start time's time of day comes round again.
 */
namespace QuareFen.Tests;

using QuareFen.Core.Timing;

public class DayPassedNotifierTests
{
    [Fact]
    public void FiresWhenTheStartTimeOfDayComesRound()
    {
        var now = new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc);
        var clock = new FixedClock { UtcNow = now };
        // The start time is three days ahead plus 200 ms, so its time of day falls 200 ms after
        // now.
        using var notifier = new DayPassedNotifier(now.AddDays(3).AddMilliseconds(200), clock);
        using var passed = new ManualResetEventSlim();
        notifier.TimePassed += (_, _) => passed.Set();

        notifier.Start();

        Assert.True(passed.Wait(5000));
    }
}
