/*
 * Shows a scrollable list of the system's installed fonts until one is clicked. The chosen font is
 * loaded at size 20 as the GUI font and applied to every object tagged Teksti. After that, OnGUI
 * returns at once, so the list disappears and the font stays fixed.
 */
using UnityEngine;

public class FontinValinta : MonoBehaviour
{
    Vector2 scrollPos;
    string[] fonts;
    public static Font valittuFontti; 

    // Use this for initialization
    void Start()
    {
        fonts = Font.GetOSInstalledFontNames();
    }


    void OnGUI()
    {
        if (valittuFontti != null)
        {
            return;
        }
        scrollPos = GUILayout.BeginScrollView(scrollPos);
        foreach (string font in fonts)
        {
            if (GUILayout.Button(font))
            {
                valittuFontti = GUI.skin.font= Font.CreateDynamicFontFromOSFont(font, 20);
            }
        }
        if (valittuFontti != null)
        {
            GameObject[] luettelo = GameObject.FindGameObjectsWithTag("Teksti");
            foreach (GameObject o in luettelo)
            {
                // Every label takes the chosen OS font and the font's own material.
                o.GetComponent<TextMesh>().font = valittuFontti;
                o.GetComponent<MeshRenderer>().material = valittuFontti.material;
            }

        }

        // Reached in the click frame too, because the early return above comes before
        // BeginScrollView, so the begin and end calls stay paired.
        GUILayout.EndScrollView();

    }

    public static Font valittu()
    {
        return valittuFontti;
    }

}
