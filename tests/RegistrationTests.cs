/*
 * Checks that the core registrations provide a working mutex factory: a fresh GUID-named mutex is
 * created new, can be taken within a second, and is released.
 */
namespace QuareFen.Tests;

using Microsoft.Extensions.DependencyInjection;
using QuareFen.Core;

public class RegistrationTests
{
    [Fact]
    public void RegisteredMutexFactoryCreatesAMutexThatCanBeTakenAndReleased()
    {
        var provider = new OfficeSuite.DependencyInjection.ServiceCollection()
            .RegisterMobiSystemCoreDependencies()
            .BuildServiceProvider();

        using var mutex = provider.GetRequiredService<IMutexFactory>()
            .CreateCrossProcessSynchronizationMutex("registration-" + Guid.NewGuid());

        Assert.True(mutex.CreatedNew);
        Assert.True(mutex.WaitOne(1000));
        Assert.True(mutex.ReleaseMutex());
    }
}
