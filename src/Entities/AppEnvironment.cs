using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Avalonia.Media.Imaging;
using AttestatDocsGen.Enums;

namespace AttestatDocsGen.Entities
{
    static class AppEnvironment
    {
        public static AppMode GetMode()
        {
            // The mode comes from the AssemblyMetadata entry keyed "AppMode", and a missing entry
            // or an empty value falls back to PPE below.
            var paramValue = Assembly.GetExecutingAssembly().GetCustomAttributes<AssemblyMetadataAttribute>()?.FirstOrDefault(a => a.Key == "AppMode")?.Value;
            if (string.IsNullOrEmpty(paramValue))
            {
                return AppMode.PPE;
            }

            // The value must equal the name of exactly one AppMode member; any other text makes
            // Single throw.
            return Enum.GetValues<AppMode>().Single(m => m.ToString() == paramValue);
        }

        public static string GetProductName() => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>().Product;

        public static string GetCompanyName() => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCompanyAttribute>().Company;

        public static string GetCopyright() => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;

        public static string GetVersion() => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>().Version;

        public static Bitmap GetLogo()
        {
            // The first resource whose name ends in ".logo.png" is used; if there is none, the
            // method returns null.
            var logoResourceName = Assembly.GetExecutingAssembly().GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(".logo.png"));

            Stream logoStream = null;
            if (!string.IsNullOrEmpty(logoResourceName))
            {
                // The resource is copied into memory and rewound, so the Bitmap reads an open
                // stream after the resource stream has been disposed.
                logoStream = new MemoryStream();
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(logoResourceName))
                {
                    stream.CopyTo(logoStream);
                    logoStream.Position = 0;
                }
            }

            if (logoStream == null)
            {
                return null;
            }

            return new Bitmap(logoStream);
        }
    }
}
