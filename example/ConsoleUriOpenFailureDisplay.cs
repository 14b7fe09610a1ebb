/*
 * Reports link-opening failures as console lines: one for a missing default browser, one giving
 * the link and the reason.
 */
namespace QuareFen.Example;

using QuareFen.Core.Contracts.Interfaces;

public class ConsoleUriOpenFailureDisplay : IUriOpenFailureDisplay
{
    public void ShowNoDefaultBrowser() => Console.WriteLine("No default browser is set up to open links.");

    public void ShowOpenFailed(string url, string message) => Console.WriteLine($"Could not open {url}: {message}");
}
