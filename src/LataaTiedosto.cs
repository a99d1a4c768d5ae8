/*
 * Loads a file by name from persistentDataPath, or downloads it from the given URL and saves a
 * local copy. The name is the last part of the URL after splitting on '/' and '=', so
 * "a/get?f=kin.ged" gives "kin.ged". A missing, failing or empty local file becomes an exception,
 * so the catch tries the download. If the download also fails, both messages are logged and null
 * is returned.
 */
using UnityEngine;
using System.IO;
using System;
using static Paa;

public class LataaTiedosto : MonoBehaviour
{
    static WWW www;

    public static WWW Tuo(string url)
    {
        string dirPath = Application.persistentDataPath;
        char[] charSeparators = new char[] { '/', '=' };
        string[] tiedosto = url.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);

        if (tiedosto.Length == 0 || tiedosto[tiedosto.GetUpperBound(0)] == "")
        {
            return null;
        }

        try
        {
            if (File.Exists(dirPath + '/' + tiedosto[tiedosto.GetUpperBound(0)]))
            {
                WWWSuoritus("file:///" + dirPath + '/' + tiedosto[tiedosto.GetUpperBound(0)]);
                if (www.error != null)
                {
                    throw new Exception(www.error + " Error 3.1");
                }
                else if (www.bytesDownloaded == 0)
                {
                    throw new Exception(tiedosto[tiedosto.GetUpperBound(0)] + " file is empty in this device");
                }
                else
                { 
                    return www;
                }
            }
            else
            {
                // The message is just the file name, which comes first in the logged text if the
                // download fails too.
                throw (new Exception(tiedosto[tiedosto.GetUpperBound(0)]));
            }
        }
        catch (Exception error1)
        {
            try
            {
                WWWSuoritus(url);

                if (www.error == null && www.bytesDownloaded > 0)
                {
                    // Only non-empty downloads without an error are saved, so an empty response or
                    // an error page does not leave a bad local file.
                    File.WriteAllBytes(dirPath + '/' + tiedosto[tiedosto.GetUpperBound(0)], www.bytes);
                }
                else
                {
                    throw new Exception(www.error);
                }
                return www;
            }
            catch (Exception error2)
            {
                Ilmoitukset.Kirjoita(error1.Message + "\n\n" +  error2.Message);
            }
        }
        return null;
    }

    /// <summary>
    /// Waits in an empty loop until the request is done, so the shared static www holds a finished
    /// result when Tuo reads it.
    /// </summary>
    private static void WWWSuoritus(string tiedosto)
    {
        www = new WWW(tiedosto);
        do
        {

        } while (!www.isDone);
    }

}
