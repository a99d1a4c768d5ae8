using System.IO;
using System.Linq;
using Xunit;
using static Play;

/// <summary>Parts that nothing started, and slips that gave wrong results.</summary>
public class FixTests
{
    [Fact]
    public void LogoIsDrawnAtTheFirstFrame()
    {
        string o = Run(Folder(), "show CSign; show F01/Rengas").Output;
        string[] lines = o.Split('\n');
        Assert.Contains("position=(100, 10, 250) rotation=(0, 0, 0) scale=(10, 10, 10)", Line(o, "F01"));
        Assert.Equal(5, lines.Count(l => l.StartsWith("F01/F0") && l.Contains("[CSign]")));
        Assert.Equal(3, lines.Count(l => l.StartsWith("F01/Cylinder [CSign]")));
        Assert.Contains("position=(110, 15, 250) rotation=(90, 0, 0)", Line(o, "F01/Rengas"));
    }

    [Fact]
    public void GeniExportInTheDataFolderOpensByItself()
    {
        string o = Run(Folder("export-geni.zip"), "frames 40; show FileSel; show Henkilo").Output;
        Assert.Contains("Canvas enabled=False", Line(o, "FileSel"));
        Assert.Contains("position=(-10, 3, 1920)", Line(o, "2;Matti\\nVirtanen"));
    }

    [Fact]
    public void GeniExportNamedAsTheArgumentOpensByItself()
    {
        string dir = Folder(), zip = Path.Combine(Folder(), "export-geni-2026.zip");
        Zip(zip, "export-Ancestors.ged", Ged);
        string o = Run(dir, "frames 40; show Henkilo; log", zip).Output;
        Assert.True(File.Exists(Path.Combine(dir, "export-Ancestors.ged")));
        Assert.Contains("position=(-10, 3, 1920)", Line(o, "2;Matti\\nVirtanen"));
        Assert.Contains("ZipFilePath:" + zip, o);
    }
}
