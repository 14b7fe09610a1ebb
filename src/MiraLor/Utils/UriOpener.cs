/*
 * Opens a URL through the browser launcher and, when it throws, logs the error and shows a failure
 * message chosen by exception type. A Win32Exception gets the no-default-browser display; any
 * other exception shows the URL with the exception message.
 */
using System.ComponentModel;
using QuareFen.Account.Authorization;
using QuareFen.Core.Contracts.Interfaces;

namespace MiraLor.Utils;

public sealed class UriOpener : IUriOpener
{
    private readonly IBrowserLauncher browser;
    private readonly IUriOpenFailureDisplay failureDisplay;
    private readonly ILogger logger;

    public UriOpener(IBrowserLauncher browser, IUriOpenFailureDisplay failureDisplay, ILogger logger)
    {
        this.browser = browser ?? throw new ArgumentNullException(nameof(browser));
        this.failureDisplay = failureDisplay ?? throw new ArgumentNullException(nameof(failureDisplay));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void OpenSafe(string url)
    {
        try
        {
            browser.Open(url);
        }
        catch (Exception ex)
        {
            logger.LogError("Opening a URI failed.", ex);
            // The URL goes to the display so that the message can name the link that failed.
            Show(url, ex);
        }
    }

    private void Show(string url, Exception exception)
    {
        try
        {
            if (exception is Win32Exception)
            {
                failureDisplay.ShowNoDefaultBrowser();
            }
            else
            {
                failureDisplay.ShowOpenFailed(url, exception.Message);
            }
        }
        catch (Exception ex)
        {
            // A failure while showing the message is only logged, so it does not escape OpenSafe.
            logger.LogError("Showing that a URI could not be opened failed.", ex);
        }
    }
}
