/*
 * Places ancestors in x and links them to their children, all in static state. ListaaEsiVanhemmat
 * must run first: it builds the person array indexed by Yksilo.Nro, fills parent indices by
 * matching VID to ID, hides people who are nobody's parent, and moves undated parents behind their
 * child in z. Each Update call then takes one depth-first step from person 0 through parents,
 * putting a mother 10 units to +x and a father 10 units to -x of the child. It pushes the child
 * chain outward when OnkoNoodiLiianLahella finds a crowded spot, and records each child-parent
 * pair for Siteet1 to link. Reaching person 0 again increments valmis.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Class for positioning ancestors in the tree.
/// </summary>
public class Sijoita : MonoBehaviour
{
  /// <summary>
  /// Alustava henkilönumero
  /// </summary>
  public static int esiVn = 0;

  /// <summary>
  /// Etäisyys jonka vanhempi sijoitetaan edellisestä
  /// </summary>
  private static float etaisyysMin = 10f;

  /// <summary>
  /// Index of the person whose parents are handled next; 0 is where the walk starts and ends.
  /// </summary>
  private static int kid = 0;

  /// <summary>
  /// Parent slot tried next, 0 for mother and 1 for father.
  /// </summary>
  private static int s = 0;
  /// <summary>
  /// Extremes of placed x values, widened by Update.
  /// </summary>
  private static float min = -1f;
  private static float max = 1f;

  /// <summary>
  /// Proposed x of the parent being placed, shared with OnkoNoodiLiianLahella.
  /// </summary>
  private static float sijaintix;
  /// <summary>
  /// Reset and set by OnkoNoodiLiianLahella and also set by Update; when true the child chain is
  /// shifted.
  /// </summary>
  private static bool siirrettavaEnemman;

  public struct EsiVanhempi
  {
    public int nro;
    /// <summary>
    /// ok[y] is 1 when the person is parent slot y of someone.
    /// </summary>
    public int[] ok;
    /// <summary>
    /// Parent indices by slot; 0 means no parent.
    /// </summary>
    public int[] Vn;
    /// <summary>
    /// Generation depth; 0 means not yet walked to.
    /// </summary>
    public int mones;
    /// <summary>
    /// Index of the child the walk came from.
    /// </summary>
    public int kid;
    public GameObject go;
    public int s;
    public float x;
    public float y;
    public float z;

    public string[] linja;

    public string nimi;
  }

  public struct Kytkenta
  {
    public int lapsi;
    public int vanhempi;
  }

  public static EsiVanhempi[] esiVanhemmat;

  public static Kytkenta[] kytkentaJarjestys;

  /// <summary>
  /// Next free slot of kytkentaJarjestys; it only grows.
  /// </summary>
  private static int kytkenta = 0;

  public static int lukumaara = 0;

  /// <summary>
  /// Completed walk rounds; Paa.Update stops calling Update once it reaches 2.
  /// </summary>
  public static int valmis = 0;

  public static void ListaaEsiVanhemmat()
  {
    GameObject[] henknimet = GameObject.FindGameObjectsWithTag("Henkilo");
    try
    {
      // Both arrays are sized by person count, so every Nro must lie in 0 to count minus 1 or the
      // catch below reports the error.
      esiVanhemmat = new EsiVanhempi[henknimet.Length];
      kytkentaJarjestys = new Kytkenta[henknimet.Length];
      foreach (var jasen in henknimet)
      {
        esiVn = jasen.GetComponent<Yksilo>().Nro;
        esiVanhemmat[esiVn].ok = new int[2];
        esiVanhemmat[esiVn].ok[0] = 0;
        esiVanhemmat[esiVn].ok[1] = 0;
        esiVanhemmat[esiVn].mones = 0;
        // s stays 0 for everyone not marked "M".
        if (jasen.GetComponent<Yksilo>().Sukupuoli == "M") esiVanhemmat[esiVn].s = 1;
        esiVanhemmat[esiVn].go = jasen;
        // x starts at 0, which Update treats as unplaced.
        esiVanhemmat[esiVn].x = 0f;
        esiVanhemmat[esiVn].y = jasen.transform.position.y;
        esiVanhemmat[esiVn].z = jasen.transform.position.z;
        esiVanhemmat[esiVn].Vn = new int[2];
        esiVanhemmat[esiVn].nimi = jasen.GetComponent<Yksilo>().Nayttonimi;
      }

      for (int x = 0; x < esiVanhemmat.Length; x++)
      {
        for (int y = 0; y < 2; y++)
        {
          // The parent search starts at 1, so index 0 is never found as a parent, matching Vn 0 as
          // "no parent".
          esiVn = 1;
          if (esiVanhemmat[x].go.GetComponent<Yksilo>().VID[y] != null)
          {
            while (((esiVn < esiVanhemmat.Length) && (esiVanhemmat[x].go.GetComponent<Yksilo>().VID[y] !=
                                                     esiVanhemmat[esiVn].go.GetComponent<Yksilo>().ID)))
            {
              esiVn += 1;
            }

            if ((esiVn < esiVanhemmat.Length))
            {
              esiVanhemmat[x].Vn[y] = esiVn;
              esiVanhemmat[esiVn].ok[y] = 1;
            }
          }
        }
      }

      // Index 0 stays visible even when it is nobody's parent.
      for (int x = 1; x < esiVanhemmat.Length; x++)
      {
        if ((esiVanhemmat[x].ok[0] == 0 && esiVanhemmat[x].ok[1] == 0))
        {
          esiVanhemmat[x].go.transform.localScale = new Vector3(0f, 0f, 0f);
        }
      }


      for (int jasen = 1; jasen < esiVanhemmat.Length; jasen++)
      {
        for (int vanhempi = 0; vanhempi < 2; vanhempi++)
        {
          // Each parent without a birth year (z < 1000) is moved 30 units below its child in z;
          // Vn 0 means no parent.
          if ((esiVanhemmat[jasen].Vn[vanhempi] > 0) &&
              esiVanhemmat[esiVanhemmat[jasen].Vn[vanhempi]].z < 1000)
          {
            // Siirretään vanhempaa negatiiviseen z-suuntaan lapsen
            // sijainnista
            esiVanhemmat[esiVanhemmat[jasen].Vn[vanhempi]].go.transform.Translate(
                0f, 0f, esiVanhemmat[jasen].z - 30f);
            // The stored z becomes the child's z minus 30, e.g. a child at 1900 gives 1870, and
            // later children measure from it.
            esiVanhemmat[esiVanhemmat[jasen].Vn[vanhempi]].z = esiVanhemmat[jasen].z - 30f;
          }
        }
      }
    }
    catch (System.Exception poikkeus)
    {
      Ilmoitukset.Kirjoita("Virhe Sijanti Start() -ohjelmassa " + poikkeus.Message);
    }
  }
  /// <summary>
  /// Tarkastellaan esiVn:n sukulinjat ja onko lapsen
  /// sukulinjoissa muita - uusia - sukulinjoja.
  /// </summary>
  public static void TarkastaSukulinjat()
  {
    try
    {
      // Only when the parent has fewer lines than the child: each child line not equal to a parent
      // line without its last character is added with the parent's sex letter, e.g. "FM" for a
      // mother becomes "FMF", up to SukuPuu.enitenSukuLinjoja lines.
      if (esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuuksia <
          esiVanhemmat[esiVanhemmat[esiVn].kid].go.GetComponent<Yksilo>().Sukulaisuuksia)
      {
        foreach (var y in esiVanhemmat[esiVanhemmat[esiVn].kid].go.GetComponent<Yksilo>().Sukulaisuus)
        {
          // A null entry ends the filled part of a line array.
          if (y == null) break;

          string[] stringit = esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuus;
          bool lisaa = true;
          foreach (string x in stringit)
          {
            if (x == null) break;
            if (y == x.Substring(0, x.Length - 1))
            {
              lisaa = false;
              break;
            }
          }

          if (lisaa && esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuuksia < SukuPuu.enitenSukuLinjoja)
          {
            int s = esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuuksia;
            esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuus[s] = y + esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukupuoli;
            esiVanhemmat[esiVn].go.GetComponent<Yksilo>().Sukulaisuuksia += 1;
          }
        }
      }
    }
    catch (System.Exception poikkeus)
    {
      Ilmoitukset.Kirjoita("Virhe Sijanti TarkastaSukulinjat() esiVn=" + esiVn + " " + poikkeus.Message);
    }
  }

  /// <summary>
  /// Sijoitellaan henkilöt yksi kerrallaan. Vanhemmat sijoitetaan lapsen
  /// kummallekin puolelle vähintään minimietäisyydelle, ja liian lähellä
  /// olevien noodien vuoksi lapsen ketjua siirretään kauemmas.
  /// </summary>
  public static void Update()
  {
    try
    {
      // Each call does at most one step: place one parent or step back one generation.
      esiVn = esiVanhemmat[kid].Vn[s];
      // s = sukupuoli: 0 = äiti, 1 = isä

      // Jos tietoa vanhemmista ei ole tai edellinen käsiteltiin mene seuraavaan
      if ((esiVn == 0) || esiVanhemmat[esiVn].mones > 0)
      {
        s = 1 - s; //vaihdetaan sukupuoli
        esiVn = esiVanhemmat[kid].Vn[s];
      }

      // With both slots done the walk returns to the child's own child; reaching 0 ends a round.
      if ((esiVn == 0) || esiVanhemmat[esiVn].mones > 0)
      {
        // siirry edelliselle tasolle
        kid = esiVanhemmat[kid].kid;
        if (kid == 0)
        {
          // palattiin alkuun, sijoituskierros on valmis
          valmis += 1;
          return;
        }
        return;
      }

      if (esiVn > 0)
      {
        esiVanhemmat[esiVn].mones = 1 + esiVanhemmat[kid].mones;

        lukumaara = esiVanhemmat[esiVn].mones;
        if (esiVanhemmat[esiVn].x < 1f && esiVanhemmat[esiVn].x > -1f)
        {
          // The sign gives +10 for a mother and -10 for a father; a child at 20 puts a father at
          // 10.
          sijaintix = (esiVanhemmat[kid].x + (1 - 2 * s) * etaisyysMin);
          var siirto = OnkoNoodiLiianLahella(((1 - 2 * s) * etaisyysMin), kid, esiVn);
          // A parent would land at or across the centre, e.g. child at 0 and father at -10, so the
          // chain is pushed out too.
          if ((esiVanhemmat[kid].x > -1f) && sijaintix < etaisyysMin)
            siirrettavaEnemman = true;
          if ((esiVanhemmat[kid].x < 1f) && sijaintix > etaisyysMin)
            siirrettavaEnemman = true;


          if (siirrettavaEnemman)
          {
            // The loop walks from kid back to person 0, pushing each x away from zero by the shift
            // size; an x of exactly 0 goes negative.
            int x = kid;
            while (x > 0)
            {
              // siirrettäviin vasemmalla vielä enemmän ja oikeataan
              if ((esiVanhemmat[x].x > 0f))
                esiVanhemmat[x].x = (esiVanhemmat[x].x + System.Math.Abs(siirto));
              else
                esiVanhemmat[x].x = (esiVanhemmat[x].x - System.Math.Abs(siirto));

              esiVanhemmat[x].go.transform.localPosition = new Vector3(esiVanhemmat[x].x, esiVanhemmat[x].y, esiVanhemmat[x].z);
              x = esiVanhemmat[x].kid;
            }
          }

          // Computed again from the child's x, which the shift may have moved.
          esiVanhemmat[esiVn].x = esiVanhemmat[kid].x + ((1 - (2 * s)) * etaisyysMin);
          esiVanhemmat[esiVn].go.transform.localPosition = new Vector3(esiVanhemmat[esiVn].x, esiVanhemmat[esiVn].y, esiVanhemmat[esiVn].z);
          if (esiVanhemmat[esiVn].x > max) max = esiVanhemmat[esiVn].x;
          if (esiVanhemmat[esiVn].x < min) min = esiVanhemmat[esiVn].x;

          kytkentaJarjestys[kytkenta].lapsi = kid;
          kytkentaJarjestys[kytkenta].vanhempi = esiVn;
          kytkenta++;
        }

        // Asetetaan aina mistä lapsesta on tultu
        esiVanhemmat[esiVn].kid = kid;
        TarkastaSukulinjat();
        // Sitten siirrymme tähän vanhempaan
        kid = esiVn;
        // The next call tries the father first unless this parent's x is negative.
        s = 1;
        if (esiVanhemmat[esiVn].x < 0)
          s = 0; // nopea tapa sijoittaa eri puolille
      }
    }
    catch (System.Exception poikkeus)
    {
      Ilmoitukset.Kirjoita("Virhe Sijainti Update() -ohjelmassa " + poikkeus.Message);
    }
  }

  /// <summary>
  /// Sijoittelu ohjelma ei määrää linkkejä (siteitä), joten ne määrätään erillisenä.
  /// </summary>
  public static void Siteet1()
  {
    try
    {
      // Every slot up to the person count is passed to LuoSide with 3f, filled or not.
      for (int x = 0; x < esiVanhemmat.Length; x++)
      {
        Paa.sukuPuu.LuoSide(esiVanhemmat[kytkentaJarjestys[x].lapsi].go, esiVanhemmat[kytkentaJarjestys[x].vanhempi].go, 3f);
      }
    }
    catch (System.Exception poikkeus)
    {
      Ilmoitukset.Kirjoita("Virhe Sijainti Siteet1() -ohjelmassa " + poikkeus.Message);
    }
  }

  /// <summary>
  /// Onko noodi liian lähellä toista noodia
  /// </summary>
  public static float OnkoNoodiLiianLahella(float siirto, int kid, int esiVn)
  {
    // Starts from the proposed offset; a crowding node can replace it with a larger value.
    var minimiSiirto = siirto;
    try
    {
      siirrettavaEnemman = false;
      // Recorded pairs are scanned from the second newest down to slot 1; slot 0 and the newest
      // pair are not checked.
      for (int jarjEsi = (kytkenta - 2); jarjEsi > 0; jarjEsi--)
      {
        if ((esiVanhemmat[kid].x > 0))
        {
          if (((sijaintix - esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x) <
                etaisyysMin) && ((System.Math.Abs(esiVanhemmat[esiVn].z -
                esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].z) < 50f)))
          {
            // siirrettävään oikealle lisää
            siirrettavaEnemman = true;
            // Example: child at 20, father offset -10, candidate 10, a placed node at 5 with close
            // z: 10-5+10+10 = 25 replaces -10, and Update shifts the chain by 25.
            if ((((siirto < 0)) && ((minimiSiirto <
                  (sijaintix - esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x + etaisyysMin - siirto)))))
              minimiSiirto = (sijaintix - esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x +
                                                   etaisyysMin - siirto);
          }
        }
        else if (((esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x - sijaintix) < etaisyysMin) &&
                                 (System.Math.Abs(esiVanhemmat[esiVn].z - esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].z) < 50f)
                                 )
        {
          // siirrettävään vasemmalle lisää
          siirrettavaEnemman = true;
          if (((siirto > 0) && (minimiSiirto >
                                 (esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x - sijaintix - etaisyysMin - siirto))))
            minimiSiirto = (esiVanhemmat[kytkentaJarjestys[jarjEsi].vanhempi].x - sijaintix -
                            etaisyysMin - siirto);

        }
      }

      return minimiSiirto;
    }
    catch (System.Exception poikkeus)
    {
      // On error the offset found so far is returned.
      Ilmoitukset.Kirjoita("Virhe Sijainti OnkoNoodiLiianLahella() -ohjelmassa " + poikkeus.Message);
      return minimiSiirto;
    }
  }
}
