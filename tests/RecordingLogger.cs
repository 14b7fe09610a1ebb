/*
 * Test logger that keeps messages in lists; an error with an exception is stored as the message, a
 * space, and the exception's message.
 */
namespace QuareFen.Tests;

using QuareFen.Core.Contracts.Interfaces;

public class RecordingLogger : ILogger
{
    public List<string> Infos { get; } = new List<string>();

    public List<string> Errors { get; } = new List<string>();

    public void LogInfo(string message) => Infos.Add(message);

    public void LogError(string message) => Errors.Add(message);

    public void LogError(string message, Exception exception) => Errors.Add($"{message} {exception.Message}");
}
