/*
 * Queues an action for the dispatcher's thread; the debouncer delivers batches through it.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface IDispatcher
{
    void InvokeAsync(Action action);
}
