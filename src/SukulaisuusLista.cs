/*
 * Toggles between the "Jasen" text and the "SukuLinja" rows. Showing the rows hides the text and
 * leaves every row with empty text shrunk to zero scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ColorPicker;

using UnityEngine.Networking;


public class SukulaisuusLista : MonoBehaviour
{
	public void OnOff()
	{
		GameObject[] suku = GameObject.FindGameObjectsWithTag("SukuLinja");
		GameObject jasen= GameObject.FindGameObjectWithTag("Jasen");

		if(!jasen.GetComponent<Text>().enabled)
		{
			foreach(GameObject su in suku)
				su.transform.localScale = new Vector3(0.0f,0.0f,0.0f);

			jasen.GetComponent<Text>().enabled = true;
		}
		else
		{
			foreach(GameObject su in suku)
			{
				su.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				if(su.GetComponentInChildren<Text>().text=="")
				{
					su.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
				}
			}
			jasen.GetComponent<Text>().enabled = false;
		}
	}
}
