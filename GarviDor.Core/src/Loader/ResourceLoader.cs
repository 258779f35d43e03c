/*
 * Finds embedded resources in this assembly by file-name suffix and opens them as streams; the
 * assembly and its resource name list are loaded once, on the first lookup.
 */
namespace GarviDor.Core.Loader
{
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public static class ResourceLoader
    {
        internal static string[] Names { get; set; }

        internal static Assembly Assembly { get; set; }

        public static Stream GetObject(string fileName)
        {
            var resourcePath = GetObjectPath(fileName);
            if (string.IsNullOrEmpty(resourcePath))
            {
                return null;
            }

            return Assembly.GetManifestResourceStream(resourcePath);
        }

        public static string GetObjectPath(string fileName)
        {
            if (Assembly == null)
            {
                Assembly = typeof(ResourceLoader).GetTypeInfo().Assembly;
                Names = Assembly.GetManifestResourceNames();
            }

            // The match is a case-insensitive suffix test and the first hit wins, so "a.json" also
            // matches "data.json"; no match gives null, which GetObject passes on as null.
            return Names.FirstOrDefault(x => x.EndsWith(fileName, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
