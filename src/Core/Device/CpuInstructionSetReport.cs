/*
 * Carries four optional text fields describing a CPU instruction-set report.
 */
namespace QuareFen.Core.Device;

public readonly record struct CpuInstructionSetReport(
    string? Level,
    string? Missing,
    string? Name,
    string? RawFlags
);
