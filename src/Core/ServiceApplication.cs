namespace QuareFen.Core;

using System;
using System.Security.AccessControl;
using System.Security.Principal;
using QuareFen.Logging;

/// <summary>
/// Manages the service - creates the Unique Mutex, and monitors the corresponding Pipe.
/// The class implements IDisposable - so the using statement would be most properly used.
/// </summary>
/// <remarks>
/// Owns the single-instance mutex and the quit-command pipe; disposing stops the pipe first,
/// then releases the mutex.
/// </remarks>
public class ServiceApplication : IDisposable
{
    private const string TAG = nameof(ServiceApplication);

    private readonly string _instanceMutexName;
    private CrossProcessSynchronizationMutex _appInstanceMutex = null;

    private PipeServer _pipeServer = null;

    private bool _disposedValue;

    /// <summary>
    /// Constructor for the ServiceApplication.
    /// </summary>
    /// <param name="uniqueInstanceName">The prefix for the mutex name that would allow to identify it.</param>
    public ServiceApplication(string uniqueInstanceName)
    {
        // Form the complete Mutex name
        _instanceMutexName = CreateInstanceMutexName(uniqueInstanceName);

        // Form the access rules for the Mutex
        MutexSecurity mutexSecurity = CreateMutexFullControlPermissions();

        // Create an instance of the Mutex
        _appInstanceMutex = CreateInstanceMutex(mutexSecurity);

    }

    /// <summary>
    /// Returns True if the mutex name provided to the constructor already exists, i.e. another instance of the app already exists.
    /// </summary>
    /// <returns></returns>
    public bool IsAlreadyRunning()
    {
        // CreatedNew is false when the named mutex already existed, meaning another process holds
        // the same instance name; this does not wait for or acquire the mutex.
        return !_appInstanceMutex.CreatedNew;
    }

    /// <summary>
    /// Start listening for the Quit command at the named pipe.
    /// </summary>
    /// <param name="pipeName">Name of the pipe the server listens on.</param>
    /// <param name="quitCommandHandler">The handler to be called when a 'Quit!' command is received.</param>
    public void ListenForQuitCommand(string pipeName, ReceivedQuitCommandDelegate quitCommandHandler)
    {
        // Calling this twice replaces the field without stopping the first server, so it should be
        // called once per instance.
        _pipeServer = new PipeServer(pipeName);
        _pipeServer.QuitCommandReceived += quitCommandHandler;
        _pipeServer.Start();
    }

    /// <summary>
    /// Cleans up the pipes and mutex.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            if (disposing)
            {
                if (_pipeServer != null)
                {
                    // Stop returns without joining the pipe thread, so a handler may still run
                    // briefly after Dispose.
                    _pipeServer.Stop();
                    _pipeServer = null;
                }
                if (_appInstanceMutex != null)
                {
                    // Nulling the fields together with _disposedValue makes repeated Dispose calls
                    // do nothing.
                    _appInstanceMutex.Dispose();
                    _appInstanceMutex = null;
                }
            }
            _disposedValue = true;
        }
    }

    /// <summary>
    /// Creates a MutexSecurity policy with full control permissions for any user.
    /// </summary>
    /// <returns>A MutexSecurity policy with full control permissions for any user.</returns>
    private MutexSecurity CreateMutexFullControlPermissions()
    {
        // Create full control permissions to allow anyone to access the mutex
        var mutexAccessRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);

        // Create a security obect that grants permissions to the mutex.
        MutexSecurity mutexSecurity = new MutexSecurity();
        mutexSecurity.AddAccessRule(mutexAccessRule);

        return mutexSecurity;
    }

    private CrossProcessSynchronizationMutex CreateInstanceMutex(MutexSecurity mutexSecurity)
    {
        CrossProcessSynchronizationMutex instanceMutex = new CrossProcessSynchronizationMutex(_instanceMutexName, mutexSecurity);
        Log.WriteRelease(TAG, $"Mutex '{_instanceMutexName}' acquired: {instanceMutex.CreatedNew}");
        return instanceMutex;
    }

    private string CreateInstanceMutexName(string instanceName)
    {
        // Names are prefixed with the exact text "Global\ " including the trailing space; a name
        // already starting with that text is left unchanged, e.g. "Updater" becomes "Global\
        // Updater".
        if (!instanceName.StartsWith(@"Global\ "))
        {
            return @"Global\ "+ instanceName;
        }
        return instanceName;
    }
}
