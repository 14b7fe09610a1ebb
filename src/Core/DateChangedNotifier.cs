namespace QuareFen.Core;

using System;
using System.Threading;
using QuareFen.Core.Contracts.Interfaces;

/// <summary>
/// Notifies through the <see cref="DateChanged"/> event that the date has changed (midnight rolled over and new day began).
/// </summary>
public class DateChangedNotifier : IDisposable
{
    private readonly IDateTimeProvider dateTimeProvider;
    private readonly ISystemEvents systemEvents;
    private readonly Timer timer;

    /// <summary>
    /// Volatile so the timer and system-event callbacks, which read it outside the lock, see
    /// disposal promptly.
    /// </summary>
    private volatile bool disposed;
    private bool isTimerScheduled;

    private readonly object syncLock = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="DateChangedNotifier"/> class.
    /// </summary>
    /// <param name="dateTimeProvider">The provider of the current <see cref="DateTime"/> instances.</param>
    /// <param name="systemEvents">The provider of general Windows system events.</param>
    public DateChangedNotifier(IDateTimeProvider dateTimeProvider, ISystemEvents systemEvents)
    {
        this.dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        this.systemEvents = systemEvents ?? throw new ArgumentNullException(nameof(systemEvents));
        // Created disarmed with infinite due time and period; Start arms it as a one-shot timer to
        // the next midnight.
        timer = new Timer(OnTimerCallback, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Event that is raised when date changes, indicating that the day has changed.
    /// </summary>
    public event EventHandler<EventArgs> DateChanged;

    /// <summary>
    /// Starts this service, so that the <see cref="DateChanged"/> event may be raised.
    /// </summary>
    public void Start()
    {
        lock (syncLock)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(nameof(DateChangedNotifier));
            }

            // A second Start while running returns early, so the TimeChanged handler is subscribed
            // only once.
            if (isTimerScheduled)
            {
                return;
            }

            systemEvents.TimeChanged += SystemTimeChanged;
            ScheduleMidnightTick();
            isTimerScheduled = true;
        }
    }

    /// <summary>
    /// Stops this service, i.e. prevents the <see cref="DateChanged"/> event from being raised.
    /// </summary>
    /// <remarks>
    /// If the service is already stopped, does nothing.
    /// </remarks>
    public void Stop()
    {
        lock (syncLock)
        {
            if (disposed)
            {
                return;
            }

            timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            systemEvents.TimeChanged -= SystemTimeChanged;
            isTimerScheduled = false;
        }
    }

    private void SystemTimeChanged(object sender, EventArgs args)
    {
        // Either System time (RTC) is updated (CMOS clock battery replace/RTC reset and default time resumed)
        // or user changed the timezone (while the application is running) and the timers should get adjusted accordingly.
        TimeZoneInfo.ClearCachedData();
        if (!disposed)
        {
            // Any system time change raises DateChanged even if the date stayed the same, so
            // subscribers must tolerate extra calls.
            OnDateChanged();
        }

        lock (syncLock)
        {
            if (!disposed && isTimerScheduled)
            {
                ScheduleMidnightTick();
            }
        }
    }

    private void OnTimerCallback(object state)
    {
        if (disposed)
        {
            return;
        }

        // The event is raised outside the lock so a handler that calls Stop or Dispose does not
        // deadlock.
        OnDateChanged();
        lock (syncLock)
        {
            // Rechecked under the lock because Stop or Dispose may have run while handlers
            // executed; rescheduling then would revive a stopped timer.
            if (!disposed && isTimerScheduled)
            {
                ScheduleMidnightTick();
            }
        }
    }

    private void OnDateChanged()
    {
        DateChanged?.Invoke(this, EventArgs.Empty);
    }

    private void ScheduleMidnightTick()
    {
        TimeSpan sleepTime = GetSleepTime();
        timer.Change(sleepTime, Timeout.InfiniteTimeSpan);
    }

    private TimeSpan GetSleepTime()
    {
        DateTime dateTimeNow = dateTimeProvider.Now;
        DateTime todayMidnightLocal = dateTimeProvider.Today;
        TimeSpan nextMidnightToSleep = todayMidnightLocal.AddDays(1) - dateTimeNow; // Next midnight in local time zone.
        // Waits shorter than 100 ms are rounded up to 100 ms, e.g. 30 ms before midnight, so a
        // tick that fires slightly early does not fire again at once.
        const int ShorterThanTheSourceMaximumGranularityMs = 100;
        return nextMidnightToSleep.TotalMilliseconds <= ShorterThanTheSourceMaximumGranularityMs
            ? TimeSpan.FromMilliseconds(ShorterThanTheSourceMaximumGranularityMs)
            : nextMidnightToSleep;
    }

    /// <summary>
    /// Stops the service if running and disposes this instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Stops the service if running and eventually disposes the internal resources according to the <paramref name="disposing"/> parameter.
    /// </summary>
    /// <param name="disposing"><see cref="true"/> to release managed and unmanaged leaked resources; <see cref="false"/> to only release unmanaged leaked resources.</param>
    protected virtual void Dispose(bool disposing)
    {
        lock (syncLock)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The TimeChanged handler is removed only when disposing, so finalization
                    // alone leaves the subscription in place.
                    timer.Dispose();
                    systemEvents.TimeChanged -= SystemTimeChanged;
                }

                disposed = true;
                isTimerScheduled = false;
            }
        }
    }
}
