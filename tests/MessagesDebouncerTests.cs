/*
 * Checks that the debouncer delivers messages as one batch in arrival order, flushes once the
 * maximum wait has passed, and rejects a zero debounce interval.
 */
namespace QuareFen.Tests;

using QuareFen.Core;
using QuareFen.Core.Contracts.Interfaces;

public class MessagesDebouncerTests
{
    private readonly SerialDispatcher dispatcher = new SerialDispatcher();
    private readonly List<List<int>> batches = new List<List<int>>();

    [Fact]
    public void MessagesWithinTheQuietPeriodComeAsOneBatchInOrder()
    {
        // A 200 ms quiet period with a ten-minute cap, so only the quiet period can trigger
        // delivery.
        using var debouncer = Create(TimeSpan.FromMilliseconds(200), TimeSpan.FromMinutes(10));
        using var delivered = new ManualResetEventSlim();
        debouncer.ExecuteAction += (_, _) => delivered.Set();

        debouncer.MessageReceived(1);
        debouncer.MessageReceived(2);
        debouncer.MessageReceived(3);

        Assert.True(delivered.Wait(5000));
        Assert.Equal(new[] { 1, 2, 3 }, Assert.Single(batches));
    }

    [Fact]
    public void PastTheMaximumWaitABatchComesAtOnce()
    {
        // A ten-minute quiet period with a 100 ms cap; the 150 ms sleep passes the cap, and the
        // assertion follows at once, so the second message flushes both within that call.
        using var debouncer = Create(TimeSpan.FromMinutes(10), TimeSpan.FromMilliseconds(100));

        debouncer.MessageReceived(1);
        Thread.Sleep(150);
        debouncer.MessageReceived(2);

        Assert.Equal(new[] { 1, 2 }, Assert.Single(batches));
    }

    [Fact]
    public void DebounceOfZeroIsRefused()
    {
        Assert.Throws<ArgumentException>(() => Create(TimeSpan.Zero, TimeSpan.FromMinutes(1)));
    }

    private MessagesDebouncer<int> Create(TimeSpan debounce, TimeSpan maxWait)
    {
        var debouncer = new MessagesDebouncer<int>(debounce, maxWait, dispatcher);
        debouncer.ExecuteAction += (_, e) => batches.Add(e.Items.ToList());
        return debouncer;
    }

    /// <summary>
    /// Runs each action inline under a lock, so deliveries from timer threads never overlap.
    /// </summary>
    private sealed class SerialDispatcher : IDispatcher
    {
        private readonly object gate = new object();

        public void InvokeAsync(Action action)
        {
            lock (gate)
            {
                action();
            }
        }
    }
}
