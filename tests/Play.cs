using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

/// <summary>Runs the player (the program's start) in a process of its own, as the README does.</summary>
static class Play
{
    /// <summary>
    /// Anna (root) and her brother Pekka; their parents Matti and Liisa are half-siblings, both
    /// children of Juho, so Juho has two family lines. Maria, Matti's mother, has no birth date and
    /// is the second INDI; Juho, the oldest, has no parents recorded.
    /// </summary>
    public const string Ged = @"0 HEAD
1 CHAR UTF-8
0 @I1@ INDI
1 NAME Anna /Virtanen/
2 GIVN Anna
2 SURN Virtanen
1 SEX F
1 BIRT
2 DATE 12 MAR 1950
2 CITY Helsinki
0 @I5@ INDI
1 NAME Maria /Laine/
1 SEX F
0 @I2@ INDI
1 NAME Matti /Virtanen/
1 SEX M
1 BIRT
2 DATE 1920
0 @I3@ INDI
1 NAME Liisa /Korhonen/
1 SEX F
1 BIRT
2 DATE 1925
1 DEAT
2 DATE 1990
0 @I4@ INDI
1 NAME Juho /Virtanen/
1 SEX M
1 BIRT
2 DATE 1890
0 @I7@ INDI
1 NAME Tyyne /Nieminen/
1 SEX F
1 BIRT
2 DATE 1898
0 @I8@ INDI
1 NAME Pekka /Virtanen/
1 SEX M
1 BIRT
2 DATE 1952
0 @F1@ FAM
1 HUSB @I2@
1 WIFE @I3@
1 CHIL @I1@
1 CHIL @I8@
0 @F2@ FAM
1 HUSB @I4@
1 WIFE @I5@
1 CHIL @I2@
0 @F3@ FAM
1 HUSB @I4@
1 WIFE @I7@
1 CHIL @I3@
0 TRLR
";

    /// <summary>A new folder for persistentDataPath holding a subfolder and the given files.</summary>
    public static string Folder(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "sukupuu-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "vanhat"));
        foreach (string file in files)
        {
            if (file.EndsWith(".zip")) Zip(Path.Combine(dir, file), "export-Ancestors.ged", Ged);
            else File.WriteAllText(Path.Combine(dir, file), Ged);
        }
        return dir;
    }

    public static void Zip(string path, string entry, string content)
    {
        using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
        using StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open());
        writer.Write(content);
    }

    /// <summary>The player's output and exit code for these commands.</summary>
    public static (string Output, int ExitCode) Run(string folder, string commands, string argument = null)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        info.ArgumentList.Add(typeof(Player.Program).Assembly.Location);
        if (argument != null) info.ArgumentList.Add(argument);
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = folder;
        using Process p = Process.Start(info);
        var errors = new StringBuilder();
        p.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
        p.BeginErrorReadLine();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return (output + errors, p.ExitCode);
    }

    /// <summary>The show lines of the object at this path (name after its parents' names), in order.</summary>
    public static string[] Lines(string output, string path) =>
        output.Split('\n').Where(l => l.StartsWith(path + " [")).ToArray();

    public static string Line(string output, string path) =>
        Lines(output, path).FirstOrDefault() ?? throw new Exception("no " + path + " in\n" + output);
}
