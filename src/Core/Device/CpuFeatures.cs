/*
 * Holds one immutable set of CPU instruction-set flags together with the processor architecture.
 * Each flag is a plain init-only boolean that callers fill in with an object initializer. As a
 * record struct, two instances are equal only when the architecture and every flag match.
 */
using System.Runtime.InteropServices;

namespace QuareFen.Core.Device;

/// <summary>
/// Being a readonly record struct, it is copied by value, and a changed copy is made with a
/// with-expression.
/// </summary>
public readonly record struct CpuFeatures
{
    public Architecture Architecture { get; init; }
    public bool EmulatedX64OnArm64 { get; init; }
    public bool Cx16 { get; init; }
    public bool Lahf { get; init; }
    public bool Popcnt { get; init; }
    public bool Sse3 { get; init; }
    public bool Ssse3 { get; init; }
    public bool Sse41 { get; init; }
    public bool Sse42 { get; init; }
    public bool Avx { get; init; }
    public bool Avx2 { get; init; }
    public bool Bmi1 { get; init; }
    public bool Bmi2 { get; init; }
    public bool F16c { get; init; }
    public bool Fma { get; init; }
    public bool Lzcnt { get; init; }
    public bool Movbe { get; init; }
    public bool Avx512F { get; init; }
    public bool Avx512Bw { get; init; }
    public bool Avx512Cd { get; init; }
    public bool Avx512Dq { get; init; }
    public bool Avx512Vl { get; init; }
    public bool OsAvx { get; init; }
    public bool OsAvx2 { get; init; }
    public bool OsAvx512 { get; init; }
    public bool ArmLse { get; init; }
    public bool ArmRcpc { get; init; }
    public bool ArmCrc { get; init; }
}
