/*
 * When a switched-on toggle is clicked, its label is taken as a lineage code. Each object tagged
 * "Henkilo" whose lineage strings share a prefix with that code gets that lineage selected, and an
 * exact match also makes NaytaYksilo focus on that person.
 */
using UnityEngine.UI;
using UnityEngine;
using AssemblyCSharp;

public class ValitseSukuLinja : MonoBehaviour{

    public NaytaYksilo naytaYksilo;

    public void OnMouseUpAsButton(){
        if (gameObject.GetComponent<Toggle>().isOn){

            string Sukuhaara = gameObject.GetComponentInChildren<Text>().text;
            if(Sukuhaara.Length < 2){
                return;
            }
            foreach(var Henkilö in GameObject.FindGameObjectsWithTag("Henkilo")){
                var Yksilö = Henkilö.GetComponentInParent<Yksilo>();
                for(int I = 0; I < Yksilö.Sukulaisuuksia; I++){
                    // Either string may be the prefix, e.g. label "AB" matches "ABC" and "A";
                    // later matches overwrite, so the last matching index is kept.
                    if((Sukuhaara.Length <= Yksilö.Sukulaisuus[I].Length && Sukuhaara == Yksilö.Sukulaisuus[I].Substring(0, Sukuhaara.Length)) || 
                        (Sukuhaara.Length > Yksilö.Sukulaisuus[I].Length && Sukuhaara.Substring(0, Yksilö.Sukulaisuus[I].Length) == Yksilö.Sukulaisuus[I])){
                        
                        Yksilö.ValittuSukulinja = I;
                        if(Sukuhaara.Length == Yksilö.Sukulaisuus[I].Length){
                            naytaYksilo.selaus = false;
                            naytaYksilo.Kohde = Henkilö.GetComponentInChildren<ValitseKohde>().gameObject;
                        }
                    }
                }
            }
        }
            
    }
}
