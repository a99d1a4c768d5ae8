/*
 * Runs the settings dropdown on the same object: Start finds the editing heading and registers
 * DropdownValueChanged. "Set color" shows the object tagged EditointiTausta and sets
 * ValitseKohde.editoidaan to 1, "Exit settings" hides it and the settings panel and sets it to 0,
 * and "Save settings" quits with exit code 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asetusvalikko, jolla elementtien värejä muutetaan.
/// Valintoina ovat "Set color", "Save settings" ja "Exit settings".
/// </summary>
public class Settings : MonoBehaviour
{
  private Dropdown menuDropdown;
  public Transform target;
  public Transform settings;
  public static GameObject editointiOtsikko;

  private void Start()
  {
    try
    {
      editointiOtsikko = GameObject.FindGameObjectWithTag("EditointiOtsikko");

      // Dropdown
      menuDropdown = GetComponent<Dropdown>();
      // The listener reads the chosen option from menuDropdown, not from the passed value.
      menuDropdown.onValueChanged.AddListener(delegate {
        DropdownValueChanged(menuDropdown);
      });
    }
    catch (Exception poikkeus)
    {
      Ilmoitukset.Kirjoita(poikkeus.Message);
    }
  }

  /// <summary>
  /// Eri vaihtoehtojen toiminta
  /// </summary>
  private void DropdownValueChanged(Dropdown valinta)
  {
    try
    {
      // Options are matched by their visible text, so renaming an option without changing its case
      // makes it do nothing.
      switch (menuDropdown.options[valinta.value].text)
      {
        case "Set color":
          GameObject.FindGameObjectWithTag("EditointiTausta").transform.localScale = new Vector3(1f, 1f, 1f);
          editointiOtsikko.GetComponent<Text>().text = "Click to select element";
          ValitseKohde.editoidaan = 1;
          break;
        case "Save settings":
          Application.Quit(1);
          break;
        case "Exit settings":
          GameObject.FindGameObjectWithTag("EditointiTausta").transform.localScale = new Vector3(0f, 0f, 0f);
          editointiOtsikko.GetComponent<Text>().text = "";
          settings.localScale = new Vector3(0f, 0f, 0f);
          ValitseKohde.editoidaan = 0;
          break;
        default:
          break;
      }
      // Resetting to index 0 lets the same option be chosen again; the Dropdown value setter
      // raises onValueChanged, so this handler runs once more for option 0.
      valinta.value = 0;
      MuutaValinta();
    }
    catch (Exception poikkeus)
    {
      Ilmoitukset.Kirjoita(poikkeus.Message);
    }
  }

  private void MuutaValinta()
  {
  }
}
