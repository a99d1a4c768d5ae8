using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editointi-dialogissa tehtyjen muutosten määritys.
/// </summary>
public class SliderInputField : MonoBehaviour
{
  public Material editMat;
  public GameObject rgbgo;

  public Slider slideri;

  public InputField INT_IN_OUT;    // „value“
  public InputField HEX_IN_OUT;    // „#XXXXXX“

  /// <summary>
  /// Muuta kenttien tiedot jos kentässä tehtiin muutoksia
  /// </summary>
  public static int paivitetty;

  /// <summary>
  /// Muutokset slideri -kentässä:
  /// Tallenna uusi arvo aktiiviseen input kenttään
  /// </summary>
  public void SliderMoved()
  {
    try
    {
      // Only editors that have a target material and channel object react.
      if ((editMat == null) || (rgbgo == null)) return;

            INT_IN_OUT.text = slideri.value.ToString();
      MuutaVarit(slideri.value, rgbgo.name);
    }
    catch (System.Exception poikkeus)
    {
      HEX_IN_OUT.text = "ERROR";
      Ilmoitukset.Kirjoita("SilderInputFields:SliderMoved  slideri.value=" + slideri.value.ToString() + "  " + poikkeus.Message);
    }
  }

  /// <summary>
  /// Tallenna uusi arvo aktiiviseen slideri kenttään
  /// </summary>
  public void InputChanged()
  {
    try
    {
      if ((editMat == null) || (rgbgo == null)) return;

            float floatValue;
      // Unparseable text leaves the slider unchanged but still reapplies its current value.
      if (float.TryParse(INT_IN_OUT.text, out floatValue))
        slideri.value = floatValue;
      MuutaVarit(slideri.value, rgbgo.name);
    }
    catch (System.Exception poikkeus)
    {
      HEX_IN_OUT.text = "ERROR";
      Ilmoitukset.Kirjoita("SilderInputFields:InputChanged INT_IN_OUT.text=" + INT_IN_OUT.text + "  " + poikkeus.Message);
    }
  }

  // aktiivisen materiaalin # -kentän muutos
  public void FFFFFFInputChanged()
  {
      if ((editMat == null)) return;
      Int32 luku;
      // The typed text is kept, as the field itself changes while the pairs are applied.
      string teksti = HEX_IN_OUT.text;
    for (int kohta = 0; kohta < 6; kohta += 2)
    {
      try
      {
        // Reads RRGGBB in pairs, e.g. "FF8000" gives 255, 128, 0; text shorter than six characters
        // fails at that pair.
        luku = Convert.ToInt32(teksti.Substring(kohta, 2), 16);

        if (kohta == 0)
          GameObject.FindGameObjectWithTag("RED").GetComponent<SliderInputField>().slideri.value = luku;
        if (kohta == 2)
          GameObject.FindGameObjectWithTag("GREEN").GetComponent<SliderInputField>().slideri.value = luku;
        if (kohta == 4)
          GameObject.FindGameObjectWithTag("BLUE").GetComponent<SliderInputField>().slideri.value = luku;
      }
      catch (System.Exception poikkeus)
      {
        HEX_IN_OUT.text = "ERROR";
        Ilmoitukset.Kirjoita("SilderInputFields:FFFFFFInputChanged HEX_IN_OUT.text=" + teksti + poikkeus.Message);
      }
    }
  }

  /// <summary>
  /// Muuta tehty muutos materiaalin värikenttään.
  /// </summary>
  void MuutaVarit(float arvo, string rgb)
  {
    try
    {
      Color color = editMat.color;
      string teksti = HEX_IN_OUT.text;
      // Each channel replaces only its own two digits; a field that does not hold six characters
      // (empty, short or the error text) starts from the material's colour.
      if (teksti.Length != 6)
        teksti = string.Format("{0:X2}{1:X2}{2:X2}", (int)(color.r * 255f), (int)(color.g * 255f), (int)(color.b * 255f));
      if (rgb == "RED")
      {
        color.r = arvo / 255f;
        HEX_IN_OUT.text = string.Format("{0,2:X2}", (int)arvo) + teksti.Substring(2, 4);
      }
      if (rgb == "GREEN")
      {
        color.g = arvo / 255f;
        HEX_IN_OUT.text = teksti.Substring(0, 2) + string.Format("{0,2:X2}", (int)arvo) + teksti.Substring(4, 2);
      }
      if (rgb == "BLUE")
      {
        color.b = arvo / 255f;
        HEX_IN_OUT.text = teksti.Substring(0, 4) + string.Format("{0,2:X2}", (int)arvo);
      }
      // Päivitä materiaalin väri
      editMat.color = color;
    }
    catch (System.Exception poikkeus)
    {
      HEX_IN_OUT.text = "ERROR";
      Ilmoitukset.Kirjoita("SilderInputFields:MuutaVarit arvo=" + arvo.ToString() + "rgb=" + rgb + poikkeus.Message);
    }
  }
}
