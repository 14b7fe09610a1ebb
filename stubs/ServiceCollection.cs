// Stand-in for the host's dependency-injection collection: registrations are kept and resolved by
// Microsoft.Extensions.DependencyInjection (BuildServiceProvider on this collection).
namespace OfficeSuite.DependencyInjection;

using Microsoft.Extensions.DependencyInjection;

public class ServiceCollection : Microsoft.Extensions.DependencyInjection.ServiceCollection, IServiceCollection
{
    public IServiceCollection AddSingleton<TService, TImplementation>()
        where TService : class
        where TImplementation : class, TService
    {
        ServiceCollectionServiceExtensions.AddSingleton<TService, TImplementation>(this);
        return this;
    }
}
