using System.Collections;
using UnityEngine;

public class Paa : MonoBehaviour
{
  public static SukuPuu sukuPuu;

  private int kaikki;
  private int luuppaus;

  /// <summary>
  /// Luodaan sukupuu ja ilmoitetaan GEDCOM -tiedoston lukemisen alkavan.
  /// </summary>
  private IEnumerator Start()
  {
    sukuPuu = new SukuPuu();

    Ilmoitukset.Kirjoita("Start reading GEDCOM -file");

    yield return null;
    sukuPuu.LueGedcom();
  }

  /// <summary>
  /// Mikäli on lukenut sisään joitakin henkilöitä, kutsu henkilöiden sijoitusohjelmaa.
  /// Jatka kutsumista, kunnes sija-ohje ilmoittaa sijoituksen valmistuneen.
  /// Aina tietyn kutsumäärän jälkeen pyydetään linkit piirrettäväksi.
  /// </summary>

  private void Update()
  {
    // Nothing happens until the GEDCOM reader has produced at least one person.
    if (sukuPuu.hn <= 0) return;
    // The first frame with people builds the ancestor table and kinship lines; later frames run
    // one placement step each.
    if (Sijoita.esiVanhemmat == null)
    {
      Sijoita.ListaaEsiVanhemmat();
      kaikki = Sijoita.esiVanhemmat.Length - 1;
      sukuPuu.Sukulaisuudet();
      GameObject.FindGameObjectWithTag("FileSel").GetComponent<Canvas>().enabled = false;
    }
    else
    {
      // Placement stops after the traversal has returned to the root twice.
      if (Sijoita.valmis >= 2) return;
      Sijoita.Update();
      // Links are redrawn only every kaikki/50 + 2 frames, e.g. every 4 frames for 101 people, to
      // limit rebuild cost.
      if (luuppaus++ <= kaikki / 50) return;
      Sijoita.Siteet1();
      luuppaus = 0;
    }
  }
}
