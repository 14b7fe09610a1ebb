/*
 * Checks that the launcher finds a running process by exe name, skips launching it again, returns
 * -1 for an unknown name, and logs an error when the exe is missing.
 */
namespace QuareFen.Tests;

using System.Diagnostics;
using QuareFen.Core;

public class WpfServiceLauncherTests
{
    private readonly RecordingLogger logger = new RecordingLogger();

    [Fact]
    public void RunningProcessIsFoundByExeNameAndNotLaunchedAgain()
    {
        // The test host's own process name plus .exe guarantees a running process to match.
        var exeName = Process.GetCurrentProcess().ProcessName + ".exe";
        var launcher = new WpfServiceLauncher(logger, exeName);

        var id = launcher.GetRunningServiceProccessId();
        launcher.RequestLaunch();

        Assert.Equal(Path.GetFileNameWithoutExtension(exeName), Process.GetProcessById(id).ProcessName);
        Assert.Equal($"Skip starting {exeName} since it is already running.", Assert.Single(logger.Infos));
        Assert.Equal(-1, new WpfServiceLauncher(logger, $"missing-{Guid.NewGuid():N}.exe").GetRunningServiceProccessId());
    }

    [Fact]
    public void LaunchLogsTheFailureWhenTheExeIsNotBesideTheCurrentOne()
    {
        // Launch looks for the exe beside the current one, so this name is not found.
        new WpfServiceLauncher(logger, "missing-updater.exe").Launch();

        Assert.Equal("Failed to find service exe: 'missing-updater.exe'.", Assert.Single(logger.Errors));
        Assert.Empty(logger.Infos);
    }
}
