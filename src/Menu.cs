/*
 * Runs the main menu dropdown, whose option texts act as state. Each action renames its own entry
 * to the opposite action, so the same slot toggles. The two connection toggles sit in adjacent
 * slots; while one is on, the other's text is blanked so it matches no case, and disconnecting
 * restores both. Other entries switch the camera between perspective and orthographic, show the
 * settings panel or quit. Errors are logged instead of thrown.
 */
using static Paa;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {

    Dropdown menuDropdown;

    public Transform target;
    public Transform settings;

    private void Start() {
        try {

            menuDropdown = GetComponent<Dropdown>();
            menuDropdown.onValueChanged.AddListener(delegate {
                DropdownValueChanged(menuDropdown);
            });
        } catch (Exception e) {
            Ilmoitukset.Kirjoita(e.Message);
        }
    }

    private void DropdownValueChanged(Dropdown valinta) {

        try {
            switch (menuDropdown.options[valinta.value].text) {
                case "Show connections":
                    sukuPuu.Putket_Off();
                    Sijoita.Siteet1();
                    menuDropdown.options[valinta.value].text = "Disconnect";
                    // Blanking the next slot disables "Show all connections" while the single
                    // connections are shown.
                    menuDropdown.options[valinta.value + 1].text = "";
                    break;
                case "Disconnect":
                    sukuPuu.Putket_Off();
                    menuDropdown.options[valinta.value].text = "Show connections";
                    menuDropdown.options[valinta.value+1].text = "Show all connections";
                    break;
                case "Show all connections":
                    sukuPuu.Putket_On();
                    menuDropdown.options[valinta.value].text = "Disconnect all";
                    menuDropdown.options[valinta.value - 1].text = "";
                    break;
                case "Disconnect all":
                    sukuPuu.Putket_Off();
                    menuDropdown.options[valinta.value].text = "Show all connections";
                    menuDropdown.options[valinta.value - 1].text = "Show connections";
                    break;
                case "Perspective":
                    target.GetComponent<Camera>().orthographic = false;
                    // Each projection has a fixed camera height, depth and tilt; only the x
                    // position carries over.
                    target.position = new Vector3(target.position.x, 100, 1900);
                    target.rotation = Quaternion.Euler(110, 0, 180);
                    menuDropdown.options[valinta.value].text = "Orthographic";
                    break;
                case "Orthographic":
                    target.GetComponent<Camera>().orthographic = true;
                    target.GetComponent<Camera>().orthographicSize = 400;
                    target.position = new Vector3(target.position.x, 200, 1700);
                    target.rotation = Quaternion.Euler(90, 0, 180);
                    menuDropdown.options[valinta.value].text = "Perspective";
                    break;
                case "Settings":
                    // Setting the settings transform's scale to one makes the panel appear.
                    settings.localScale = new Vector3(1, 1, 1);
                    break;
                case "CLOSE":
                    Application.Quit(1);
                    break;

            }

            // Returning to entry 0 means that picking the same action again is still a change of
            // value, so it fires the listener.
            valinta.value = 0;
            MuutaValinta();

        } catch (Exception e) {
            Ilmoitukset.Kirjoita(e.Message);
        }
    }

    private void MuutaValinta() {
    }

}
