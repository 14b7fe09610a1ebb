/*
 * Implements the launcher contract with no effect: launches do nothing, and the process id is
 * reported as -1.
 */
namespace QuareFen.Core;

public class NullServiceLauncher : IServiceLauncher
{
    public void Launch()
    {
      // do nothing
    }

    public void RequestLaunch()
    {
      // do nothing
    }

    public int GetRunningServiceProccessId()
    {
      return -1;
    }
}
