/*
 * Hides the canvas tagged FileSel, joins the folder and file names that the pickers set with a
 * slash, and passes the path to sukuPuu.LuoSukuPuu.
 */
using static Paa;
using UnityEngine;

public class Aloita : MonoBehaviour
{

    public static string valittuHakemisto;
    public static string valittuTiedosto;

    public static void Start()
    {

        GameObject FileSel = GameObject.FindGameObjectWithTag("FileSel");
        FileSel.GetComponent<Canvas>().enabled = false;

        sukuPuu.LuoSukuPuu(valittuHakemisto + '/' + valittuTiedosto);
    }
}
