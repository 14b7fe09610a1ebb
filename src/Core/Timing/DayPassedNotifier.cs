using QuareFen.Core.Contracts.Interfaces;
using System;
using System.Threading;

namespace QuareFen.Core.Timing;

/// <summary>
/// Provides functionality to raise an event at the next occurrence of a specified time of day each day.
/// </summary>
/// <remarks>Use this class to schedule repeated notifications that occur at a consistent time every day, such as
/// daily logging or reporting tasks. Time calculations are based on the provided start time and the current time from
/// the supplied <see cref="IDateTimeProvider"/>. The event is raised on a background thread and does not account for
/// daylight saving time transitions. Instances of this class are thread-safe for starting and disposing operations.
/// </remarks>
public class DayPassedNotifier : IDisposable
{
    private readonly DateTime startDateTimeUtc;
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly Timer timer;
    private volatile bool disposed;
    private bool isTimerScheduled;
    private readonly object syncLock = new object();

    /// <summary>
    /// Occurs when the specified time of day has passed for the current day.
    /// </summary>
    /// <remarks>This event is raised when the current time reaches the configured time of day. After the
    /// event is raised, the notifier schedules the event for the same time on the next day. Subscribe to this
    /// event to perform actions that should occur whenever the specified time is reached.</remarks>
    public event EventHandler? TimePassed;

    public DayPassedNotifier(DateTime startDateTimeUtc, IDateTimeProvider dateTimeProvider)
    {
        this.startDateTimeUtc = startDateTimeUtc;
        this.dateTimeProvider = dateTimeProvider;
        // Created stopped; nothing fires until Start schedules a single-shot tick.
        timer = new Timer(OnTimerCallback, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Starts the timer.
    /// </summary>
    /// <exception cref="ObjectDisposedException">Thrown if the timer is disposed.</exception>
    public void Start()
    {
        lock (syncLock)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(DayPassedNotifier));

            // Repeated Start calls keep the existing schedule instead of restarting it.
            if (isTimerScheduled)
                return;

            ScheduleNextDayTick();
        }
    }

    /// <summary>
    /// The handler runs before rescheduling, so a slow handler delays the next tick and the next
    /// target is computed from the time it finishes.
    /// </summary>
    private void OnTimerCallback(object? state)
    {
        if (disposed)
            return;

        OnTimePassed();

        // Rechecked under the lock because Dispose may run while the handler executes; Change on a
        // disposed timer would throw.
        lock (syncLock)
        {
            if (!disposed)
                ScheduleNextDayTick();
        }
    }

    private void OnTimePassed()
    {
        TimePassed?.Invoke(this, EventArgs.Empty);
    }

    private void ScheduleNextDayTick()
    {
        var delay = CalculateTimeUntilNextTarget();
        timer.Change(delay, Timeout.InfiniteTimeSpan);
        isTimerScheduled = true;
    }

    protected virtual TimeSpan CalculateTimeUntilNextTarget()
    {
        var now = dateTimeProvider.UtcNow;
        // Only the time of day of the start value is used; with start 06:30 and now 08:00, the
        // target is 06:30 tomorrow, 22.5 hours away.
        var target = now.Date + startDateTimeUtc.TimeOfDay;

        // A target equal to now also moves a day ahead, so one firing cannot immediately trigger
        // again.
        if (target <= now)
            target = target.AddDays(1);

        var delay = target - now;
        
        //Ensure that very small delays are not treated as negative or zero
        if ( delay <= TimeSpan.FromMilliseconds(100))
            return TimeSpan.FromMilliseconds(100);

        return delay;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        lock (syncLock)
        {
            if (disposed)
                return;

            // The timer is only disposed on the explicit path; the flag is set either way so later
            // callbacks and Start see it.
            if (disposing)
                timer.Dispose();

            disposed = true;
            isTimerScheduled = false;
        }
    }
}
