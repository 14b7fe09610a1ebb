/*
 * Checks each outcome of UriOpener: a handler found on PATH opens the link silently, an empty PATH
 * gives the no-default-browser message, any other launcher exception shows the link with the
 * exception's message and logs one error, and a display that throws is itself logged without
 * escaping.
 */
namespace QuareFen.Tests;

using MiraLor.Utils;
using QuareFen.Account.Authorization;
using QuareFen.Core.Contracts.Interfaces;

public class UriOpenerTests
{
    private const string Link = "https://example.com/help";

    private readonly RecordingLogger logger = new RecordingLogger();
    private readonly RecordingDisplay display = new RecordingDisplay();

    [Fact]
    public void LinkReachesTheHandlerOnPath()
    {
        // PATH points at the stubs folder four levels above the output directory, where the test
        // expects the link handler to be.
        OpenWithPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs"));

        Assert.Empty(logger.Errors);
        Assert.Empty(display.Shown);
    }

    [Fact]
    public void WithoutAHandlerTheNoDefaultBrowserMessageIsShown()
    {
        // A new, empty directory as PATH leaves no handler to find.
        OpenWithPath(Directory.CreateTempSubdirectory().FullName);

        Assert.Equal("no default browser", Assert.Single(display.Shown));
    }

    [Fact]
    public void OtherFailureShowsTheLinkAndTheExceptionsMessage()
    {
        new UriOpener(new ThrowingLauncher(), display, logger).OpenSafe(Link);

        Assert.Equal($"open failed: {Link} launcher broke", Assert.Single(display.Shown));
        Assert.Single(logger.Errors);
    }

    [Fact]
    public void DisplayThatThrowsIsLoggedAndNeverPropagates()
    {
        display.Throws = true;

        new UriOpener(new ThrowingLauncher(), display, logger).OpenSafe(Link);

        // One error is for the launcher failure and a second is for the display failure that
        // followed.
        Assert.Equal(2, logger.Errors.Count);
        Assert.StartsWith("Showing that a URI could not be opened failed.", logger.Errors[1]);
    }

    private void OpenWithPath(string path)
    {
        // PATH is process-wide, so it is restored in finally whatever the launch does.
        var originalPath = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", path);
        try
        {
            new UriOpener(new ShellBrowserLauncher(), display, logger).OpenSafe(Link);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", originalPath);
        }
    }

    private sealed class ThrowingLauncher : IBrowserLauncher
    {
        public void Open(string uri) => throw new InvalidOperationException("launcher broke");
    }

    private sealed class RecordingDisplay : IUriOpenFailureDisplay
    {
        public bool Throws { get; set; }

        public List<string> Shown { get; } = new List<string>();

        public void ShowNoDefaultBrowser() => Show("no default browser");

        public void ShowOpenFailed(string url, string message) => Show($"open failed: {url} {message}");

        /// <summary>
        /// Records before throwing, so a message counts as shown even when the display fails.
        /// </summary>
        private void Show(string text)
        {
            Shown.Add(text);
            if (Throws)
            {
                throw new InvalidOperationException("display broke");
            }
        }
    }
}
