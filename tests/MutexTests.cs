/*
 * Checks the mutex factory: a second handle to an existing name is not new, an overlong name is
 * refused, and releasing an unowned mutex gives false.
 */
namespace QuareFen.Tests;

using QuareFen.Core;

public class MutexTests
{
    private readonly MutexFactory factory = new MutexFactory();

    [Fact]
    public void SecondHandleOfTheSameNameIsNotCreatedNew()
    {
        // A GUID suffix keeps the name unique, so no other run already holds it.
        var name = "second-" + Guid.NewGuid();
        using var first = factory.CreateCrossProcessSynchronizationMutex(name);
        using var second = factory.CreateCrossProcessSynchronizationMutex(name);

        Assert.True(first.CreatedNew);
        Assert.False(second.CreatedNew);
    }

    [Fact]
    public void NameOf260CharactersIsRefused()
    {
        Assert.Throws<ArgumentException>(() => factory.CreateCrossProcessSynchronizationMutex(new string('m', 260)));
    }

    [Fact]
    public void ReleaseWithoutOwningReturnsFalse()
    {
        using var mutex = factory.CreateCrossProcessSynchronizationMutex("unowned-" + Guid.NewGuid());

        Assert.False(mutex.ReleaseMutex());
    }
}
