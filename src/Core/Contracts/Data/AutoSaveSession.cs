/*
 * Empty type that auto-save session storage returns for a path.
 */
namespace QuareFen.Core.Contracts.Data;

public class AutoSaveSession
{
}
