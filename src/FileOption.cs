/*
 * Lists the .ged and .zip files of one folder in a dropdown and records the chosen one in
 * Aloita.valittuTiedosto. The dropdown and the list are static so DirOption can call UpdateOptions
 * when the folder changes. That call works only after this Start has stored fileDropdown. Picking
 * a zip extracts it into the same folder and relists, so its contents can be picked next.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class FileOption : MonoBehaviour
{
    private static List<string> fileOptions = new List<string>();
    public static string valittuTiedosto;
    public static string hakemisto;
    private static Dropdown fileDropdown;

    private void Start()
    {
        hakemisto = Application.dataPath;
        hakemisto = hakemisto.Replace("file:///", "");
        
        try
        {
            fileDropdown = GetComponent<Dropdown>();

            fileDropdown.ClearOptions();

            fileDropdown.onValueChanged.AddListener(delegate {
                DropdownValueChanged(fileDropdown);
            });

            if (Application.platform != RuntimePlatform.Android)
            {
                String[] arguments = Environment.GetCommandLineArgs();
                foreach (string arg in arguments)
                {
                    Ilmoitukset.Kirjoita("Arg:" + arg);
                }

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

        UpdateOptions(hakemisto);
    }

    /// <summary>
    /// Matching uses Contains, so any name that holds ".ged" or ".zip" anywhere is listed. The
    /// first listed file becomes the default choice.
    /// </summary>
    public static void UpdateOptions(string directory)
    {
        FileInfo[] info = new DirectoryInfo(directory).GetFiles();

        fileDropdown.ClearOptions();

        fileOptions.Clear();

        foreach (FileInfo f in info)
        {
            if (f.Name.Contains(".ged") || f.Name.Contains(".zip"))
            {
                fileOptions.Add(f.Name);
            }
        }

        fileDropdown.AddOptions(fileOptions);
        // With no matching files, the previous value of Aloita.valittuTiedosto is kept.
        if (fileOptions.Count!=0){
             Aloita.valittuTiedosto = fileOptions[0];
        }

    }

    private void DropdownValueChanged(Dropdown valinta)
    {
        if (fileOptions[valinta.value].Contains(".zip"))
        {
            // Choosing a zip does not select it; the relist below makes the first listed file the
            // choice.
            ZipUtil.Unzip(hakemisto + '/' + fileOptions[valinta.value], hakemisto);
            UpdateOptions(hakemisto);
        }
        else
        {
            Aloita.valittuTiedosto = fileOptions[valinta.value];
        }

    }
}
