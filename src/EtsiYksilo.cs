using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Finds the object tagged Henkilo whose relationship label under its selected line, or whose ID,
/// equals this button's text, and shows it in naytaYksilo. A relationship match toggles browsing:
/// clicking the same person again turns selaus off and clears henkilo, and any other match turns it
/// on. An ID match turns selaus off. The search stops at the first match.
/// </summary>
public class EtsiYksilo : MonoBehaviour {
    public GameObject henkilo;  //Tarkastelunäytössä oleva henkilö


    public NaytaYksilo naytaYksilo;

    public void AvaaUusiNaytto() {
        string teksti = gameObject.GetComponentInParent<TextMesh>().text;

        GameObject[] luettelo = GameObject.FindGameObjectsWithTag("Henkilo");
        foreach (GameObject ihminen in luettelo) {
            Yksilo yksilo = ihminen.GetComponentInParent<Yksilo>();
            if (yksilo.Sukulaisuus [yksilo.ValittuSukulinja] == teksti) {
                if (henkilo != null && henkilo == ihminen) {
                    naytaYksilo.selaus = false;
                    henkilo = null;
                } else {
                    naytaYksilo.selaus = true;
                    henkilo = ihminen;
                }
                naytaYksilo.Kohde = ihminen;
                return;
            } else if (ihminen.GetComponent<Yksilo>().ID == teksti) {
                naytaYksilo.selaus = false;
                henkilo = null;
                naytaYksilo.Kohde = ihminen;
                return;
            }
        }
    }
}
