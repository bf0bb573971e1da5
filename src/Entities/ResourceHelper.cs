/*
 * Copies an embedded resource into a new temporary file and returns its path; the resource must
 * exist, and the caller must delete the file.
 */
using System.IO;
using System.Reflection;

namespace AttestatDocsGen.Entities;

public static class ResourceHelper
{
    public static string CopyResourceToTempFile(string resourceName)
    {
        var tempFileName = Path.GetTempFileName();
        using (var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        using (var fileStream = File.OpenWrite(tempFileName))
        {
            resourceStream.CopyTo(fileStream);
        }

        return tempFileName;
    }
}
