/*
 * Build kinds; resource lookup treats a missing key differently in Debug and Release.
 */
namespace QuareFen.Constants.Environment;

public enum BuildType
{
    Debug,
    Release
}
