/*
 * User-facing reports for a link that failed to open.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface IUriOpenFailureDisplay
{
    void ShowNoDefaultBrowser();

    void ShowOpenFailed(string url, string message);
}
