/*
 * Fills the person view for the selected object: setting Kohde stops any running AvaaUusiNaytto
 * and starts it again for the new object. The coroutine finds the Yksilo component, writes the
 * name into the object tagged Otsikko and the surname, marriage, birth and death details into the
 * object tagged Jasen, and colours both by sex with the F_TEXT or M_TEXT material colour. It then
 * rebuilds the numbered relation markers from the selected line string, shows the parent markers
 * and the line counter, and lists every line the person belongs to. The string virhe records the
 * step reached, so an exception report names where it failed.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Näyttää valitun henkilön omat tietonsa ja jos henkilö on jonkun suvun
/// jäsen, näyttää tämän henkilön sukulaisuudet.
/// </summary>
public class NaytaYksilo : MonoBehaviour
{
  /// <summary>
  /// Set from outside; while true, AvaaUusiNaytto may keep the markers already shown instead of
  /// rebuilding them.
  /// </summary>
  public bool selaus;
  /// <summary>
  /// These fields are static, so every NaytaYksilo instance shares the current target, text buffer
  /// and colours.
  /// </summary>
  private static GameObject kohde;
  private static string teksti;
  private static Color nvari;
  private static Color mvari;

  /// <summary>
  /// Määrittää valitun kohteen ja käynnistää sen tietojen näyttämisen.
  /// </summary>
  public GameObject Kohde
  {
    get
    {
      return kohde;
    }

    set
    {
      kohde = value;
      // The running display is stopped before a new one starts, so two coroutines never write the
      // same UI at once; stopping by name works only because the coroutine is also started by
      // name.
      StopCoroutine("AvaaUusiNaytto");
      StartCoroutine("AvaaUusiNaytto", kohde);
    }
  }

  /// <summary>
  /// Separator used to remove the slashes from GedName.
  /// </summary>
  char[] charSlash = { '/' };

  /// <summary>
  /// Näyttää henkilön nimen otsikkona ja tiedot alaotsikossa.
  /// Näyttää valitun sukulinjan sukulaisuudet numeroituina sekä
  /// kaikki sukulinjat, joihin henkilö kuuluu.
  /// </summary>
  public IEnumerator AvaaUusiNaytto(GameObject kohde)
  {
    // The object tagged Jasen holds the subtitle Text, and its name must also be "Jasen" for
    // anything to be shown.
    GameObject peiteLehti = GameObject.FindGameObjectWithTag("Jasen");

    // The lookup covers this object and its parents; the GetComponent call in the try block is a
    // second attempt when nothing is found.
    Yksilo sn = kohde.GetComponentInParent<Yksilo>();

    // The materials are loaded on every call; their colours are reused for the title background,
    // the subtitle and the relation markers.
    nvari = Resources.Load<Material>("F_TEXT").color;
    mvari = Resources.Load<Material>("M_TEXT").color;

    try
    {
      virhe = "1 ";
      if (sn == null)
      {
        sn = kohde.GetComponent<Yksilo>();
      }

      if (peiteLehti.name == "Jasen" && sn != null)
      {
        virhe = "2 ";
        teksti = sn.GedName;
        // Empty pieces are dropped and each piece gets a trailing space, so "Anna /Virtanen/"
        // becomes "Anna  Virtanen " with a doubled inner space.
        string[] s = teksti.Split(charSlash, StringSplitOptions.RemoveEmptyEntries);

        teksti = "";
        foreach (var t in s)
        {
          teksti += t + " ";
        }


        virhe = "3 ";
        GameObject otsikko = GameObject.FindGameObjectWithTag("Otsikko");
        otsikko.GetComponent<Text>().text = teksti;


        // näytä henkilön tiedot alaotsikossa
        virhe = "4 ";
        teksti = "<color=#000000ff>Surname: </color><b>" + sn.Omasukunimi + "</b>";
        // A null value omits the line, while an empty string still adds a label with no value.
        if (sn.Aviosukunimi != null)
        {
          teksti += "\n<color=#000000ff>Marriage: </color><b>" + sn.Aviosukunimi + "</b>";
        }
        teksti += "\n<color=#000000ff>Birth:   </color><b>" + sn.Syntynyt + "</b>";

        virhe = "5 ";
        if (sn.Kuollut != null)
        {
          teksti += "\n<color=#000000ff>Death: </color><b>" + sn.Kuollut + "</b>";
        }

        peiteLehti.GetComponent<Text>().text = teksti;
        peiteLehti.GetComponent<Text>().enabled = true;

        virhe = "6 ";
        // A Sukupuoli other than "F" or "M" leaves the colours the previous person set.
        if (sn.Sukupuoli == "F")
        {
          otsikko.GetComponentInParent<Image>().color = nvari;
          peiteLehti.GetComponent<Text>().color = nvari;
        }

        if (sn.Sukupuoli == "M")
        {
          otsikko.GetComponentInParent<Image>().color = mvari;
          peiteLehti.GetComponent<Text>().color = mvari;
        }

        // Näytä asiat
        virhe = "7 ";
        // The person and relation canvases are shown and the line list canvas is hidden.
        peiteLehti.GetComponentInParent<Canvas>().enabled = true;
        GameObject.FindGameObjectWithTag("SukulaisuusTausta").GetComponent<Canvas>().enabled = true;

        GameObject.FindGameObjectWithTag("SukuLinjaTausta").GetComponent<Canvas>().enabled = false;

        // Näytä valittu henkilö ja hänen sukulaisuudet
        virhe = "8 ";
        GameObject[] suku = GameObject.FindGameObjectsWithTag("SukuNappula");
        // When browsing, the markers are rebuilt only if the marker named by the line length, the
        // one after this person's, is missing or hidden.
        GameObject seuraava = Array.Find(suku, t => t.name == "sukulaisuus" + sn.Sukulaisuus[sn.ValittuSukulinja].Length);
        if (!selaus || seuraava == null || !seuraava.GetComponent<Image>().enabled)
        {
          // jokainen suvun merkki ensin pois näkyviltä 
          virhe = "9 ";
          foreach (var t in suku)
          {
            t.GetComponentInChildren<Text>().enabled = false;
            t.GetComponent<Image>().enabled = false;
          }

          //Etsitään henkilön sukulaisuudet taulukosta
          virhe = "10 ";
          // Each character of the selected line string is one step, shown on the marker named
          // sukulaisuus plus its index; "FMF" gives labels F0, M1 and F2 coloured female, male,
          // female.
          for (int x = 0; x < sn.Sukulaisuus[sn.ValittuSukulinja].Length; x++)
          {
            foreach (var t in suku)
            {
              if (t.name == ("sukulaisuus" + x.ToString()))
              {
                virhe = "10.1 ";
                t.GetComponentInChildren<Text>().text = sn.Sukulaisuus[sn.ValittuSukulinja].Substring(x, 1) + x.ToString();
                if (sn.Sukulaisuus[sn.ValittuSukulinja].Substring(x, 1) == "F")
                {
                  t.GetComponent<Image>().color = nvari;
                }
                if (sn.Sukulaisuus[sn.ValittuSukulinja].Substring(x, 1) == "M")
                {
                  t.GetComponent<Image>().color = mvari;
                }
                virhe = "10.2 ";
                t.GetComponentInChildren<Text>().enabled = true;
                t.GetComponent<Image>().enabled = true;
                // virhe holds the prefix reached, so an error report shows which link failed.
                virhe = sn.Sukulaisuus[sn.ValittuSukulinja].Substring(0, x + 1) + "  "; // linkin selvitys
                // The TextMesh keeps the prefix up to this step: "F", then "FM", then "FMF".
                t.GetComponent<TextMesh>().text = sn.Sukulaisuus[sn.ValittuSukulinja].Substring(0, x + 1);
              }
            }
          }

          // vanhemmat merkinnäiksi
          virhe = "11 ";
          foreach (var t in suku)
          {
            // An empty parent ID leaves that marker hidden from the clearing loop above; otherwise
            // the marker shows and its TextMesh keeps the parent's ID.
            if (t.name == "Emo" && sn.VID[0] != "")
            {
              t.GetComponentInChildren<Text>().enabled = true;
              t.GetComponent<Image>().enabled = true;
              t.GetComponent<TextMesh>().text = sn.VID[0];
            }

            if (t.name == "Isa" && sn.VID[1] != "")
            {
              t.GetComponentInChildren<Text>().enabled = true;
              t.GetComponent<Image>().enabled = true;
              t.GetComponent<TextMesh>().text = sn.VID[1];
            }
          }

          // Merkitään monentenko sukulinjan sukulaisuudet ovat
          virhe = "12 ";
          GameObject naytaSukulinja = GameObject.FindGameObjectWithTag("NaytaSukuLinjat");
          // The counter is one-based: a selected index of 0 with 3 lines shows "1/3".
          teksti = "<b>" + (sn.ValittuSukulinja + 1).ToString() + "/" + sn.Sukulaisuuksia.ToString() + "</b>";
          naytaSukulinja.GetComponentInChildren<Text>().text = teksti;

          // Merkitään valittu sukulinja (valittu henkilö sukulaisuus)
          // Näytetään kaikki sukulinjat joiden sukulainen henkilö on.
          virhe = "13 ";
          GameObject sukulinja = GameObject.FindGameObjectWithTag("SukuLinjat");
          GameObject[] s1 = GameObject.FindGameObjectsWithTag("SukuLinja");
          // All line texts are cleared first, so lines of the previous person do not remain.
          foreach (var t in s1)
          {
            t.GetComponentInChildren<Text>().text = "";
          }

          virhe = "14 ";
          // For each line index x, the object named sukulinja plus x gets that line, and the
          // selected one also gets its toggle switched on.
          for (int x = 0; x < sn.Sukulaisuuksia; x++)
          {
            foreach (var t in s1)
            {
              if (t == null)
              {
                break;
              }

              if (t.name == ("sukulinja" + x.ToString()))
              {
                t.GetComponentInChildren<Text>().text = sn.Sukulaisuus[x];
                if (sn.ValittuSukulinja == x)
                {
                  t.GetComponentInChildren<Toggle>().isOn = true;
                }
              }

              virhe = "15 ";
              // Every SukuLinja object is rescaled on each pass, so the last pass decides: empty
              // ones, or all when the SukuLinjat image is disabled, get zero scale; with no lines
              // at all the scales stay as they were.
              if (sukulinja.GetComponent<Image>().enabled == false || t.GetComponentInChildren<Text>().text == "")
              {
                t.transform.localScale = new Vector3(0f, 0f, 0f);
              }
              else
              {
                t.transform.localScale = new Vector3(1f, 1f, 1f);
              }
            }
          }
        }
      }
    }
    catch (Exception poikkeus)
    {
      // The error goes to the message log and the coroutine still yields once and ends.
      Ilmoitukset.Kirjoita("NaytaYksilo AvaaUusiNaytto: " + virhe + poikkeus.Message);
    }
    yield return null;
  }

  private static String virhe = "";
}
