// Stand-in for the maker's Gnerx assembly helpers, written from how the editor calls them.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Gnerx.Tools.Assembly
{
    using Assembly = System.Reflection.Assembly;

    /// <summary>What <see cref="GAssemblyHelper.GetAttribute"/> reads.</summary>
    public enum GAssemblyAttributeType
    {
        /// <summary>AssemblyCompanyAttribute.</summary>
        Author,
        /// <summary>The assembly version.</summary>
        Version
    }

    /// <summary>Assembly loading, attributes and embedded resources.</summary>
    public static class GAssemblyHelper
    {
        /// <summary>Loads an assembly from a file; null on failure.</summary>
        public static Assembly Load(string path)
        {
            try
            {
                return Assembly.LoadFrom(path);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>The attribute text; "" when the assembly is null or has none.</summary>
        public static string GetAttribute(Assembly assembly, GAssemblyAttributeType type)
        {
            if (assembly == null)
                return string.Empty;
            if (type == GAssemblyAttributeType.Version)
                return assembly.GetName().Version?.ToString() ?? string.Empty;
            return assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;
        }

        /// <summary>
        /// File names of the resources embedded from a folder: a manifest name
        /// "&lt;anything&gt;.Templates.page.html" gives "page.html" for the folder "Templates".
        /// </summary>
        public static IEnumerable<string> ListResourcesFromDirectory(Assembly assembly, string directory)
        {
            List<string> names = new List<string>();
            if (assembly == null || string.IsNullOrEmpty(directory))
                return names;
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                string name = "." + resource;
                int index = name.IndexOf("." + directory + ".", System.StringComparison.Ordinal);
                if (index >= 0)
                    names.Add(name.Substring(index + directory.Length + 2));
            }
            return names;
        }

        /// <summary>The text of an embedded resource of a folder; null when it is missing.</summary>
        public static string GetTextResource(Assembly assembly, string directory, string fileName)
        {
            if (assembly == null || string.IsNullOrEmpty(fileName))
                return null;
            string suffix = "." + directory + "." + fileName;
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (("." + resource).EndsWith(suffix, System.StringComparison.Ordinal))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(resource))
                    using (StreamReader reader = new StreamReader(stream, true))
                        return reader.ReadToEnd();
                }
            }
            return null;
        }
    }
}
