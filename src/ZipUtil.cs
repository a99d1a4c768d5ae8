/*
 * Extracts and creates zip archives with Ionic.Zip. Unzip checks every entry before writing
 * anything, so an archive with even one entry outside the target folder throws and extracts
 * nothing. Otherwise all entries are written, replacing existing files.
 */
using Ionic.Zip;
using System;
using System.IO;
using UnityEngine;

public class ZipUtil
{
    public static void Unzip(string zipFilePath, string location)
    {
        using (ZipFile zip = ZipFile.Read(zipFilePath))
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(location) ? "." : location);
            foreach (ZipEntry entry in zip)
            {
                if (!IsInsideFolder(baseDir, entry.FileName))
                {
                    throw new IOException("Zip entry is outside the extraction folder: " + entry.FileName);
                }
            }
            zip.ExtractAll(location , ExtractExistingFileAction.OverwriteSilently);
        }
    }

    private static bool IsInsideFolder(string baseDir, string entryName)
    {
        // The trailing separator stops a sibling folder such as "/data/app2" from passing as
        // inside "/data/app".
        string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) || baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString())
            ? baseDir
            : baseDir + Path.DirectorySeparatorChar;
        // Resolving the combined path folds "..": entry "../x.ged" under "/data/app" becomes
        // "/data/x.ged", which fails the check. The folder itself also counts as inside.
        string target = Path.GetFullPath(Path.Combine(baseDir, entryName));
        return target.StartsWith(prefix, StringComparison.Ordinal)
            || string.Equals(target.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                             baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                             StringComparison.Ordinal);
    }
    public static void Zip(string zipFileName, params string[] files)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(zipFileName)));
        using (ZipFile zip = new ZipFile())
        {
            foreach (string item in files)
            {
                // An empty archive path puts each file at the archive root under its bare name.
                zip.AddFile(item, "");
            }
            zip.Save(zipFileName);
        }
    }
}
