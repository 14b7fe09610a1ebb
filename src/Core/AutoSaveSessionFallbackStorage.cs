/*
 * Implements session storage that keeps nothing: adds, updates, removals and cleanups are ignored,
 * and every lookup returns null, so callers always see no saved session.
 */
namespace QuareFen.Core;

using QuareFen.Core.Contracts.Data;
using QuareFen.Core.Contracts.Interfaces;

public class AutoSaveSessionFallbackStorage : IAutoSaveSessionsStorage
{
    public AutoSaveSessionFallbackStorage()
    {
    }

    public void AddOrUpdateSession(string relativePath, string checksum)
    {
        //do nothing
    }

    public void CleanInvalidAutoSessions(string rootPath)
    {
        //do nothing
    }

    public AutoSaveSession GetSession(string relativePath)
    {
        // Every path gets null, the same answer as for a session that was never stored.
        return null;
    }

    public void RemoveSession(string relativePath)
    {
        //do nothing
    }

    public void RemoveSession(string relativePath, string checksum)
    {
        //do nothing
    }
}
