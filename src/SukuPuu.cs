/*
 * Builds a 3D family tree from a GEDCOM export. LueGedcom finds and unzips the export archive,
 * then hands the extracted Ancestors file to LuoSukuPuu. That method creates one Henkilo-tagged
 * object per individual, links children to parents through family records, and labels each person
 * and places them along z by birth year. Sukulaisuudet then pushes lineage strings from the person
 * numbered 0 up through parents and calls MuodostaPuu. Putket_On and Putket_Off show or hide the
 * cylinders joining children to parents. All passes find people again through the tag, so parsing
 * must finish first.
 */
using System.IO;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using AssemblyCSharp;

using RuntimeHandle;

public class SukuPuu
{
	private WWW www;
	private int virhekohta;
	private GameObject yksilo;
	private bool perhe;
	private string Husb;
	private string Wife;
	public int hn;
	public static string hakemisto;
	public float siirto = 100;
	public static Color nvari;
	public static Color mvari;
	public static int pisinSukuLinja;
	public static int enitenSukuLinjoja;
	/// <summary>
	/// Static, so it keeps its value across calls. Each step adds 1 when it succeeds and subtracts
	/// 1 when it fails, and the running total is returned.
	/// </summary>
	private static int loytyi;

	
	/// <summary>
	/// On a desktop run where the unzip works and the Ancestors file exists, the result is one
	/// higher than before the call. On Android with the Download archive also present, it is two
	/// higher.
	/// </summary>
	public int LueGedcom()
	{
		try
		{
			hakemisto=Application.dataPath;
			hakemisto=hakemisto.Replace("file:///","");
			string zip="export-geni.zip";

			string zipFilePath = hakemisto+"/"+zip;
			string exportLocation = hakemisto;

			// Progress marker quoted in the error message, so a failure can be placed between
			// steps.
			virhekohta=36;
			if(Application.platform!=RuntimePlatform.Android)
			{
				exportLocation = Application.persistentDataPath;
				zipFilePath=Application.persistentDataPath+"/"+zip;

				String[] arguments = Environment.GetCommandLineArgs();
				virhekohta=41;

				foreach(string arg in arguments)
				{
					Ilmoitukset.Kirjoita("Arg:"+arg);
				}
				
				virhekohta=45;
				// A second command-line argument naming an export-geni .zip replaces the default
				// archive path. Backslashes are turned into forward slashes.
				if(arguments.GetUpperBound(0)>0 && arguments[1].Contains("export-geni") &&  arguments[1].Contains(".zip"))
				{
					zipFilePath = arguments[1];
					zipFilePath = zipFilePath.Replace('\\', '/');
					Ilmoitukset.Kirjoita("Selain sisältää tiedoston");
				}
				
				hakemisto=Application.persistentDataPath;
			}
			
			Ilmoitukset.Kirjoita("Hakemisto:"+hakemisto);
			Ilmoitukset.Kirjoita("ZipFilePath:"+zipFilePath);
			Ilmoitukset.Kirjoita("ExportLocation:"+exportLocation);
			// Any exception here or earlier skips the Android check and lands in the catch. The
			// GEDCOM lookup below still runs.
			ZipUtil.Unzip(zipFilePath,exportLocation);
			

			if(Application.platform==RuntimePlatform.Android)
			{
				if(File.Exists("/storage/emulated/0/Download/export-geni.zip"))
				{
					loytyi+=1;
					www=new WWW("file:///storage/emulated/0/Download/export-geni.zip");
					int tdb=-1;
					// Spins until the load is done or a poll sees no growth in downloaded bytes.
					while(!www.isDone && www.bytesDownloaded>tdb)
					{
						tdb=www.bytesDownloaded;
					}
					Ilmoitukset.Kirjoita(www.text+" ladattu");
				}
				else
				{
						Ilmoitukset.Kirjoita("/storage/emulated/0/Download/export-geni.zip not found!");
						loytyi-=1;
				}
			}
			
		}
		catch(Exception e)
		{
			Ilmoitukset.Kirjoita("Virhe kohdan "+virhekohta.ToString()+" jälkeen:"+e.Message);
			loytyi-=1;
		}

		// hakemisto is the data path on Android and the persistent data path elsewhere, matching
		// where the archive was extracted.
		if (File.Exists(hakemisto+"/export-Ancestors.ged"))
		{
			loytyi+=1;
			LuoSukuPuu(hakemisto+"/export-Ancestors.ged");
		}
		else
		{
			loytyi-=1;
			Ilmoitukset.Kirjoita(hakemisto + "/export-Ancestors.ged not found!");
		}
		return loytyi;
	}


	/// <summary>
	/// Each GEDCOM line is split on spaces. A level-0 line ends the current record. An INDI record
	/// creates a person and takes the following tagged lines. A FAM record routes its lines to
	/// Perhe. Individuals must appear before the families that reference them.
	/// </summary>
	public void LuoSukuPuu(string gedComFilePath)
	{
		char[] sp = new char[1]{' '};
		nvari = Resources.Load<Material>("F_TEXT").color;
		mvari = Resources.Load<Material>("M_TEXT").color;
		
		www=LataaTiedosto.Tuo("file:///"+ gedComFilePath);
		
		StreamReader theReader = new StreamReader(gedComFilePath);
		if(theReader==null)
		{
			Ilmoitukset.Kirjoita(hakemisto+" not found or not readable");
		}
		else
		{
			string line;
			do
			{
				line = theReader.ReadLine();
				if(line != null)
				{
					// "1 NAME John /Smith/" becomes level 1, tag NAME and value "John /Smith/".
					string [] arvot = line.Split(sp,StringSplitOptions.RemoveEmptyEntries);
					int i = 0;
					foreach (string s in arvot)
					{
						if(i==0 && arvot[0]=="0")
						{
							yksilo=null;
							perhe=false;
							Husb="";
							Wife="";
						}
						
						// "0 @I1@ INDI" creates a person whose ID is the second token.
						if(i==2 && s=="INDI" && arvot[0]=="0")
						{
							yksilo = LuoYksilo(arvot[1]);
						}

						if(i==1 && int.Parse(arvot[0])>0 && yksilo!=null)
						{
							string tmp="";
							for(int t=2; t<arvot.Length-1; t++)
							{
								tmp = tmp + arvot[t]+" ";
							}
							// With only two tokens the loop adds nothing, so "1 BIRT" is passed as
							// tag BIRT with value BIRT.
							tmp = tmp + arvot[arvot.Length-1];
							yksilo.GetComponent<Yksilo>().Aseta(s,tmp);
						}
						
						if(i==2 && s=="FAM" && arvot[0]=="0")
						{
							perhe=true;
						}
						
						// Only lines with at least three tokens reach Perhe, so a bare tag line
						// inside a family is ignored.
						if(i==1 && perhe && arvot.GetUpperBound(0)>1 && int.Parse(arvot[0])>0)
						{
							Perhe(arvot);
						}
						i++;
					}
				}
				
			} while(line != null);
			
			theReader.Close();
		}
		// Gives each person a text label as a child object. Women are coloured from F_TEXT, men
		// from M_TEXT, and anyone else keeps the green default.
		GameObject[] hlot =	GameObject.FindGameObjectsWithTag(Tags.henkilo);
		foreach(GameObject hlo in hlot)
		{
			GameObject go;
			Color inv = new Color(0.1f,0.9f,0.1f,0.99f);
			
			go = new GameObject("GameObject");
			go.transform.parent = hlo.transform;
			go.tag="Teksti";
			
			go.AddComponent<MeshRenderer>();
			go.AddComponent<TextMesh>();
			go.GetComponent<TextMesh>().anchor=TextAnchor.UpperCenter;
			go.GetComponent<TextMesh>().text = hlo.GetComponent<Yksilo>().Nayttonimi;
			go.GetComponent<TextMesh>().characterSize = 1f;
			go.GetComponent<TextMesh>().color = inv;
			
			if(hlo.GetComponent<Yksilo>().Sukupuoli=="F")
				go.GetComponent<TextMesh>().color = nvari;
			if(hlo.GetComponent<Yksilo>().Sukupuoli=="M")
				go.GetComponent<TextMesh>().color = mvari;

			go.GetComponent<TextMesh>().transform.rotation= Quaternion.Euler(new Vector3 (120.0f,0.0f,180.0f));

			go.GetComponent<TextMesh>().GetComponent<Renderer>().enabled= true;

			go.GetComponent<TextMesh>().font=Resources.Load<Font>("Marlboro");
			go.GetComponent<TextMesh>().fontSize=50;
			go.GetComponent<MeshRenderer>().material=Resources.Load<Material>("Marlboro");
			float asema = hlo.GetComponent<Yksilo>().BirtDateYear;
			// The z coordinate is the birth year, which turns the z axis into a timeline.
			hlo.transform.position= new Vector3(0,3,asema);
			go.transform.localPosition= new Vector3(0,6,0);
		}
	}
	
	
	/// <summary>
	/// Creates an empty parent holding the Yksilo data and a child cylinder that carries the click
	/// and display components. Later code reaches the cylinder as child 0 or through
	/// GetComponentInChildren.
	/// </summary>
	private GameObject LuoYksilo(string indi)
	{
		GameObject yksilo;
		GameObject ygeom;
		
		yksilo = new GameObject("GameObject");

		ygeom = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		ygeom.transform.parent = yksilo.transform;
		ygeom.transform.localScale= new Vector3(10,6,10);

		yksilo.tag=Tags.henkilo;
		yksilo.AddComponent<Yksilo>();
		yksilo.GetComponent<Yksilo>().LuoID(indi, hn);
		
		ygeom.AddComponent<ValitseKohde>();
		ygeom.AddComponent<NaytaYksilo>();
		ygeom.GetComponent<ValitseKohde>().naytaYksilo=ygeom.GetComponent<NaytaYksilo>();
		
		// Numbers are given in creation order, starting from the current hn.
		hn+=1;
		return yksilo;
	}
	
	
	/// <summary>
	/// HUSB and WIFE only store IDs. A CHIL line copies whichever of them has already been seen
	/// into the child's VID, with the husband in slot 1 and the wife in slot 0, so parent lines
	/// must come before child lines within a family.
	/// </summary>
	private void Perhe(string [] arvot)
	{
		switch(arvot[1])
		{
			case "CHIL":
			GameObject[] hlot =	GameObject.FindGameObjectsWithTag(Tags.henkilo);
			
			foreach(GameObject hl in hlot)
			{
				if(hl.GetComponent<Yksilo>().ID==arvot[2])
				{
					if(Husb!="")
						hl.GetComponent<Yksilo>().VID[1]=Husb;
					if(Wife!="")
						hl.GetComponent<Yksilo>().VID[0]=Wife;
				}
			}
			break;
			
			case "HUSB":
			Husb=arvot[2];
			break;
			
			case "WIFE":
			Wife=arvot[2];
			break;
		}
	}
	
	/// <summary>
	/// Seeds the person numbered 0 with its own gender code. It then passes every person's strings
	/// to their parents with the parent's code appended, and duplicates are skipped. A male root
	/// with a female mother gives "M" to the root, "MF" to the mother and "MFM" to her father.
	/// </summary>
	public void Sukulaisuudet()
	{
		GameObject[] hlot =	GameObject.FindGameObjectsWithTag(Tags.henkilo);
		int hi =0;
		// The scan stops at the last index, which is then tested again below.
		while(hlot[hi].GetComponent<Yksilo>().Nro!=0 && hi<hlot.GetUpperBound(0))
			hi++;

		if(hlot[hi].GetComponent<Yksilo>().Nro==0)
		{
			// Moves the root part of the way toward x = 0, scaled by the frame time.
			float a = -hlot[hi].transform.position.x;
			hlot[hi].transform.Translate(a * Time.deltaTime, 0, 0, hlot[hi].transform);

			Yksilo yk = hlot[hi].GetComponent<Yksilo>();
			if(yk.Sukulaisuuksia==0)
			{
				yk.Sukulaisuus[0]=yk.Sukupuoli;
				yk.Sukulaisuuksia=1;
			}
		}

		int i=0;
		foreach(GameObject hl in hlot)
		{
			bool a=false;
			bool b=false;
			Yksilo yksilo = hl.GetComponent<Yksilo>();
			string ids=yksilo.VID[1];
			string idd=yksilo.VID[0];
			int t=0;

			// Names have the form "index;display name". LuoSide builds and looks up edge names
			// from these.
			hl.name=i.ToString()+";"+yksilo.Nayttonimi;
			i++;

			// A single pass over every candidate parent. How far strings travel depends on the
			// order the tag search returns, because a parent visited before its child does not
			// pass on strings it gains later.
			for(; (a==false || b==false) && t<=hlot.GetUpperBound(0); t++)
			{
				Yksilo yhth = hlot[t].GetComponent<Yksilo>();
				if(ids==yhth.ID || idd==yhth.ID)
				{
					if(yksilo.Sukulaisuuksia>0)
					{
						int v = yhth.Sukulaisuuksia;
						// At most 40 strings per person, and each parent gets one entry per string
						// of the child.
						for(int w=v; w<40 && w<v+yksilo.Sukulaisuuksia; w++)
						{
							int k = 0;
							string sis = yksilo.Sukulaisuus[w-v]+yhth.Sukupuoli;
							while(k<yhth.Sukulaisuuksia && sis!=yhth.Sukulaisuus[k])
								k+=1;

							if(k==yhth.Sukulaisuuksia)
							{
								yhth.Sukulaisuus[k]=sis;
								yhth.Sukulaisuuksia+=1;
								// The cylinder grows 6 units taller per stored string, so people
								// reached by many lines stand taller.
								yhth.transform.GetChild(0).transform.localScale = new Vector3(10,yhth.Sukulaisuuksia*6,10);

								if(sis.Length > pisinSukuLinja) pisinSukuLinja = sis.Length;
								if(yhth.Sukulaisuuksia > enitenSukuLinjoja) enitenSukuLinjoja = yhth.Sukulaisuuksia;
								
							}
						}
					}
				}
			}
		}

		// The longest string length and the largest string count size the relationship buttons
		// created below.
		MuodostaPuu();
		
		//Sukulaisuus Landmarks. 
		GameObject ig = GameObject.FindGameObjectWithTag("InfoTausta");
		ig.AddComponent<LuoSukulaisuusPainikkeet>();
		ig.GetComponent<LuoSukulaisuusPainikkeet>().Luo(pisinSukuLinja, enitenSukuLinjoja);
	
	}

	/// <summary>
	/// Gives each person the material named by their gender. It fills in a missing parent birth
	/// year from the child's, and the parent search ends once both parents are found.
	/// </summary>
	private void MuodostaPuu()
	{
		siirto=0;
		GameObject[] hlot =	GameObject.FindGameObjectsWithTag(Tags.henkilo);
		foreach(GameObject hl in hlot)
		{
			bool a=false;
			bool b=false;
			int d=0;
			Yksilo yksilo = hl.GetComponent<Yksilo>();
			string ids=yksilo.VID[1];
			string idd=yksilo.VID[0];
			float p=hl.transform.position.x;
			float puoli=0;
			int t=0;
			
			hl.GetComponentInChildren<MeshRenderer>().material=Resources.Load<Material>(hl.GetComponent<Yksilo>().Sukupuoli);
			
			for(; (a==false || b==false) && t<=hlot.GetUpperBound(0); t++)
			{
				Yksilo yhth = hlot[t].GetComponent<Yksilo>();
				if(ids==yhth.ID || idd==yhth.ID)
				{
					// A child born in 1850 with a parent recorded before 1300 gives that parent
					// 1820.
					if(yhth.BirtDateYear < 1300 && yksilo.BirtDateYear > 1300)
					{
						yhth.BirtDateYear = yksilo.BirtDateYear - 30;
					}
					
					if(ids==yhth.ID)
					{
						if(yhth.Sukulaisuus[0]!=null && yhth.Sukulaisuus[0].Length>0)
						{
							// Halves for each extra character in the parent's first string: length
							// 1 gives 2100, length 3 gives 525.
							d=(int)(4200*Mathf.Pow(2,-yhth.Sukulaisuus[0].Length));
						}
						a=true;
					}
					else
					{
						if(yhth.Sukulaisuus[0]!=null && yhth.Sukulaisuus[0].Length>0)
						{
							d=(int)(4200*Mathf.Pow(2,-yhth.Sukulaisuus[0].Length));
						}
						b=true;
					}
					if(puoli > 1.0f)
						siirto+=puoli;
					
					if(puoli < -1.0f)
						siirto-=puoli;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws one edge from each person to each parent that can be found. An empty parent ID counts
	/// as already found, so the search ends as soon as nothing remains to find.
	/// </summary>
	public void Putket_On()
	{
		GameObject[] hlot =	GameObject.FindGameObjectsWithTag(Tags.henkilo);
		foreach(GameObject hlo in hlot)
		{
			bool a=false;
			bool b=false;
			string ids = hlo.GetComponent<Yksilo>().VID[1];
			string idd = hlo.GetComponent<Yksilo>().VID[0];
			int i=0;

			if(ids=="")
				a=true;
			
			if(idd=="")
				b=true;
			
			while((a==false || b==false) && i<=hlot.GetUpperBound(0))
			{
				Yksilo z = hlot[i].GetComponent<Yksilo>();
				// Because && binds tighter than ||, each parent slot matches only until that slot
				// is filled.
				if(a==false && ids==z.ID || b==false && idd==z.ID)
				{
					LuoSide(hlo,hlot[i],3);
					if(ids==z.ID)
						a=true;
					else
						b=true;
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// Reuses the edge named "solmu1-solmu2" if one exists, otherwise it makes a new cylinder.
	/// Calling it again after nodes move or after Putket_Off refits the same object.
	/// </summary>
	public void LuoSide(GameObject solmu1, GameObject solmu2, float halk)
	{
		GameObject[] etsinta = GameObject.FindGameObjectsWithTag("Side");
		GameObject lne = null;
		if(etsinta!=null)
		{
			int i=0;
			while(i<etsinta.Length && etsinta[i].name!=solmu1.name+"-"+solmu2.name)
				i=i+1;

			if(i<etsinta.Length)
				lne=etsinta[i];
		}
		
		if(lne==null)
		{
			lne = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		}
		
		float distance = Vector3.Distance(solmu1.transform.position, solmu2.transform.position);

		// Unity's cylinder primitive is 2 units tall, so a y scale of half the distance makes it
		// span exactly from node to node. A distance of 40 gives scale 20.
		lne.transform.localScale = new Vector3(halk, 0.5f*distance, halk);
		lne.transform.position = Vector3.Lerp(solmu1.transform.position, solmu2.transform.position, 0.5f);
		lne.transform.up = solmu1.transform.position - solmu2.transform.position;
		lne.name = solmu1.name+"-"+solmu2.name;
		lne.tag="Side";
		// The edge takes the material of the second node, which is the parent in Putket_On.
		lne.GetComponent<MeshRenderer>().material = Resources.Load<Material>(solmu2.GetComponent<Yksilo>().Sukupuoli);
	}
	
	/// <summary>
	/// Edges are shrunk to zero, not destroyed, so Putket_On finds them by name and restores them.
	/// </summary>
	public void Putket_Off()
	{
		GameObject[] go =GameObject.FindGameObjectsWithTag("Side"); 
		
		foreach(GameObject g in go)
		{
			g.transform.localScale = new Vector3(0,0,0);
		}
	}
}
