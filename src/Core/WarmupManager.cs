/*
 * Starts a participant's static Warmup on the thread pool without waiting.
 */
using QuareFen.Core.Contracts.Interfaces;
using System.Threading;

namespace QuareFen.Core;

public class WarmupManager
{
    public static void Warmup<TService>() where TService : IWarmupParticipant
    {
        ThreadPool.QueueUserWorkItem(_ => TService.Warmup());
    }
}
