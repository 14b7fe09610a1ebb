/*
 * Raises TimeChanged when the system time changes; the date notifier listens to it.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface ISystemEvents
{
    event EventHandler TimeChanged;
}
