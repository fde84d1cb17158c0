using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// Finds an assembly that is already loaded in this domain by its full or simple name; null when
/// none is, so AssemblyResolver falls back to Assembly.Load.
/// </summary>
internal static class AssemblyLoader
{
    internal static Assembly TryLoad(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == name || a.GetName().Name == name);
    }
}
