/*
 * Checks that registry reads and writes fail softly: both return false, and a failed read leaves
 * the out value at zero.
 */
namespace QuareFen.Tests;

using Microsoft.Win32;
using QuareFen.Core;

public class RegistryStoreTests
{
    [Fact]
    public void UnsupportedRegistryGivesFalseWithoutThrowing()
    {
        Assert.False(RegistryStore.TryReadRegistry(RegistryHive.CurrentUser, @"Software\QuareFen", "Count", out int count));
        Assert.Equal(0, count);
        Assert.False(RegistryStore.TryWriteRegistry(RegistryHive.CurrentUser, @"Software\QuareFen", "Count", 1));
    }
}
