/*
 * Exercises the program's jobs end to end: each test hands Run a data folder and a script of
 * player commands, then picks the printed state of named objects out of the output with Line and
 * Lines. Tests that need the people built begin with Laid. Number turns one coordinate of a
 * printed triple into a float, so positions can be compared with arithmetic instead of exact text.
 * Where a script shows the same object several times, the index into Lines follows the order of
 * those show commands.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Play;

/// <summary>Each job of the program, from the player's start command.</summary>
public class JobTests
{
    /// <summary>
    /// This prefix builds the people from the folder's file and runs 40 frames before the test's
    /// own clicks and reads.
    /// </summary>
    const string Laid = "start; frames 40; ";

    /// <summary>
    /// Takes the text between key=( and the next ), splits it on comma and space, and parses the
    /// chosen part with the invariant culture: for position=(-10, 3, 1920) and index 2 this gives
    /// 1920. A missing key makes the indexing throw.
    /// </summary>
    static float Number(string line, string key, int index = 0) =>
        float.Parse(line.Split(key + "=(")[1].Split(')')[0].Split(", ")[index], System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void BrowseFolders()
    {
        string dir = Folder("suku.ged");
        // The vanhat subfolder must already exist, since File.WriteAllText does not create
        // directories.
        File.WriteAllText(Path.Combine(dir, "vanhat", "vanha.ged"), Ged);
        string o = Run(dir, "show Dropdown; dir 2; show Dropdown; dir 1; show Dropdown").Output;
        // In the top listing, index 2 is the vanhat subfolder and index 1 is UP, so dir 2 goes
        // down and dir 1 comes back; the order check proves that the list changes in that
        // sequence.
        string top = $"options=[{dir}|UP|vanhat]", sub = $"options=[{dir}/vanhat|UP]";
        Assert.True(o.IndexOf(top) < o.IndexOf(sub) && o.IndexOf(sub) < o.LastIndexOf(top), o);
        Assert.Contains("options=[vanha.ged]", o);
        // Reading only the output after the last top listing checks that the file list is back to
        // suku.ged once the subfolder is left.
        Assert.EndsWith("options=[suku.ged]; FileOption", Line(o.Substring(o.LastIndexOf(top)), "FileSel/FileDropdown"));
    }

    [Fact]
    public void PickZipUnpacksIt()
    {
        string dir = Folder("suku.ged", "suku.zip");
        string[] listed = new DirectoryInfo(dir).GetFiles().Select(f => f.Name).ToArray();
        int zip = Array.IndexOf(listed, "suku.zip");
        // The dropdown value starts at 0 and the stub calls listeners only on a change, so when
        // the zip is first in the list the test picks another file and then 0.
        string o = Run(dir, (zip == 0 ? "file 1; file 0" : "file " + zip) + "; show FileDropdown").Output;
        Assert.Contains("export-Ancestors.ged", Line(o, "FileSel/FileDropdown"));
        Assert.Equal(Ged, File.ReadAllText(Path.Combine(dir, "export-Ancestors.ged")));
    }

    [Fact]
    public void StartBuildsEveryPersonWithALabel()
    {
        string o = Run(Folder("suku.ged"), "start; show Henkilo; show Juho; show FileSel; log").Output;
        // Show Henkilo and show Juho can print the same person line twice, so Distinct leaves one
        // line per person: seven in suku.ged.
        Assert.Equal(7, o.Split("\n").Where(l => l.Contains(" [Henkilo] ")).Distinct().Count());
        Assert.Contains("position=(0, 3, 1950)", Line(o, "0;Anna\\nVirtanen"));
        Assert.Contains("TextMesh \"Juho\\nVirtanen\"", Line(o, "4;Juho\\nVirtanen/GameObject"));
        Assert.Contains("Canvas enabled=False", Line(o, "FileSel"));
        Assert.Contains("Start reading GEDCOM -file", o);
    }

    [Fact]
    public void LayoutPlacesAncestorsBesideTheirChild()
    {
        string o = Run(Folder("suku.ged"), Laid + "show Henkilo; show Juho; show Suku").Output;
        // Index 0 of a position is x: the father must sit left of zero, the mother right of it,
        // and Juho 10 to the left of the mother.
        float father = Number(Line(o, "2;Matti\\nVirtanen"), "position"), mother = Number(Line(o, "3;Liisa\\nKorhonen"), "position");
        Assert.True(father < 0 && mother > 0, o);
        Assert.Equal(mother - 10, Number(Line(o, "4;Juho\\nVirtanen"), "position"));
        Assert.Contains("scale=(0, 0, 0)", Line(o, "6;Pekka\\nVirtanen"));
        Assert.Contains("scale=(10, 12, 10)", Line(o, "4;Juho\\nVirtanen/Cylinder"));
        foreach (string made in new[] { "sukulaisuus2", "Emo", "Isa" })
            Line(o, "SukulaisuusTausta/Sukulaisuudet/" + made);
        Line(o, "SukuLinjaTausta/SukuLinjat/sukulinja1");
    }

    [Fact]
    public void ClickShowsThePerson()
    {
        string o = Run(Folder("suku.ged"), Laid + "click @I4@; show HenkiloTiedot; show Suku").Output;
        Assert.Contains("Canvas enabled=True", Line(o, "HenkiloTiedot"));
        Assert.Contains("Text \"Juho  Virtanen \"", Line(o, "HenkiloTiedot/OtsikkoTausta/Otsikko"));
        Assert.Contains("Birth:   </color><b>1890</b>", Line(o, "HenkiloTiedot/Jasen"));
        Assert.Contains("Image (0.2, 0.35, 0.8, 1)", Line(o, "HenkiloTiedot/OtsikkoTausta"));
        string[] letters = { "F0", "M1", "M2" };
        for (int i = 0; i < 3; i++)
            Assert.Contains($"Text \"{letters[i]}\"", Line(o, $"SukulaisuusTausta/Sukulaisuudet/sukulaisuus{i}/Text"));
        // Juho has two family lines, so the counter shows the first of them as 1/2.
        Assert.Contains("Text \"FMM\"", Line(o, "SukuLinjaTausta/SukuLinjat/sukulinja0/Text"));
        Assert.Contains("Text \"FFM\"", Line(o, "SukuLinjaTausta/SukuLinjat/sukulinja1/Text"));
        Assert.Contains("Text \"<b>1/2</b>\"", Line(o, "SukuLinjaTausta/NaytaSukuLinjat/Text"));
    }

    [Fact]
    public void KinshipAndParentButtonsJumpToTheRelative()
    {
        // There are three jumps in order: the second kinship row from Juho opens Matti, the Emo
        // button from Matti opens Maria, whose id @I5@ the button shows, and the Isa button from
        // Matti opens Juho.
        string o = Run(Folder("suku.ged"), Laid + "click @I4@; button sukulaisuus1; show Otsikko; " +
            "click @I2@; show Emo; button Emo; show Otsikko; click @I2@; button Isa; show Otsikko").Output;
        string[] titles = Lines(o, "HenkiloTiedot/OtsikkoTausta/Otsikko");
        Assert.Contains("\"Matti  Virtanen \"", titles[0]);
        Assert.Contains("TextMesh \"@I5@\"", Line(o, "SukulaisuusTausta/Sukulaisuudet/Emo"));
        Assert.Contains("\"Maria  Laine \"", titles[1]);
        Assert.Contains("\"Juho  Virtanen \"", titles[2]);
    }

    [Fact]
    public void FamilyLineSelectsItAndTheSwitchHidesTheList()
    {
        // The sukulinja1 lines come from show Suku and then from the two show SukuLinja steps, so
        // indexes 1 and 2 give the states after the first and second press of the SukulaisuusLista
        // switch.
        string o = Run(Folder("suku.ged"), Laid + "click @I2@; button sukulinja0; button sukulinja0; click @I4@; button sukulinja1; show Suku; " +
            "button SukulaisuusLista; show SukuLinja; show Jasen; button SukulaisuusLista; show SukuLinja; show Jasen").Output;
        Assert.Contains("Text \"<b>2/2</b>\"", Line(o, "SukuLinjaTausta/NaytaSukuLinjat/Text"));
        Assert.Contains("Text \"F1\"", Line(o, "SukulaisuusTausta/Sukulaisuudet/sukulaisuus1/Text"));
        string[] lines = Lines(o, "SukuLinjaTausta/SukuLinjat/sukulinja1");
        string[] member = Lines(o, "HenkiloTiedot/Jasen");
        // The first press shows the line list and disables the member text; the second press
        // reverses both.
        Assert.Contains("scale=(1, 1, 1)", lines[1]);
        Assert.EndsWith("enabled=False", member[0]);
        Assert.Contains("scale=(0, 0, 0)", lines[2]);
        Assert.EndsWith("enabled=True", member[1]);
    }

    [Fact]
    public void MainMenuEntries()
    {
        // This is the name of the tube between Anna and Matti, used to see whether connections are
        // shown.
        const string tube = "0;Anna\\nVirtanen-2;Matti\\nVirtanen";
        var (o, code) = Run(Folder("suku.ged"), Laid + "menu Show connections; show Side; show Menu; menu Disconnect; show Side; show Menu; " +
            "menu Show all connections; show Side; show Menu; menu Disconnect all; show Menu; " +
            "menu Orthographic; show Main Camera; show Menu; menu Perspective; show Main Camera; menu Settings; show SettingsPanel; menu CLOSE; show Menu");
        string[] tubes = Lines(o, tube);
        string[] menus = Lines(o, "Menu");
        string[] cameras = Lines(o, "Main Camera");
        Assert.DoesNotContain("scale=(0, 0, 0)", tubes[0]);
        // A chosen entry turns into its opposite and the other connection entry is left blank, so
        // the menu offers only the way back.
        Assert.EndsWith("options=[Menu|Disconnect||Orthographic|Settings|CLOSE]; Menu", menus[0]);
        Assert.Contains("scale=(0, 0, 0)", tubes[1]);
        Assert.EndsWith("options=[Menu|Show connections|Show all connections|Orthographic|Settings|CLOSE]; Menu", menus[1]);
        Assert.DoesNotContain("scale=(0, 0, 0)", tubes[2]);
        Line(o, "3;Liisa\\nKorhonen-4;Juho\\nVirtanen");
        Assert.EndsWith("options=[Menu||Disconnect all|Orthographic|Settings|CLOSE]; Menu", menus[2]);
        // Disconnect all brings the menu back to the same options as after Disconnect.
        Assert.Equal(menus[1], menus[3]);
        Assert.Contains("position=(0, 200, 1700)", cameras[0]);
        Assert.Contains("orthographic=True size=400", cameras[0]);
        Assert.Contains("Perspective|Settings", menus[4]);
        Assert.Contains("position=(0, 100, 1900) rotation=(70, 180, 0)", cameras[1]);
        Assert.Contains("orthographic=False", cameras[1]);
        Assert.Contains("scale=(1, 1, 1)", Line(o, "SettingsPanel"));
        // CLOSE leaves no Menu line for the last show, so five are printed, and the run ends with
        // code 1.
        Assert.Equal(5, menus.Length);
        Assert.Equal(1, code);
    }

    [Fact]
    public void SetColourEditsTheClickedMaterial()
    {
        // Set color followed by a click on Matti edits his material M; the sliders and typed
        // values change the cylinder, FontEdit moves on to the label material M_TEXT, and a click
        // on Vuosisata edits that object's material instead.
        var (o, code) = Run(Folder("suku.ged"), Laid + "settings Set color; click @I2@; show Editointi; show Hex; " +
            "slide RED 255; type GREEN 0; show 2;Matti\\nVirtanen/Cylinder; hex 00FF00; show 2;Matti\\nVirtanen/Cylinder; " +
            "button FontEdit; slide RED 255; frames 1; show Editointi; show 2;Matti\\nVirtanen/GameObject; " +
            "click Vuosisata; show Editointi; show VS; settings Exit settings; show SettingsPanel; settings Save settings; show Menu");
        string[] heads = Lines(o, "SettingsPanel/EditointiOtsikko");
        string[] cylinders = Lines(o, "2;Matti\\nVirtanen/Cylinder");
        Assert.Contains("scale=(1, 1, 1)", Line(o, "SettingsPanel/EditointiTausta"));
        Assert.Contains("Text \"M\"", heads[0]);
        Assert.Contains("InputField \"598CE5\"", Line(o, "SettingsPanel/EditointiTausta/Hex"));
        Assert.Contains("MeshRenderer M (1, 0, 0.9, 1)", cylinders[0]);
        // Typing the hex 00FF00 replaces the slider colour in one step.
        Assert.Contains("MeshRenderer M (0, 1, 0, 1)", cylinders[1]);
        Assert.Contains("Text \"M_TEXT\"", heads[1]);
        Assert.Contains("TextMesh \"Matti\\nVirtanen\" (1, 0.35, 0.8, 1)", Line(o, "2;Matti\\nVirtanen/GameObject"));
        Assert.Contains("Text \"Vuosisata\"", heads[2]);
        Assert.Contains("MeshRenderer Vuosisata", Line(o, "VS"));
        Assert.Contains("scale=(0, 0, 0)", Line(o, "SettingsPanel"));
        // After Save settings no Menu line is printed at all, and the run ends with code 1, as
        // after CLOSE in the menu test.
        Assert.Equal(1, code);
        Assert.DoesNotContain("Menu [", o);
    }

    [Fact]
    public void MainCameraFollowsMouseAndTouchButNotWhileEditing()
    {
        string o = Run(Folder(), "drag 10 0; show Main Camera; frames 12; drag 10 0 ctrl; show Main Camera; " +
            "scroll 0.1; show Main Camera; pinch 20; show Main Camera; swipe 10 5; show Main Camera; " +
            "settings Set color; drag 10 0; scroll 0.1; show Main Camera").Output;
        // The camera states come in this order: after a plain drag, after a drag with ctrl, after
        // scrolling, after pinching, after a swipe, and after a drag and a scroll while Set color
        // is on.
        string[] c = Lines(o, "Main Camera");
        Assert.Contains("position=(50, 100, 1900)", c[0]);
        // Holding ctrl while dragging changes the third rotation angle.
        Assert.NotEqual(Number(c[0], "rotation", 2), Number(c[1], "rotation", 2));
        Assert.Equal(95, Number(c[2], "position", 1));
        Assert.Contains("fov=72", c[3]);
        Assert.NotEqual(Number(c[3], "position"), Number(c[4], "position"));
        // While colours are being edited, drag and scroll leave the camera unchanged.
        Assert.Equal(c[4], c[5]);
    }

    [Fact]
    public void FingerCameraAndMouseLook()
    {
        string o = Run(Folder(), "pinch 30; show SormiZoom; canvas Logging off; swipe 10 0; show SormiZoom; " +
            "hold 600 400; show Rengas; pinch 30; show SormiZoom; mouse 10 0; show MouseLook").Output;
        string[] c = Lines(o, "SormiZoom");
        // The first pinch, made before Logging off, leaves SormiZoom at the origin with a field of
        // view of 60; the same pinch after it gives 78.
        Assert.Contains("position=(0, 0, 0)", c[0]);
        Assert.Contains("fov=60", c[0]);
        Assert.NotEqual(0, Number(c[1], "position", 1));
        // hold puts the Rengas child of the main camera at a non-zero depth.
        Assert.NotEqual(0, Number(Line(o, "Main Camera/Rengas"), "position", 2));
        Assert.Contains("fov=78", c[2]);
        Assert.Contains("rotation=(0, 15, 0)", Line(o, "MouseLook"));
    }

    [Fact]
    public void HarmlessMistakesAreLogged()
    {
        // FF is not a full colour, so the hex field shows ERROR and a SilderInputFields line is
        // logged; moving the blue slider then writes a valid hex back from the sliders.
        string o = Run(Folder("suku.ged"), Laid + "settings Set color; click @I2@; hex FF; show Hex; log; " +
            "slide BLUE 0; show Hex; show 2;Matti\\nVirtanen/Cylinder").Output;
        string[] hex = Lines(o, "SettingsPanel/EditointiTausta/Hex");
        Assert.Contains("InputField \"ERROR\"", hex[0]);
        Assert.Contains("SilderInputFields:FFFFFFInputChanged", o);
        Assert.Contains("InputField \"FF8C00\"", hex[1]);
        Assert.Contains("MeshRenderer M (1, 0.55, 0, 1)", Line(o, "2;Matti\\nVirtanen/Cylinder"));
        // A second run uses an empty folder: start builds no people, and the log shows the
        // folder's name followed by an empty line.
        string empty = Folder();
        o = Run(empty, "start; show Henkilo; log").Output;
        Assert.DoesNotContain("[Henkilo]", o);
        Assert.Contains(Path.GetFileName(empty) + "\n\n", o);
    }
}
