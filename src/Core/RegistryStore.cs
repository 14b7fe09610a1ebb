/*
 * Reads and writes single Windows registry values under a given hive, sub-key and registry view.
 * TryReadRegistry wraps ReadRegistryCore and turns any exception into a logged error and a false
 * result, so callers only branch on the returned flag.
 */
using Microsoft.Win32;
using QuareFen.Logging;
using System;

namespace QuareFen.Core;

public class RegistryStore
{
    public static bool TryReadRegistry<T>(RegistryHive hive, string registrySubKey, string registryName, out T result, RegistryView view = RegistryView.Default)
    {
        try
        {
            // Exceptions from opening keys and from the cast inside ReadRegistryCore both end up
            // in the catch below.
            return ReadRegistryCore(hive, registrySubKey, registryName, out result, view);
        }
        catch (Exception ex)
        {
            Log.WriteError(nameof(RegistryStore), $"Failed reading {registryName} registry from {view} registry view. Exception: {ex}");
            result = default;
            return false;
        }
    }

    public static bool TryWriteRegistry(RegistryHive hive, string registrySubKey, string registryName, object value, RegistryView view = RegistryView.Default)
    {
        var success = false;

        try
        {
            // The view picks which registry view to open, and Default uses the one that matches
            // the running process.
            using var baseKey = RegistryKey.OpenBaseKey(hive, view);
            // CreateSubKey opens the sub-key, or creates the whole path first when it is missing.
            using var subKey = baseKey.CreateSubKey(registrySubKey);
            subKey.SetValue(registryName, value);
            success = true;
        }
        catch (Exception ex)
        {
            success = false;
            Log.WriteError(nameof(RegistryStore), $"Failed Writing {registryName} registry with value {value}. Exception: {ex}");
        }

        return success;
    }

    private static bool ReadRegistryCore<T>(RegistryHive hive, string registrySubKey, string registryName, out T result, RegistryView view = RegistryView.Default)
    {
        using var baseKey = RegistryKey.OpenBaseKey(hive, view);
        // OpenSubKey returns null for a missing key, so the null-conditional call yields null and
        // the read reports false.
        using var subKey = baseKey.OpenSubKey(registrySubKey);
        var regValue = subKey?.GetValue(registryName);

        if (regValue is not null)
        {
            // This is an unboxing cast, so T must match the stored type: a DWORD comes back as
            // int, and reading it as long throws InvalidCastException.
            result = (T)regValue;
            return true;
        }

        result = default;
        return false;
    }
}
