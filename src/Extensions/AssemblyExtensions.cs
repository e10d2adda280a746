/*
 * Reflection helpers for scanning assemblies: one checks whether an assembly sits under the
 * BepInEx plugins path, the other lists the types it can load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class AssemblyExtensions
    {
        public static bool IsLocatedInPluginsFolder(this Assembly assembly)
        {
            if (assembly == null)
            {
                return false;
            }

            // Dynamic assemblies have no file on disk, so their Location is not compared with a
            // path.
            if (assembly.IsDynamic)
            {
                return false;
            }

            return assembly.Location.StartsWith(Paths.PluginPath, StringComparison.OrdinalIgnoreCase);
        }

        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            if (assembly == null)
            {
                return Array.Empty<Type>();
            }

            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // On partial failure, the exception's Types array holds null for each type that
                // failed to load, and those entries are dropped.
                return ex.Types.Where(type => type != null);
            }
        }
    }
}
