/*
 * Exposes the current build type to code that behaves differently per build.
 */
namespace QuareFen.Core.Contracts.Interfaces;

using QuareFen.Constants.Environment;

public interface IEnvironmentContext
{
    BuildType BuildType { get; }
}
