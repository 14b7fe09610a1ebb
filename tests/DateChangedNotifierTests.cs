/*
 * Checks that the date notifier fires when the fixed clock reaches midnight and when the system
 * time changes, and that Stop detaches it from time-change events.
 */
namespace QuareFen.Tests;

using QuareFen.Core;
using QuareFen.Core.Contracts.Interfaces;

public class DateChangedNotifierTests
{
    private readonly SystemEvents systemEvents = new SystemEvents();

    [Fact]
    public void FiresAtMidnight()
    {
        // The clock sits fifty milliseconds before midnight, so the wait for midnight is well
        // inside the five-second check.
        var clock = new FixedClock { Now = new DateTime(2026, 12, 14).AddMilliseconds(-50) };
        using var notifier = new DateChangedNotifier(clock, systemEvents);
        using var changed = new ManualResetEventSlim();
        notifier.DateChanged += (_, _) => changed.Set();

        notifier.Start();

        Assert.True(changed.Wait(5000));
    }

    [Fact]
    public void FiresWhenTheSystemTimeChangesUntilStopped()
    {
        var clock = new FixedClock { Now = new DateTime(2026, 12, 13, 12, 0, 0) };
        using var notifier = new DateChangedNotifier(clock, systemEvents);
        var changes = 0;
        notifier.DateChanged += (_, _) => changes++;
        notifier.Start();

        systemEvents.RaiseTimeChanged();
        notifier.Stop();
        // Raised after Stop, this event must not be counted, which leaves exactly one change.
        systemEvents.RaiseTimeChanged();

        Assert.Equal(1, changes);
    }

    /// <summary>
    /// Test event source whose TimeChanged can be raised on demand.
    /// </summary>
    private sealed class SystemEvents : ISystemEvents
    {
        public event EventHandler TimeChanged;

        public void RaiseTimeChanged() => TimeChanged?.Invoke(this, EventArgs.Empty);
    }
}
