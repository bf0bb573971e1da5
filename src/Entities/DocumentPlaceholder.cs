/*
 * Loads the fill-in tags for a work mode and stores the user's values for them. Codes and titles
 * come from an embedded "Tags.txt" resource of that mode. Values come from a per-user file with
 * one "tag value" per line. Get joins the two by tag, and Save writes back only non-empty values,
 * so a cleared value leaves the file and reads back as empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace AttestatDocsGen.Entities;

public class DocumentPlaceholder
{
    public string Tag { get; set; }

    public string Title { get; set; }

    public string Value { get; set; }

    public static List<DocumentPlaceholder> Get(string mode)
    {
        var descriptions = GetTagsDescription(mode);
        // With no values file yet, every placeholder starts empty.
        var values = File.Exists(GetTagsValuesFileName(mode)) ? File.ReadAllLines(GetTagsValuesFileName(mode)) : new string[0];
        var valuesDict = new Dictionary<string, string>();
        foreach (var valueLine in values)
        {
            // Each line is split at its first space, with the tag before it and the value after
            // it, so values may contain spaces; a repeated tag makes Dictionary.Add throw.
            var idx = valueLine.IndexOf(' ');
            valuesDict.Add(valueLine.Substring(0, idx), valueLine.Substring(idx + 1));
        }
        var placeholders = new List<DocumentPlaceholder>();
        // Only tags described in the resource become placeholders, and stored values for any other
        // tags are ignored.
        foreach (var description in descriptions)
        {
            placeholders.Add(new DocumentPlaceholder()
            {
                Tag = description.Key,
                Title = description.Value,
                Value = valuesDict.ContainsKey(description.Key) ? valuesDict[description.Key] : string.Empty
            });
        }
        return placeholders;
    }

    public static void Save(IEnumerable<DocumentPlaceholder> placeholders, string mode)
    {
        var lines = new List<string>();
        foreach (var placeholder in placeholders)
        {
            if (!string.IsNullOrEmpty(placeholder.Value))
            {
                lines.Add($"{placeholder.Tag} {placeholder.Value}");
            }
        }
        File.WriteAllLines(GetTagsValuesFileName(mode), lines.ToArray());
    }

    protected static string GetTagsValuesFileName(string mode)
    {
        // The folder is created on first use, so both reading and writing can use the path without
        // checking it.
        var saveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AttestatDocsGen");
        if (!Directory.Exists(saveDir))
        {
            Directory.CreateDirectory(saveDir);
        }

        return Path.Combine(saveDir, $"TagsValues{mode}.cfg");
    }

    protected static IDictionary<string, string> GetTagsDescription(string mode)
    {
        foreach (var resourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames())
        {
            // The first resource containing both ".{mode}." and "Tags.txt" is used; for mode PPE,
            // a name such as "X.PPE.Tags.txt" matches.
            if (resourceName.Contains($".{mode}.") && resourceName.Contains("Tags.txt"))
            {
                var fileName = ResourceHelper.CopyResourceToTempFile(resourceName);
                try
                {
                    var lines = File.ReadAllLines(fileName);
                    IDictionary<string, string> descriptions = new Dictionary<string, string>();
                    foreach (var line in lines)
                    {
                        // The tag runs up to and including the second '%', and the trimmed rest is
                        // the title: "%NAME% Full name" gives tag "%NAME%" and title "Full name".
                        // A line with fewer than two '%' throws.
                        var idx = line.IndexOf('%');
                        if (idx < 0)
                        {
                            throw new Exception($"Некорректная конфигурация тега: {line}");
                        }
                        idx = line.IndexOf('%', idx + 1);
                        if (idx < 0)
                        {
                            throw new Exception($"Некорректная конфигурация тега: {line}");
                        }
                        descriptions.Add(line.Substring(0, idx + 1), line.Substring(idx + 1).Trim());
                    }

                    return descriptions;
                }
                finally
                {
                    // The temporary copy is deleted whether parsing succeeds or throws.
                    File.Delete(fileName);
                }
            }
        }
        throw new Exception($"Не найдено описание тегов для {mode}");
    }
}
