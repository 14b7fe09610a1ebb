/*
 * Wraps a named system mutex that processes share, and tracks whether this instance created the
 * name and whether its waits have taken ownership. Callers wait with a WaitOne overload, then call
 * ReleaseMutex; Dispose releases any ownership still recorded before closing the handle.
 */
namespace QuareFen.Core;

using System.Security.AccessControl;
using System.Threading;

public class CrossProcessSynchronizationMutex : ICrossProcessSynchronizationMutex, IDisposable
{
    private bool mutexAcquired;
    private bool createdNew;
    private Mutex mutex;

    public CrossProcessSynchronizationMutex(string name)
    {
        if (name.Length >= 260)
        {
            throw new ArgumentException("Name length must be less than 260 chars");
        }

        bool createNew;
        // Passing false opens the mutex without taking ownership; createNew reports whether the
        // name was new to the system.
        this.mutex = new Mutex(false, name, out createNew);
        this.createdNew = createNew;
    }

    public CrossProcessSynchronizationMutex(string name, MutexSecurity mutexSecurity)
    {
        this.mutex = MutexAcl.Create(false, name, out bool createNew, mutexSecurity);
        this.createdNew = createNew;
    }

    public bool CreatedNew
    {
        get
        {
            return createdNew;
        }
    }

    public bool WaitOne(int millisecondsTimeout = Timeout.Infinite)
    {
        try
        {
            mutexAcquired = this.mutex.WaitOne(millisecondsTimeout);
        }
        catch (AbandonedMutexException)
        {
            // An abandoned mutex, whose former owner ended without releasing it, is still handed
            // to this thread, so the wait counts as acquired.
            mutexAcquired = true;
        }

        return mutexAcquired;
    }

    public bool WaitOne(int millisecondsTimeout, CancellationToken cancellationToken)
    {
        // Index 0 is the mutex and index 1 the token's handle; when both are signaled, WaitAny
        // returns the lower index, so ownership wins over cancellation.
        var waitHandles = new WaitHandle[] { this.mutex, cancellationToken.WaitHandle };
        try
        {
            var result = WaitHandle.WaitAny(waitHandles, millisecondsTimeout);
            if (result == WaitHandle.WaitTimeout)
            {
                return false;
            }

            if (result == 1)
            {
                throw new OperationCanceledException(cancellationToken);
            }

            mutexAcquired = true;
            return true;
        }
        catch (AbandonedMutexException)
        {
            mutexAcquired = true;
            return true;
        }
    }

    public bool WaitOne(CancellationToken cancellationToken)
    {
        return WaitOne(Timeout.Infinite, cancellationToken);
    }

    public bool ReleaseMutex()
    {
        bool released = true;

        try
        {
            this.mutex.ReleaseMutex();
        }
        catch (ApplicationException)
        {
            // ApplicationException means the calling thread does not own the mutex; the flag is
            // cleared in every case so Dispose does not release again.
            released = false;
        }
        catch (ObjectDisposedException)
        {
            released = false;
        }
        finally
        {
            mutexAcquired = false;
        }

        return released;
    }

    public void Dispose()
    {
        if (this.mutex != null)
        {
            if (this.mutexAcquired)
            {
                this.mutex.ReleaseMutex();
            }
            this.mutex.Dispose();
        }
    }
}
