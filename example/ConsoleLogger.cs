/*
 * Implements the library's logger by writing info lines to standard output and errors, with only
 * the exception's message, to standard error.
 */
namespace QuareFen.Example;

using QuareFen.Core.Contracts.Interfaces;

public class ConsoleLogger : ILogger
{
    public void LogInfo(string message) => Console.WriteLine($"info: {message}");

    public void LogError(string message) => Console.Error.WriteLine($"error: {message}");

    public void LogError(string message, Exception exception) => Console.Error.WriteLine($"error: {message} {exception.Message}");
}
