/*
 * Registers MutexFactory as the single shared IMutexFactory and returns the collection for
 * chaining.
 */
namespace QuareFen;

using QuareFen.Core;
using OfficeSuite.DependencyInjection;

public static class RegistrationExtensions
{
    public static IServiceCollection RegisterMobiSystemCoreDependencies(this IServiceCollection services)
    {
        services.AddSingleton<IMutexFactory, MutexFactory>();
        return services;
    }
}
