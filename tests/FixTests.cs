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
}
