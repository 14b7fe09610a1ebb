/*
 * Checks that the pipe server raises QuitCommandReceived exactly once, for the Quit! payload and
 * not for Hello. A trace listener watches for the server's pipe-created log line, so each client
 * connects only after a waiting pipe exists.
 */
namespace QuareFen.Tests;

using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using QuareFen.Core;

public class PipeServerTests
{
    [Fact]
    public void QuitCommandRaisesTheEventAndOtherPayloadsDoNot()
    {
        var pipeName = "quit-" + Guid.NewGuid().ToString("N");
        var server = new PipeServer(pipeName);
        var received = 0;
        using var quit = new ManualResetEventSlim();
        server.QuitCommandReceived += () =>
        {
            Interlocked.Increment(ref received);
            quit.Set();
        };
        // The server logs each pipe it creates; a client is sent only once the pipe waits for it.
        var pipeCreated = new PipeCreatedListener();
        Trace.Listeners.Add(pipeCreated);
        try
        {
            server.Start();
            // Each pipe-created line releases the semaphore once; the second wait confirms that a
            // fresh pipe is listening after the first client.
            Assert.True(pipeCreated.Signal.Wait(5000));
            Send(pipeName, "Hello");
            Assert.True(pipeCreated.Signal.Wait(5000));
            Send(pipeName, "Quit!");

            Assert.True(quit.Wait(5000));
            Assert.Equal(1, received);
        }
        finally
        {
            Trace.Listeners.Remove(pipeCreated);
        }
    }

    private static void Send(string pipeName, string text)
    {
        using var client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
        client.Connect(5000);
        client.Write(Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// Matches the exact category-prefixed line that Trace produces for the server's creation
    /// message; Write is ignored.
    /// </summary>
    private sealed class PipeCreatedListener : TraceListener
    {
        public SemaphoreSlim Signal { get; } = new SemaphoreSlim(0);

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            if (message == "PipeServer: Pipe server created.")
            {
                Signal.Release();
            }
        }
    }
}
