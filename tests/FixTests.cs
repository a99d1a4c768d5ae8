/*
 * Each test hands Run a data folder and a script of player commands, then reads the printed state
 * lines of named scene objects and checks them. The input is a prepared folder, a zip given as the
 * program argument, or a GEDCOM text that the test writes itself so that the family tree is exact.
 * Assertions compare the positions, label texts, counts, fonts and enabled flags that the steps
 * leave behind.
 */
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
        // The folder is empty and the script has no start, so only objects present from the first
        // frame are printed; the logo F01 must already stand at its set position, rotation and
        // scale.
        string o = Run(Folder(), "show CSign; show F01/Rengas").Output;
        string[] lines = o.Split('\n');
        Assert.Contains("position=(100, 10, 250) rotation=(0, 0, 0) scale=(10, 10, 10)", Line(o, "F01"));
        // Five children whose names begin with F0 and three cylinders carry the CSign tag; a
        // missing or extra part changes these counts.
        Assert.Equal(5, lines.Count(l => l.StartsWith("F01/F0") && l.Contains("[CSign]")));
        Assert.Equal(3, lines.Count(l => l.StartsWith("F01/Cylinder [CSign]")));
        Assert.Contains("position=(110, 15, 250) rotation=(90, 0, 0)", Line(o, "F01/Rengas"));
    }

    [Fact]
    public void GeniExportInTheDataFolderOpensByItself()
    {
        // There is no start command: after 40 frames the export found in the folder is open
        // without being picked, as the disabled FileSel canvas and the placed Matti label show.
        string o = Run(Folder("export-geni.zip"), "frames 40; show FileSel; show Henkilo").Output;
        Assert.Contains("Canvas enabled=False", Line(o, "FileSel"));
        Assert.Contains("position=(-10, 3, 1920)", Line(o, "2;Matti\\nVirtanen"));
    }

    [Fact]
    public void GeniExportNamedAsTheArgumentOpensByItself()
    {
        // The zip lies in a second folder, under a different name, and is given as the program
        // argument; the GEDCOM inside must be unpacked into dir, not beside the zip, and the log
        // must name the zip's full path.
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
        // Maria, the undated mother of Matti, is expected at z 1890, 30 before her child, who
        // therefore stands at 1920.
        string o = Run(Folder("suku.ged"), "start; frames 40; show Maria").Output;
        Assert.Contains("position=(0, 3, 1890)", Line(o, "1;Maria\\nLaine"));
    }

    [Fact]
    public void PickedFontReachesEveryLabel()
    {
        string o = Run(Folder("suku.ged"), "start; gui DejaVu Sans; show Teksti").Output;
        // There are seven labels, one for each person that start builds from suku.ged, and each
        // must carry the picked font both in its renderer and in its text mesh.
        string[] labels = o.Split('\n').Where(l => l.Contains("[Teksti]")).ToArray();
        Assert.Equal(7, labels.Length);
        Assert.All(labels, l => Assert.Contains("MeshRenderer DejaVu Sans", l));
        Assert.All(labels, l => Assert.EndsWith("font=DejaVu Sans", l));
    }

    [Fact]
    public void NoParentButtonsForAPersonWithoutParents()
    {
        // Juho (@I4@) is expected to have no parents in suku.ged, so both parent buttons must be
        // disabled, with empty text and no font.
        string o = Run(Folder("suku.ged"), "start; frames 40; click @I4@; show Emo; show Isa").Output;
        Assert.EndsWith("enabled=False; TextMesh \"\" (1, 1, 1, 1) font=none; EtsiYksilo; NaytaYksilo", Line(o, "SukulaisuusTausta/Sukulaisuudet/Emo"));
        Assert.EndsWith("enabled=False; TextMesh \"\" (1, 1, 1, 1) font=none; EtsiYksilo; NaytaYksilo", Line(o, "SukulaisuusTausta/Sukulaisuudet/Isa"));
    }

    [Fact]
    public void LastPersonOfTheFileIsFoundAsAParent()
    {
        // Six people reach three generations back from Anna: Kalle (I6) is the father of both Juho
        // and Saara and is written last among the INDI records, so two lines lead from Anna to
        // him.
        string dir = Folder(), ged = "0 HEAD\n";
        string[] people = { "I1 Anna F 1950", "I2 Matti M 1920", "I3 Liisa F 1925", "I4 Juho M 1890", "I5 Saara F 1895", "I6 Kalle M 1860" };
        foreach (string[] p in people.Select(p => p.Split(' ')))
            ged += $"0 @{p[0]}@ INDI\n1 NAME {p[1]} /Suku/\n1 SEX {p[2]}\n1 BIRT\n2 DATE {p[3]}\n";
        ged += "0 @F1@ FAM\n1 HUSB @I2@\n1 WIFE @I3@\n1 CHIL @I1@\n0 @F2@ FAM\n1 HUSB @I4@\n1 CHIL @I2@\n" +
            "0 @F3@ FAM\n1 WIFE @I5@\n1 CHIL @I3@\n0 @F4@ FAM\n1 HUSB @I6@\n1 CHIL @I4@\n1 CHIL @I5@\n0 TRLR\n";
        File.WriteAllText(Path.Combine(dir, "suku.ged"), ged);
        string o = Run(dir, "start; frames 40; click @I6@; show SukuLinjat").Output;
        // Each line text lists the sexes from Anna to the clicked person: Anna F, Matti M, Juho M
        // and Kalle M give FMMM, while Anna, Liisa and Saara (all F) followed by Kalle (M) give
        // FFFM.
        Assert.Contains("Text \"FMMM\"", Line(o, "SukuLinjaTausta/SukuLinjat/sukulinja0/Text"));
        Assert.Contains("Text \"FFFM\"", Line(o, "SukuLinjaTausta/SukuLinjat/sukulinja1/Text"));
    }

    [Fact]
    public void TheOnlyPersonOfAFileHasTheRootLine()
    {
        string dir = Folder();
        // A single INDI with no FAM record leaves a tree of one person, so the counter reads 1/1
        // and no log line names NaytaYksilo with AvaaUusiNaytto.
        File.WriteAllText(Path.Combine(dir, "suku.ged"), "0 HEAD\n0 @I1@ INDI\n1 NAME Anna /Suku/\n1 SEX F\n0 TRLR\n");
        string o = Run(dir, "start; frames 40; click @I1@; show NaytaSukuLinjat; log").Output;
        Assert.Contains("Text \"<b>1/1</b>\"", Line(o, "SukuLinjaTausta/NaytaSukuLinjat/Text"));
        Assert.DoesNotContain("NaytaYksilo AvaaUusiNaytto", o);
    }

    [Fact]
    public void PlacementStepsBackWithoutLinkingAGrandparentToAGrandchild()
    {
        // Five full generations: person k has father 2k+1 and mother 2k+2.
        string dir = Folder(), ged = "0 HEAD\n";
        // Families F0 to F30 cover persons 0 to 30, so persons 31 to 62 have no parents; for k =
        // 20 the parents are 41 and 42, and odd numbers are men.
        for (int k = 0; k < 63; k++)
            ged += $"0 @I{k}@ INDI\n1 NAME P{k}\n1 SEX {(k % 2 == 1 ? "M" : "F")}\n" +
                (k < 31 ? $"0 @F{k}@ FAM\n1 HUSB @I{2 * k + 1}@\n1 WIFE @I{2 * k + 2}@\n1 CHIL @I{k}@\n" : "");
        File.WriteAllText(Path.Combine(dir, "suku.ged"), ged + "0 TRLR\n");
        string o = Run(dir, "start; frames 100; show Side").Output;
        // Person 42 is the mother of 20, and 20 (2 × 9 + 2) is the mother of 9, so a Side tube
        // from 20 to 42 is expected; one from 9 to 42 would link a grandchild straight to a
        // grandparent.
        Assert.Contains("20;P20-42;P42 [Side]", o);
        Assert.DoesNotContain("9;P9-42;P42 [Side]", o);
    }
}
