/*
 * Opens a URI through the operating system shell, which picks the handler registered for it, and
 * does not wait for it.
 */
namespace QuareFen.Account.Authorization;

using System.Diagnostics;

public sealed class ShellBrowserLauncher : IBrowserLauncher
{
    public void Open(string uri)
    {
        var startInfo = new ProcessStartInfo();
        startInfo.FileName = uri;
        startInfo.UseShellExecute = true;
        using (Process.Start(startInfo))
        {
        }
    }
}
