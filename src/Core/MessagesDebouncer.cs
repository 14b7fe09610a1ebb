/*
 * Collects messages and hands them out in batches through ExecuteAction. Each message is added on
 * the dispatcher and restarts a one-shot quiet timer, and the batch goes out once no message
 * arrives for the debounce period. A deadline set by the first message of a batch caps the delay;
 * once it has passed, the next message flushes at once.
 */
namespace QuareFen.Core;

using System;
using System.Collections.Generic;
using System.Timers;
using QuareFen.Core.Contracts.Interfaces;

public class DebouncerExecuteActionEventArgs<T>
{
    public DebouncerExecuteActionEventArgs(IEnumerable<T> items)
    {
        Items = new List<T>(items);
    }

    public IEnumerable<T> Items { get; }
}

public class MessagesDebouncer<T> : IDisposable
{
    private static readonly TimeSpan defaultDebounce = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan defaultMaxWait = TimeSpan.FromMinutes(10);

    private readonly TimeSpan maxWait;
    private readonly IDispatcher dispatcher;

    private Timer debounceTimer;
    private DateTime? maxWaitDateTime;

    private bool disposed;

    private List<T> messagesData;

    public MessagesDebouncer(IDispatcher dispatcher)
        : this(defaultDebounce, defaultMaxWait, dispatcher)
    {
    }

    public MessagesDebouncer(TimeSpan debounce, TimeSpan maxWait, IDispatcher dispatcher)
    {
        if (debounce <= TimeSpan.Zero)
        {
            throw new ArgumentException("debounce must be greater than 0", nameof(debounce));
        }

        messagesData = new List<T>();
        this.maxWait = maxWait;
        this.dispatcher = dispatcher;

        // AutoReset false makes each Start fire Elapsed only once, so the timer is armed again
        // only by a new message.
        this.debounceTimer = new Timer
        {
            Interval = debounce.TotalMilliseconds,
            AutoReset = false
        };

        this.debounceTimer.Elapsed += DebounceTimerElapsed;
    }

    public event EventHandler<DebouncerExecuteActionEventArgs<T>> ExecuteAction;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void MessageReceived(T messageData)
    {
        this.dispatcher.InvokeAsync(
        () =>
        {
            // on the UI thread...
            messagesData.Add(messageData);
            debounceTimer.Stop();

            // With the defaults, messages every 3 seconds keep restarting the 5-second timer; the
            // first fixes a deadline 10 minutes out, and the first message after that flushes the
            // whole batch.
            if (!maxWaitDateTime.HasValue)
            {
                this.maxWaitDateTime = DateTime.UtcNow.Add(maxWait);
            }

            var utcNow = DateTime.UtcNow;
            if (utcNow < maxWaitDateTime)
            {
                debounceTimer.Start();
            }
            else
            {
                // execute action immediately
                OnExecuteAction();
            }
        });
    }

    protected void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                debounceTimer?.Dispose();
            }

            disposed = true;
        }
    }

    protected void OnExecuteAction()
    {
        // Clearing the deadline lets the next message open a new window; the list is copied and
        // emptied before handlers run.
        ResetMaxWait();
        var messagesDataCopy = new List<T>(this.messagesData);

        messagesData.Clear();
        ExecuteAction?.Invoke(this, new DebouncerExecuteActionEventArgs<T>(messagesDataCopy));
    }

    private void DebounceTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // Elapsed is raised on a thread-pool thread, so the flush is sent back to the dispatcher,
        // where the list is otherwise changed.
        this.dispatcher.InvokeAsync(() =>
        {
            OnExecuteAction();
        });
    }

    private void ResetMaxWait()
    {
        this.maxWaitDateTime = null;
    }
}
