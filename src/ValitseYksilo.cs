/*
 * On a click, makes this object the target of NaytaYksilo unless editing is active or the
 * person-details canvas is shown.
 */
using UnityEngine;

public class ValitseYksilo : MonoBehaviour{
    public NaytaYksilo naytaYksilo;
    public int editoidaan;

    private void OnMouseUpAsButton(){
        // vasen hiiren painike tai kosketus
        
        if(editoidaan>0){
            return;
        }
        if(GameObject.FindGameObjectWithTag("HenkiloTiedot").GetComponent<Canvas>().enabled){
            // Näytetään henkilön tiedot.
            return;
        }
        RaycastHit hit;
        // Checks that the nearest collider under the pointer is this object; with no hit, nothing
        // changes.
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if (hit.collider == null)
            return;

        if (hit.collider.gameObject == gameObject && (naytaYksilo != null)){
            naytaYksilo.selaus = false;
            naytaYksilo.Kohde = gameObject;
        }
    }
}
