/*
 * Logging contract with info and error levels; errors may carry an exception.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface ILogger
{
    void LogInfo(string message);

    void LogError(string message);

    void LogError(string message, Exception exception);
}
