/*
 * Builds the relationship and line buttons from two templates found by tag. Luo clones the
 * SukuNappula template once per generation, up to 17, and stacks the clones downward under the
 * Sukulaisuudet object. It adds half-width MOM and DAD buttons side by side on the next row. It
 * then clones the SukuLinja template once per line, in a row to the right. Each clone is linked to
 * its own NaytaYksilo, the templates are deactivated and the line background canvas is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuoSukulaisuusPainikkeet : MonoBehaviour {
    public static int sukuPolvienLkMs;
    public static int sukuLinjojenLkMs;

    public void Luo(int sukuPolvienLkM, int sukuLinjojenLkM) {

        // The count is stored before the cap, so for 20 generations this field holds 20 while only
        // 17 rows are built.
        sukuPolvienLkMs = sukuPolvienLkM;

        if (sukuPolvienLkM > 17) { sukuPolvienLkM = 17; }       //Rajoitetaan sukupolvien lkm

        GameObject luettelo = GameObject.FindGameObjectWithTag("Sukulaisuudet");
        GameObject sukulaisuus = GameObject.FindGameObjectWithTag("SukuNappula");
        float w = sukulaisuus.GetComponent<RectTransform>().rect.width;
        float h = sukulaisuus.GetComponent<RectTransform>().rect.height;

        for (int i = 0; i < sukuPolvienLkM + 2; i++) {
            GameObject uusi = Instantiate<GameObject>(sukulaisuus);
            uusi.transform.SetParent(luettelo.transform);
            uusi.transform.localPosition = sukulaisuus.transform.localPosition;
            uusi.GetComponentInChildren<EtsiYksilo>().naytaYksilo = uusi.GetComponentInChildren<NaytaYksilo>();
            if (i < sukuPolvienLkM) {
                // Each row drops by one button height: with 3 generations the rows sit at 0, -h
                // and -2h, and MOM and DAD share the row at -3h.
                uusi.transform.localPosition = uusi.transform.localPosition + Vector3.down * i * h;
                uusi.name = "sukulaisuus" + i.ToString();
                uusi.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            } else       {
                if (i == sukuPolvienLkM)             {
                    uusi.name = "Emo";
                    uusi.GetComponent<Image>().color = SukuPuu.nvari;
                    uusi.GetComponentInChildren<Text>().text = "MOM";
                    uusi.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 1f, 1f);
                    uusi.transform.localPosition = uusi.transform.localPosition + Vector3.down * i * h;                     
                    uusi.transform.localPosition = uusi.transform.localPosition + Vector3.left * w * 0f;
                }
                if (i == sukuPolvienLkM + 1)            {
                    uusi.name = "Isa";
                    uusi.GetComponent<Image>().color = SukuPuu.mvari;
                    uusi.GetComponentInChildren<Text>().text = "DAD";
                    uusi.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 1f, 1f);
                    // Moving DAD down by (i-1) rows puts it on MOM's row, and the half-width shift
                    // to the right places it next to MOM.
                    uusi.transform.localPosition = uusi.transform.localPosition + Vector3.down * (i-1) * h;
                    uusi.transform.localPosition = uusi.transform.localPosition + Vector3.right * w * 0.5f;                 
                  
                }

            }
        }
        // The template is hidden only after cloning, so the clones made from it stay active.
        sukulaisuus.SetActive(false);
        sukuLinjojenLkMs = sukuLinjojenLkM;
        GameObject luettelo1 = GameObject.FindGameObjectWithTag("SukuLinjat");
        GameObject sukulinja = GameObject.FindGameObjectWithTag("SukuLinja");
        float wlinja = sukulinja.GetComponent<RectTransform>().rect.width;
        for (int i = 0; i < sukuLinjojenLkM; i++) {
            GameObject uusilinja1 = Instantiate<GameObject>(sukulinja);
            uusilinja1.transform.SetParent(luettelo1.transform);
            // Line buttons start at zero scale, so they are built but not shown.
            uusilinja1.transform.localScale = new Vector3(0f, 0f, 0f);
            uusilinja1.transform.localPosition = sukulinja.transform.localPosition;
            uusilinja1.transform.localPosition = uusilinja1.transform.localPosition + Vector3.right * i * wlinja;
            uusilinja1.name = "sukulinja" + i.ToString();
            uusilinja1.AddComponent<NaytaYksilo>();
            uusilinja1.GetComponent<ValitseSukuLinja>().naytaYksilo = uusilinja1.GetComponent<NaytaYksilo>();

        }
        sukulinja.SetActive(false);
        Canvas sukuTausta = GameObject.FindGameObjectWithTag("SukuLinjaTausta").GetComponent<Canvas>();
        sukuTausta.enabled=false;

    }
 
}
