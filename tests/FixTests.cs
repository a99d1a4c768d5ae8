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

    [Fact]
    public void UndatedParentNumberOneLands30BeforeHerChild()
    {
        string o = Run(Folder("suku.ged"), "start; frames 40; show Maria").Output;
        Assert.Contains("position=(0, 3, 1890)", Line(o, "1;Maria\\nLaine"));
    }

    [Fact]
    public void PickedFontReachesEveryLabel()
    {
        string o = Run(Folder("suku.ged"), "start; gui DejaVu Sans; show Teksti").Output;
        string[] labels = o.Split('\n').Where(l => l.Contains("[Teksti]")).ToArray();
        Assert.Equal(7, labels.Length);
        Assert.All(labels, l => Assert.Contains("MeshRenderer DejaVu Sans", l));
        Assert.All(labels, l => Assert.EndsWith("font=DejaVu Sans", l));
    }

    [Fact]
    public void NoParentButtonsForAPersonWithoutParents()
    {
        string o = Run(Folder("suku.ged"), "start; frames 40; click @I4@; show Emo; show Isa").Output;
        Assert.EndsWith("enabled=False; TextMesh \"\" (1, 1, 1, 1) font=none; EtsiYksilo; NaytaYksilo", Line(o, "SukulaisuusTausta/Sukulaisuudet/Emo"));
        Assert.EndsWith("enabled=False; TextMesh \"\" (1, 1, 1, 1) font=none; EtsiYksilo; NaytaYksilo", Line(o, "SukulaisuusTausta/Sukulaisuudet/Isa"));
    }
}
