/*
 * Handles clicks on person cylinders and colour editing. A click inside a marked UI panel is
 * ignored. Otherwise a raycast confirms the click hit this object and then either selects the
 * person for display or, in edit mode, loads the person's material into the RGB sliders. Update
 * recolours every person label when the shared text materials change, comparing against the last
 * colours it applied.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ColorPicker;

using AssemblyCSharp;
using RuntimeHandle;

public class ValitseKohde : MonoBehaviour {

	public NaytaYksilo naytaYksilo;
	public Material editoitava;
	public static Color varit;
	/// <summary>
	/// Shared by every instance: 0 means clicks select people, and above 0 means clicks pick
	/// materials to edit.
	/// </summary>
	public static int editoidaan;

	/// <summary>
	/// Static, so only the first instance to see a colour change recolours the labels, and the
	/// others then find nothing new.
	/// </summary>
	private static Color edellinen_nvari;
	private static Color edellinen_mvari;
	
	/// <summary>
	/// Returns early when the pointer lies inside the menu, the edit panel, or the person panel
	/// while that panel's canvas is enabled.
	/// </summary>
	void OnMouseUpAsButton ()
	{
		//MENU........
		if(RajataanAlueet("MenuRajat")==2)
			return;
		
		//EDITOINTI........
		if(RajataanAlueet("EditointiTaulunRajat")==2)
			return;
		
		//YKSILO........Vasemmalle avautuva taulu
		if(GameObject.FindGameObjectWithTag("HenkiloTiedot").GetComponent<Canvas>().enabled==true)
			if(RajataanAlueet("YksiloTaulunRajat")==2)
				return;
		
		
		RaycastHit hit;
		// Every cylinder carries this component and receives the click, so the raycast decides
		// which single one acts.
		Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
		
		if(hit.collider==null)
			return;

		if(hit.collider.gameObject==gameObject)
		{
			if(naytaYksilo!=null)
			{
				// Selection mode hands this object to the display. Edit mode loads the gender
				// material and shares the display with the FontEdit object, whose Fontti_Toggle
				// needs it.
				if(editoidaan==0)
				{
					naytaYksilo.selaus=false;
					naytaYksilo.Kohde=gameObject;
				}
				else
				{
					editoitava=Resources.Load<Material>(naytaYksilo.transform.GetComponentInParent<Yksilo>().Sukupuoli);
					GameObject.FindGameObjectWithTag("FontEdit").GetComponent<ValitseKohde>().naytaYksilo=naytaYksilo;
				}
			}
			
			if(editoidaan>0 && editoitava!=null)
			{
				GameObject.FindGameObjectWithTag("FontEdit").GetComponent<Toggle>().isOn=false;
				GameObject.FindGameObjectWithTag("FontEdit").GetComponent<Toggle>().transform.localScale=new Vector3(1.0f,1.0f,1.0f);
				
				// A Vuosisata target applies the material to the VS object and hides the font
				// toggle, because it has no person text.
				if(gameObject.tag == "Vuosisata")
				{
					naytaYksilo=null;
					GameObject.FindGameObjectWithTag("VS").GetComponent<MeshRenderer>().material=editoitava;
					GameObject.FindGameObjectWithTag("FontEdit").GetComponent<Toggle>().transform.localScale=new Vector3(0,0,0);
				}
				KomponenttienInputit();
			}
		}
	}


	/// <summary>
	/// Returns 2 when the mouse lies strictly inside the rectangle set by the markers, and 1
	/// otherwise. RajaKivi1 gives the left x and the top y, RajaKivi2 the bottom y, and RajaKivi3
	/// the right x.
	/// </summary>
	public int RajataanAlueet(string taulu)
	{
		// With no markers the defaults put the left edge at 770, which is right of 420, so no x
		// qualifies and the result is 1.
		float r=770.0f;
		float p=150.0f;
		float l=420.0f;
		float a=600.0f;
		
		GameObject[] obj = GameObject.FindGameObjectsWithTag(taulu); 
		
		foreach(GameObject o in obj)
		{
			
			if(o.name == "RajaKivi1")
			{
				r = o.transform.position.x;
				a = o.transform.position.y;
			}
			
			if(o.name == "RajaKivi2")
				p = o.transform.position.y;
			
			if(o.name == "RajaKivi3")
				l = o.transform.position.x;
		}
		
		if(Input.mousePosition.x > r && Input.mousePosition.x < l  && Input.mousePosition.y>p && Input.mousePosition.y< a) 
			return 2;
		return 1;
	}
	
	
	public void Fontti_Toggle()
	{
		if(naytaYksilo==null)
			return;

		if(GameObject.FindGameObjectWithTag("FontEdit").GetComponent<Toggle>().isOn)
		{
			// Material names follow the gender code, with "_TEXT" for the label variant, for
			// example F_TEXT.
			editoitava=Resources.Load<Material>(naytaYksilo.transform.GetComponentInParent<Yksilo>().Sukupuoli+"_TEXT");
		}
		else
		{
			editoitava=Resources.Load<Material>(naytaYksilo.transform.GetComponentInParent<Yksilo>().Sukupuoli);
		}
		KomponenttienInputit();
	}
	
	public void KomponenttienInputit()
	{
		Settings.editointiOtsikko.GetComponent<Text>().text=editoitava.name;
		
		GameObject.FindGameObjectWithTag("RED").GetComponent<SliderInputField>().editMat=editoitava;
		GameObject.FindGameObjectWithTag("GREEN").GetComponent<SliderInputField>().editMat=editoitava;
		GameObject.FindGameObjectWithTag("BLUE").GetComponent<SliderInputField>().editMat=editoitava;
		
		// Slider values run from 0 to 255, so a red channel of 0.5 shows as 127.5.
		GameObject.FindGameObjectWithTag("RED").GetComponent<SliderInputField>().slideri.value=(editoitava.color.r)*255.0f;
		GameObject.FindGameObjectWithTag("GREEN").GetComponent<SliderInputField>().slideri.value=(editoitava.color.g)*255.0f;
		GameObject.FindGameObjectWithTag("BLUE").GetComponent<SliderInputField>().slideri.value=(editoitava.color.b)*255.0f;
		
		GameObject.FindGameObjectWithTag("FFFFFF").GetComponent<SliderInputField>().editMat=editoitava;
	}
	
	public void Update()
	{
		if(naytaYksilo==null)
			return;

		if(!GameObject.FindGameObjectWithTag("FontEdit").GetComponent<Toggle>().isOn)
			return;
		
		Color nv=Resources.Load<Material>("F_TEXT").color;
		Color mv=Resources.Load<Material>("M_TEXT").color;
		
		// Skips the work while the colours match the last ones applied.
		if(edellinen_nvari==nv && edellinen_mvari==mv)
			return;
		
		GameObject[] tm = GameObject.FindGameObjectsWithTag(Tags.henkilo);
		
		foreach(GameObject n in tm)
		{
			if(n.GetComponent<Yksilo>().Sukupuoli=="F")
				n.GetComponent<Yksilo>().GetComponentInChildren<TextMesh>().color=nv;
			if(n.GetComponent<Yksilo>().Sukupuoli=="M")
				n.GetComponent<Yksilo>().GetComponentInChildren<TextMesh>().color=mv;
		}
		edellinen_nvari=nv;
		edellinen_mvari=mv;
	}
}
