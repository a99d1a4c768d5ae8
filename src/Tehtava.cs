/*
 * Reads Config.txt, from the persistent data path on Android and the data path elsewhere, as
 * whitespace-separated key and value lines. A GedCom key sets gedComFile. A Color_Map key needs
 * three numbers. Any exception ends the read and is reported through Ilmoitukset, so lines after a
 * failing one are not processed.
 */
using System.IO;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ColorPicker;
using UnityEngine.Networking;

using AssemblyCSharp;

public class Tehtava 
{
	static private WWW www;
	static private  int virhekohta;
	public static string hakemisto;
	public static string gedComFile;
	
	const string MAAR_COLOR_MAP = "Color_Map";
	const string FILE_GEDCOM = "GedCom";

	/// <summary>
	/// Windows and Unix line endings are both accepted, and tokens split on spaces or tabs.
	/// </summary>
	static private string[] charEOL = new string[] {"\r\n", "\n"};
	static private char[] charSpace = new char[] {' ', '\t'};
	static private char[] charSpecial = new char[] {' ', '=', '>', '<'};
	static private char[] charPutki = new char[] {'|', '=', '>', '<'};
	
	static string [] rivit;
	static string [] osat;
	
	public static void LueMaarittely()
	{
		try
		{
			// Android looks in the persistent data path, unlike the data path used on other
			// platforms.
			if(Application.platform==RuntimePlatform.Android)
			{
				hakemisto=Application.persistentDataPath;
			}
			else
			{
				hakemisto = Application.dataPath;
			}

			hakemisto=hakemisto.Replace("file:///","");
			
			if(File.Exists(hakemisto+"/Config.txt"))
			{
				// Without Config.txt www stays unset or released, and the read below throws into the catch.
				www = LataaTiedosto.Tuo(hakemisto+"/Config.txt");
			}
			
			string visu=System.Text.Encoding.UTF8.GetString(www.bytes);
			www.Dispose();
			if(visu==null) return;
			
			rivit = visu.Split(charEOL, StringSplitOptions.None);
			
			// A line such as "Color_Map 0.5 1 2" yields (0.5, 1, 2). Invariant culture means a
			// decimal comma fails to parse and ends the read.
			for(int i=0; i<rivit.Length; i++)
			{
				osat= rivit[i].Split(charSpace, StringSplitOptions.RemoveEmptyEntries);

				if(osat.Length!=0 && osat[0]!="")
				{
					switch(osat[0])
					{
						case MAAR_COLOR_MAP:
						if(osat.Length > 3)
						{
							Vector3 cm0 = new Vector3(float.Parse(osat[1], System.Globalization.CultureInfo.InvariantCulture),float.Parse(osat[2], System.Globalization.CultureInfo.InvariantCulture),float.Parse(osat[3], System.Globalization.CultureInfo.InvariantCulture));
						}
						break;
						
						case FILE_GEDCOM:
						// A GedCom line with no value is skipped.
						if(osat.Length > 1)
						{
							gedComFile = osat[1];
						}
						break;
					}
				}
			}
		}
		catch (Exception vir)
		{
			Ilmoitukset.Kirjoita("LueMaarittely: ERROR : " +vir.Message);
		}
	}
}
