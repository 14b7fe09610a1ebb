namespace QuareFen.Logging;

using System.Diagnostics;

/// <summary>
/// Writes each message with its tag as the category through <see cref="Trace"/>, so every
/// registered trace listener receives it.
/// </summary>
public static class Log
{
    public static void WriteRelease(string tag, string message)
    {
        Trace.WriteLine(message, tag);
    }

    [Conditional("DEBUG")]
    public static void WriteDebug(string tag, string message)
    {
        Trace.WriteLine(message, tag);
    }

    public static void WriteError(string tag, string message)
    {
        Trace.TraceError($"{tag}: {message}");
    }
}
