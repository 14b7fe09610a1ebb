/*
 * Contract for recording auto-save sessions by relative path with a checksum, looking them up,
 * removing them, and pruning invalid ones under a root.
 */
namespace QuareFen.Core.Contracts.Interfaces;

using QuareFen.Core.Contracts.Data;

public interface IAutoSaveSessionsStorage
{
    void AddOrUpdateSession(string relativePath, string checksum);

    void CleanInvalidAutoSessions(string rootPath);

    AutoSaveSession GetSession(string relativePath);

    void RemoveSession(string relativePath);

    void RemoveSession(string relativePath, string checksum);
}
