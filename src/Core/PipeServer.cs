/*
 * Listens on a named pipe on a background thread for a quit message. Start launches the loop,
 * which creates one server stream per connection, reads a single chunk and raises
 * QuitCommandReceived when the chunk decodes to the quit text. Stop sets the stop flag and
 * connects briefly as a client, so that a thread blocked waiting for a connection wakes and leaves
 * the loop.
 */
namespace QuareFen.Core;

using System.IO.Pipes;
using System.Text;
using System.Threading;
using QuareFen.Logging;

internal class PipeServer
{
    private const string TAG = nameof(PipeServer);
    private const string QuitCommand = "Quit!";

    private readonly string pipeName;

    private Thread serverThread = null;
    private NamedPipeServerStream pipeServerStream = null;
    private bool stopServer;

    public PipeServer(string pipeName)
    {
        this.pipeName = pipeName;
    }

    public event ReceivedQuitCommandDelegate QuitCommandReceived;

    public void Start()
    {
        // start the named pipe server thread
        Log.WriteDebug(TAG, "Starting pipe");
        stopServer = false;
        serverThread = new Thread(PipeProc);
        serverThread.Start();
    }

    public void Stop()
    {
        // close the current named pipe, thus allowing the thread to exit
        Log.WriteDebug(TAG, "Stopping pipe");
        stopServer = true;

        try
        {
            NamedPipeClientStream pipeClientStream = new NamedPipeClientStream(".", pipeName, PipeDirection.Out);
            // Attempt a quick connection to unblock waiting thread
            pipeClientStream.Connect(100);
            pipeClientStream.Close();
        }
        catch (Exception ex)
        {
            // If no server answers within 100 ms, the failure is only logged and not rethrown.
            Log.WriteRelease(TAG, $"ERROR: {ex}");
        }
    }

    private void PipeProc()
    {
        while (!stopServer)
        {
            try
            {
                pipeServerStream = new NamedPipeServerStream(pipeName, PipeDirection.In);
                Log.WriteRelease(TAG, "Pipe server created.");

                try
                {
                    Log.WriteDebug(TAG, "Waiting for clients on pipe");
                    pipeServerStream.WaitForConnection();
                    // A connection made by Stop arrives with the flag already set; break still
                    // runs the finally block, which closes the stream.
                    if (stopServer)
                    {
                        // server has been requested to stop

                        break;
                    }

                    // connection established

                    Log.WriteRelease(TAG, "Client connected on pipe.");

                    var readBuffer = new byte[16];
                    // One Read of up to 16 bytes: the whole payload must arrive in this read and
                    // equal the quit text exactly, so extra or split bytes do not match.
                    var bytesRead = pipeServerStream.Read(readBuffer, 0, 16);
                    if (bytesRead > 0)
                    {
                        var readValueString = Encoding.UTF8.GetString(readBuffer, 0, bytesRead);
                        if (readValueString.Equals(QuitCommand))
                        {
                            // Setting the flag first ends the loop after this connection;
                            // subscribers run on the pipe thread.
                            stopServer = true;
                            // notify of the quit command received
                            QuitCommandReceived?.Invoke();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteRelease(TAG, $"ERROR: {ex}");
                }
                finally 
                {
                    pipeServerStream.Close();
                    pipeServerStream = null;
                }
            }
            catch (Exception ex)
            {
                // something went very wrong - stop the server thread
                Log.WriteRelease(TAG, $"Stopping updater for now. ERROR: {ex}");
                // A failure while creating the stream ends the thread and is reported to
                // subscribers as a quit.
                stopServer = true;
                // notify of the quit command received
                QuitCommandReceived?.Invoke();
            }
        }
        Log.WriteDebug(TAG, "Pipe thread stopped.");
    }
}
