/*
 * Settable clock for tests; Today is the date part of Now.
 */
namespace QuareFen.Tests;

using QuareFen.Core.Contracts.Interfaces;

public class FixedClock : IDateTimeProvider
{
    public DateTime Now { get; set; }

    public DateTime Today => Now.Date;

    public DateTime UtcNow { get; set; }
}
