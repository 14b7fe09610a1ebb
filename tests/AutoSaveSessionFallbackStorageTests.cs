/*
 * Checks that the fallback session storage keeps nothing: a session that was just added still
 * reads back as null.
 */
namespace QuareFen.Tests;

using QuareFen.Core;

public class AutoSaveSessionFallbackStorageTests
{
    [Fact]
    public void SessionAddedIsNeverReturned()
    {
        var storage = new AutoSaveSessionFallbackStorage();

        storage.AddOrUpdateSession("Documents/report.docx", "checksum");

        Assert.Null(storage.GetSession("Documents/report.docx"));
    }
}
