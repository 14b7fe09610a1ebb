/*
 * Sends a named event with properties; missing resource keys are reported through it.
 */
namespace QuareFen.Telemetry;

using System.Collections.Generic;

public interface ITelemetry
{
    void SendEvent(string eventName, Dictionary<string, object> properties);
}
