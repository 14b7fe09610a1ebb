/*
 * Types with a static Warmup method that WarmupManager runs on a background thread.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface IWarmupParticipant
{
    static abstract void Warmup();
}
