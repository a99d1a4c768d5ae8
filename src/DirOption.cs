/*
 * Runs a folder browser in a dropdown. Entry 0 is the current folder, entry 1 is "UP" and the
 * later entries are subfolder names. Start picks the first folder: the data path on Android and
 * the persistent data path elsewhere. It also logs the command-line arguments. A choice moves the
 * static hakemisto up one level or into a subfolder. MuutaValinta then rebuilds the list and
 * passes the folder to FileOption, which relists its files, and to Aloita for loading.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DirOption : MonoBehaviour
{
    private FileInfo[] tiedostot;
    private DirectoryInfo[] hakemistot;
    private List<string> dirOptions = new List<string>();
    public static string valittuTiedosto;
    public static string hakemisto;
    private Dropdown dirDropdown;

    private void Start()
    {

        // Strips a file URL prefix so the value can be used as a plain folder path.
        hakemisto = Application.dataPath;
        hakemisto = hakemisto.Replace("file:///", "");

        try
        {
            dirDropdown = GetComponent<Dropdown>();

            dirDropdown.ClearOptions();

            dirDropdown.onValueChanged.AddListener(delegate {
                DropdownValueChanged(dirDropdown);
            });

            if (Application.platform != RuntimePlatform.Android)
            {
                String[] arguments = Environment.GetCommandLineArgs();
                foreach (string arg in arguments)
                {
                    Ilmoitukset.Kirjoita("Arg:" + arg);
                }

                // The upper bound is above zero only when there are at least two arguments, so
                // arguments[1] exists.
                if (arguments.GetUpperBound(0) > 0)
                {
                    if (arguments[1].Contains("export-geni") && arguments[1].Contains(".zip"))
                    {
                        arguments[1].Replace('\\', '/');
                        Ilmoitukset.Kirjoita("Selain sisältää tiedoston");
                    }
                }

                hakemisto = Application.persistentDataPath;
            }

        }
        catch (Exception e)
        {
            Ilmoitukset.Kirjoita(e.Message);
        }

        DirectoryInfo dirInfo = new DirectoryInfo(hakemisto);
        hakemistot = dirInfo.GetDirectories();

        dirOptions.Add(hakemisto);
        dirOptions.Add("UP");

        foreach (DirectoryInfo hakemisto in hakemistot)
        {
            dirOptions.Add(hakemisto.Name);
        }

        dirDropdown.AddOptions(dirOptions);

        tiedostot = dirInfo.GetFiles();

        Aloita.valittuHakemisto = hakemisto;
    }

    private void DropdownValueChanged(Dropdown valinta)
    {
        // Going up drops the last segment: "/home/u/data" splits into four parts and becomes
        // "/home/u", while "/home" splits into two parts and becomes "/".
        if (valinta.value == 1)
        {
            string[] pituus = hakemisto.Split('/');
            int k = pituus.Length;
            if (k > 2)
            {
                hakemisto = hakemisto.Substring(0, hakemisto.Length - pituus[k - 1].Length - 1);
            }
            else
            {
                hakemisto = pituus[0] + "/";
            }
        }

        if (valinta.value > 1)
        {
            // Indexes from 2 up map straight to subfolder names, so this depends on the list order
            // built in Start and MuutaValinta.
            hakemisto = hakemisto + "/" + dirOptions[valinta.value];
        }

        FileOption.hakemisto = hakemisto;

        MuutaValinta();
    }

    private void MuutaValinta()
    {

        dirDropdown.ClearOptions();

        DirectoryInfo dirinfo = new DirectoryInfo(hakemisto);
        try
        {
            hakemistot = dirinfo.GetDirectories();
        }
        catch (Exception e)
        {
            // A folder that cannot be read is reported and the one shown before it is kept.
            Ilmoitukset.Kirjoita(e.Message);
            hakemisto = dirOptions[0];
            hakemistot = new DirectoryInfo(hakemisto).GetDirectories();
        }

        // The list is cleared only here, after the error path above has read the previous folder
        // from entry 0.
        dirOptions.Clear();

        dirOptions.Add(hakemisto);
        dirOptions.Add("UP");

        foreach (var hakemisto in hakemistot)
        {
            dirOptions.Add(hakemisto.Name);
        }

        dirDropdown.AddOptions(dirOptions);

        FileOption.UpdateOptions(hakemisto);
        FileOption.hakemisto = hakemisto;
        Aloita.valittuHakemisto = hakemisto;
    }
}
