namespace QuareFen.Core;

using System.Diagnostics;
using System.Linq;
using QuareFen.Core.Contracts.Interfaces;

public class WpfServiceLauncher : IServiceLauncher
{
    private readonly string updaterRelativeDebugDirectory;
    private readonly string updaterExeName;
    private readonly string updaterProcessName;
    private readonly ILogger logger;

    public WpfServiceLauncher(ILogger logger, string updaterExeName)
    : this(logger, updaterExeName, string.Empty)
    {
    }

    public WpfServiceLauncher(ILogger logger, string updaterExeName, string updaterRelativeDebugDirectory)
    {
        this.logger = logger;

        this.updaterExeName = updaterExeName;
        this.updaterProcessName = Path.GetFileNameWithoutExtension(updaterExeName);
        this.updaterRelativeDebugDirectory = updaterRelativeDebugDirectory;
    }

    public void RequestLaunch()
    {
        if (!IsAlreadyRunning())
        {
            LaunchCore();
        }
        else
        {
            logger.LogInfo($"Skip starting {updaterExeName} since it is already running.");
        }
    }

    public void Launch()
    {
        LaunchCore();
    }

    public int GetRunningServiceProccessId()
    {
       var runningProcess = Process.GetProcessesByName(updaterProcessName).FirstOrDefault();
        return runningProcess?.Id ?? -1;
    }

    public void LaunchCore()
    {
        GetUpdaterInstallInfo(out string startFolder, out string startApp);
#if DEBUG
        if (startApp == null)
        {
            GetUpdaterDebugInfo(out startFolder, out startApp);
        }
#endif
        StartProcess(startFolder, startApp);
    }

    private void GetUpdaterInstallInfo(out string startFolder, out string startApp)
    {
        startFolder = null;
        startApp = null;
        DirectoryInfo exePathInfo = Directory.GetParent(GetCurrentExePath());

        foreach (FileInfo fileInfo in exePathInfo.EnumerateFiles(updaterExeName))
        {
            if (fileInfo.Exists)
            {
                startFolder = exePathInfo.FullName;
                startApp = fileInfo.FullName;
                break;
            }
        }
    }

    private void StartProcess(string startFolder, string startApp)
    {
        if (startFolder != null && startApp != null)
        {
            logger.LogInfo($"Starting service {startApp}");
            StartUnparentedProcess(startApp, null);
        }
        else
        {
            logger.LogError($"Failed to find service exe: '{updaterExeName}'.");
        }
    }

    private bool StartUnparentedProcess(string exeFullPath, string arguments)
    {
        var startInfo = new ProcessStartInfo
        {
            WindowStyle = ProcessWindowStyle.Hidden,
            CreateNoWindow = true,
            FileName = "cmd.exe"
        };

        startInfo.Arguments = string.IsNullOrEmpty(arguments)
            ? $"/C start \"\" \"{exeFullPath}\""
            : $"/C start \"\" \"{exeFullPath}\" {arguments}";

        using var process = new Process() { StartInfo = startInfo };
        return process.Start();
    }
    private string GetCurrentExePath()
    {
        Process currentProcess = Process.GetCurrentProcess();
        return currentProcess.MainModule.FileName;
    }

    private string GetDebugUpdaterPath()
    {
        string platform = "x64";
#if AnyCPU_Debug
        platform = "AnyCPU";
#endif
        return Path.Combine(updaterRelativeDebugDirectory, "bin", platform, "Debug"); 
    }

    private DirectoryInfo GetMainRepoRoot()
    {
        DirectoryInfo currentRepo = Directory.GetParent(GetCurrentExePath());
        while (currentRepo != null && currentRepo.Name != "OfficeCppWin")
        {
            currentRepo = currentRepo.Parent;
        }

        return currentRepo;
    }

    private void GetUpdaterDebugInfo(out string startFolder, out string startApp)
    {
        startFolder = null;
        startApp = null;
        DirectoryInfo currentRepo = GetMainRepoRoot();

        if (currentRepo != null)
        {
            string relativeDebugUpdaterPath = GetDebugUpdaterPath();
            startFolder = Path.Combine(currentRepo.FullName, relativeDebugUpdaterPath);
            startApp = Path.Combine(startFolder, updaterExeName);

            if (!File.Exists(startApp))
            {
                startFolder = null;
                startApp = null;
            }
        }
    }

    private bool IsAlreadyRunning()
    {
        return Process.GetProcessesByName(this.updaterProcessName).Length > 0;
    }
}
