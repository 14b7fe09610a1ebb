// Stand-in for the host's dependency-injection abstractions, which are not part of this library:
// only the member that RegistrationExtensions calls, with the work handed on to
// Microsoft.Extensions.DependencyInjection.
namespace OfficeSuite.DependencyInjection;

public interface IServiceCollection : Microsoft.Extensions.DependencyInjection.IServiceCollection
{
    IServiceCollection AddSingleton<TService, TImplementation>()
        where TService : class
        where TImplementation : class, TService;
}
