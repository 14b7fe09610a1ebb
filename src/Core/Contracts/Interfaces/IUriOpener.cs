/*
 * Opens a URL, reporting failures instead of letting exceptions escape.
 */
namespace QuareFen.Core.Contracts.Interfaces;

public interface IUriOpener
{
    void OpenSafe(string url);
}
