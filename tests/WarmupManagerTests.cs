/*
 * Checks that WarmupManager runs a participant's static Warmup on a thread-pool thread; the task
 * records whether it did.
 */
namespace QuareFen.Tests;

using QuareFen.Core;
using QuareFen.Core.Contracts.Interfaces;

public class WarmupManagerTests : IWarmupParticipant
{
    /// <summary>
    /// Static because Warmup is static; TrySetResult keeps a second run from throwing.
    /// </summary>
    private static readonly TaskCompletionSource<bool> ranOnPoolThread = new TaskCompletionSource<bool>();

    public static void Warmup() => ranOnPoolThread.TrySetResult(Thread.CurrentThread.IsThreadPoolThread);

    [Fact]
    public void ParticipantWarmupRunsInTheBackground()
    {
        WarmupManager.Warmup<WarmupManagerTests>();

        Assert.True(ranOnPoolThread.Task.Wait(5000));
        Assert.True(ranOnPoolThread.Task.Result);
    }
}
