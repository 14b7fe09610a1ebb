/*
 * Contract for opening a URI; UriOpener calls it and handles its exceptions.
 */
namespace QuareFen.Account.Authorization;

public interface IBrowserLauncher
{
    void Open(string uri);
}
