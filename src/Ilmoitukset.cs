/*
 * Appends a line to the text tagged Logging, clearing the old text first while its canvas is
 * hidden. It also shrinks the object tagged SukuNayttoPois to zero scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ilmoitukset : MonoBehaviour	{
	public static void Kirjoita(string teksti) {
        GameObject logging0 = GameObject.FindGameObjectWithTag("Logging");
        Canvas logging = logging0.GetComponentInParent<Canvas>();
		if (logging.enabled == false) {
			logging0.GetComponent<Text> ().text = "";
		}

		Text loggingtxt = logging0.GetComponent<Text> ();

		loggingtxt.text += "\n" + teksti;

		GameObject editorplace = GameObject.FindGameObjectWithTag("SukuNayttoPois");
		editorplace.transform.localScale = new Vector3 (0,0,0);

	}


}
