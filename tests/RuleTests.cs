/*
 * Checks the rules the rest rests on: how Yksilo fills its fields from GEDCOM tag and value pairs
 * given in order, how ZipUtil.Unzip treats an entry whose path leaves the target folder, and how
 * LataaTiedosto.Tuo picks between a local copy and a download. The fetch test sets
 * UNITY_PERSISTENT_DATA_PATH in this process and calls Player.Scene.Build before any fetch, and it
 * uses temp folders made by Play.Folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on: GEDCOM lines, unzipping, fetching files.</summary>
public class RuleTests
{
    /// <summary>
    /// Each line is split at its first space into tag and value, so "BIRT" alone passes an empty
    /// value; lines reach Aseta in order, which lets a DATE or CITY attach to the event tag before
    /// it.
    /// </summary>
    static Yksilo Person(params string[] lines)
    {
        Yksilo person = new GameObject("GameObject").AddComponent<Yksilo>();
        foreach (string line in lines)
        {
            string[] parts = line.Split(' ', 2);
            person.Aseta(parts[0], parts.Length > 1 ? parts[1] : "");
        }
        return person;
    }

    [Fact]
    public void NameGivesTheLabelAndTheNameParts()
    {
        Yksilo p = Person("NAME Anna Maria /Virtanen/", "GIVN Anna Maria", "SURN Virtanen", "_MAR Laine", "SEX F");
        // The expected label keeps only the first given name: "Anna Maria /Virtanen/" gives
        // "Anna\nVirtanen".
        Assert.Equal("Anna\nVirtanen", p.Nayttonimi);
        Assert.Equal(("Anna Maria", "Virtanen", "Laine", "F"), (p.Etunimet, p.Omasukunimi, p.Aviosukunimi, p.Sukupuoli));
        Assert.Equal("Pekka", Person("NAME Pekka").Nayttonimi);
        Assert.Equal("", Person("NAME").Nayttonimi);
    }

    [Fact]
    public void BirthDateGivesTheYear()
    {
        // A second DATE under the same BIRT is expected to leave 1950 in place.
        Yksilo p = Person("BIRT", "DATE 12 MAR 1950", "DATE 1 JAN 1960");
        Assert.Equal((1950f, "12 MAR 1950"), (p.BirtDateYear, p.Syntynyt));
        Assert.Equal(1850f, Person("BIRT", "DATE ABT 1850").BirtDateYear);
        // A year of 1200 is expected to give 0, and so is a date under DEAT.
        Assert.Equal(0f, Person("BIRT", "DATE 1200").BirtDateYear);
        Assert.Equal(0f, Person("DEAT", "DATE 1950").BirtDateYear);
        Assert.Equal("1990 Tampere", Person("DEAT", "DATE 1990", "CITY Tampere").Kuollut);
        // The DATE under BURI is expected to replace the death date, giving "1991".
        Assert.Equal("1991", Person("DEAT", "DATE 1990", "BURI", "DATE 1991").Kuollut);
    }

    [Fact]
    public void PlacesAndNotesFollowTheirEvent()
    {
        // CITY Espoo after CTRY is expected to be left out of Syntynyt, and FORM and ADDR show up
        // in none of the checked fields.
        Yksilo p = Person("BIRT", "DATE 1950", "CITY Helsinki", "CTRY Suomi", "CITY Espoo", "RESI", "CITY Turku",
            "NOTE Muutti", "CONT Turkuun", "OBJE", "FORM text/html", "ADDR Katu 1", "EDUC Koulu");
        Assert.Equal("1950 Helsinki Suomi", p.Syntynyt);
        Assert.Equal(" Turku", p.Elaa);
        Assert.Equal(" NOTEMuutti CONTTurkuun", p.Huom);
        Assert.Equal(" EDUC=Koulu", p.Puuttuvat);
    }

    [Fact]
    public void UnzipRefusesAnEntryOutsideTheFolder()
    {
        string dir = Play.Folder(), zip = Path.Combine(dir, "evil.zip"), target = Path.Combine(dir, "out");
        using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            archive.CreateEntry("ok.ged");
            archive.CreateEntry("../evil.ged");
        }
        // The asserts after this require that nothing is written, not even ok.ged, which comes
        // first in the archive.
        Assert.Throws<IOException>(() => ZipUtil.Unzip(zip, target));
        Assert.False(File.Exists(Path.Combine(dir, "evil.ged")));
        Assert.False(File.Exists(Path.Combine(target, "ok.ged")));
    }

    [Fact]
    public void FetchTakesTheLocalCopyFirstElseDownloadsAndKeepsIt()
    {
        string local = Play.Folder(), remote = Play.Folder();
        // Set before Scene.Build, so the local folder seen by Tuo is local.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", local);
        Player.Scene.Build();
        File.WriteAllText(Path.Combine(local, "a.ged"), "local");
        File.WriteAllText(Path.Combine(remote, "a.ged"), "remote");
        File.WriteAllText(Path.Combine(remote, "b.ged"), "remote");
        File.WriteAllText(Path.Combine(local, "c.ged"), "");
        File.WriteAllText(Path.Combine(remote, "c.ged"), "remote");

        // a.ged exists in both folders and the local text wins; b.ged exists only remotely and is
        // kept locally after download; the empty local c.ged is expected to be replaced by the
        // remote text.
        Assert.Equal("local", LataaTiedosto.Tuo("file:///" + remote + "/a.ged").text);
        Assert.Equal("remote", LataaTiedosto.Tuo("file:///" + remote + "/b.ged").text);
        Assert.Equal("remote", File.ReadAllText(Path.Combine(local, "b.ged")));
        Assert.Equal("remote", LataaTiedosto.Tuo("file:///" + remote + "/c.ged").text);
        // A file found nowhere gives null, a log line starting with its name, and no local file.
        Assert.Null(LataaTiedosto.Tuo("file:///" + remote + "/d.ged"));
        string log = GameObject.FindGameObjectWithTag("Logging").GetComponent<Text>().text;
        Assert.StartsWith("\nd.ged\n\nCould not find file", log);
        Assert.False(File.Exists(Path.Combine(local, "d.ged")));

        // A server's error page is neither kept nor returned.
        var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        // Port 0 lets the system choose a free port, which is released again for the HttpListener.
        port.Start();
        string url = $"http://localhost:{((System.Net.IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        using var server = new System.Net.HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        // The one request gets a 404 with a body, which Tuo must neither return nor store.
        server.GetContextAsync().ContinueWith(t =>
        {
            t.Result.Response.StatusCode = 404;
            t.Result.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes("Not here"));
            t.Result.Response.Close();
        });
        Assert.Null(LataaTiedosto.Tuo(url + "e.ged"));
        Assert.False(File.Exists(Path.Combine(local, "e.ged")));
    }
}
