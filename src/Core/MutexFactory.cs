/*
 * Creates a new cross-process mutex for each requested name.
 */
namespace QuareFen.Core;


public class MutexFactory : IMutexFactory
{
    public ICrossProcessSynchronizationMutex CreateCrossProcessSynchronizationMutex(string name)
    {
        return new CrossProcessSynchronizationMutex(name);
    }
}
