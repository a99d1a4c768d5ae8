using UnityEngine;

/// <summary>
/// Shows a scrollable list of installed OS fonts until one is picked, then applies it to all
/// "Teksti" text meshes.
/// </summary>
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
        // Once a font is chosen the list is no longer drawn.
        if (valittuFontti != null)
        {
            return;
        }
        scrollPos = GUILayout.BeginScrollView(scrollPos);
        foreach (string font in fonts)
        {
            if (GUILayout.Button(font))
            {
                // Size 20 dynamic font, also set as the IMGUI skin font.
                valittuFontti = GUI.skin.font= Font.CreateDynamicFontFromOSFont(font, 20);
            }
        }
        if (valittuFontti != null)
        {
            GameObject[] luettelo = GameObject.FindGameObjectsWithTag("Teksti");
            foreach (GameObject o in luettelo)
            {
                // The font and material are loaded from Resources by the chosen OS font's name, so
                // a matching asset must exist there.
                o.GetComponent<TextMesh>().font = Resources.Load<Font>(valittuFontti.name);
                o.GetComponent<MeshRenderer>().material = Resources.Load<Material>(valittuFontti.name);
            }

        }

        GUILayout.EndScrollView();

    }

    public static Font valittu()
    {
        return valittuFontti;
    }

}
