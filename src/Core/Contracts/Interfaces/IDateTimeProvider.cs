/*
 * Clock abstraction that lets the date notifiers run against a fixed test clock.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface IDateTimeProvider
{
    DateTime Now { get; }

    DateTime Today { get; }

    DateTime UtcNow { get; }
}
