/*
 * Holds one person's data, filled in one GEDCOM tag at a time by Aseta. Event tags (BIRT, DEAT,
 * RESI, BURI, CHAN, OBJE) only set the context field tarkenne, and the DATE, CITY, CTRY, STAE and
 * PLAC values that follow are routed by that context, so an event tag must arrive before its
 * sub-tags. Most event values keep the first one seen. Display strings such as Syntynyt, Kuollut
 * and Elaa are built by appending each accepted part. Tags with no handling are collected as text
 * in Puuttuvat.
 */
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using System;

namespace AssemblyCSharp{
    /**
 * <b>Yksilo</b> Henkilön tiedot tallentava scripti.
 */
    public class Yksilo : MonoBehaviour
    {
        public int Nro; /** nro pitää olla hashille hyödyllinen*/
        public string[] VID = new string[] { "", "" };
        public string ID; // BFV: ei hyödyllinen, koska ei sovellu hashiksi
        public string Nayttonimi;
        public string Etunimet;
        public string Omasukunimi;
        public string Aviosukunimi;
        public string Sukupuoli;
        public string Syntynyt;
        public string Elaa;
        public string Kuollut;
        public string Muutettu;
        /// <summary>
        /// Room for 40 lineage strings; ValitseSukuLinja reads only the first Sukulaisuuksia
        /// entries of this array.
        /// </summary>
        public string[] Sukulaisuus = new string[40];
        public int Sukulaisuuksia;
        public string Sivuhttp = "";
        public string KuvaWWW = ""; // JULKI-versio: etäkuvan osoite
        /// <summary>
        /// Index into Sukulaisuus of the lineage last matched by ValitseSukuLinja.
        /// </summary>
        public int ValittuSukulinja;
        public string Huom;
        /// <summary>
        /// Gathers " TAG=value" pieces for tags with no handling, e.g. a CITY before any event adds
        /// " CITY=Turku".
        /// </summary>
        public string Puuttuvat; // TURHIA SEN JÄLKEEN, KUN KAIKKI ON MÄPÄTTY.
        public bool naytossa;  // Kun henkilön nimi on kuvaruudulla.

        // Yksilo luetaan GedCom-tietokannasta

        string Indi;
        public string GedName;
        string NameGivn;
        string NameSurn;
        string Name_Mar;
        string Sex;

        string BirtDate;
        DateTime BirtDateTime;
        /// <summary>
        /// Birth year from the BIRT date; it stays 0 when no year is found or the year falls
        /// outside 1300..2030.
        /// </summary>
        public float BirtDateYear;
        string BirtCity;
        string BirtStae; 
        string BirtCtry;
        string BirtNote;

        string DeatDate;
        string DeatCity;
        string DeatStae;
        string DeatCtry;
        string DeatNote;

        string ResiDate;
        string ResiCity;
        string ResiStae;
        string ResiCtry;   
        string ResiNote;

        string BuriDate;
        string BuriCity;
        string BuriStae;
        string BuriCtry;
        string BuriNote;

        string ChanDate;
        string ChanTime;
        string Notes = "";
        string Fam;
        string FamC;
        string FamS;

        /// <summary>
        /// Current event context, set by event tags and by FORM under OBJE. It starts empty, so
        /// date and place tags before any event go to Puuttuvat.
        /// </summary>
        string tarkenne = "";

        /// <summary>
        /// Scratch values reused across Aseta calls.
        /// </summary>
        bool ok;
        string[] osateksti;
        char[] charSpace = {' '}; // string.Split():n erotinmerkki
        char[] charSlash = {'/'}; // string.Split():n erotinmerkki

        /**
        * Luo henkilön id:n
        * @param int nro
        * @param string id
        */
        public void LuoID(string id,int nro){
            ID = id;
            Nro = nro;
        }
        /**
        * Tietojen asettaminen
        * @param string Parametri
        * @param string teksti
        */
        public void Aseta(string parametri, string teksti){
            switch(parametri){
            case "NAME":
                GedName = teksti;
                if(teksti != ""){
                    // For "Matti /Virtanen/" the space split gives "Matti" and the slash split
                    // gives "Matti " and "Virtanen", so Nayttonimi becomes "Matti\nVirtanen"; with
                    // no slash only the first word is shown.
                    osateksti = teksti.Split(charSpace, StringSplitOptions.RemoveEmptyEntries);
                    Nayttonimi = osateksti[0];
                    osateksti = teksti.Split(charSlash, StringSplitOptions.RemoveEmptyEntries);
                    if(osateksti.GetUpperBound(0) > 0) {
                        Nayttonimi = Nayttonimi + "\n" + osateksti[1];
                    }
                } else{
                    Nayttonimi = "";
                }
                break;
            case "GIVN":
                Etunimet = teksti;
                NameGivn = teksti;
                break;
            case "SURN":
                Omasukunimi = teksti;
                NameSurn = teksti;
                break;
            case "_MAR":
                Aviosukunimi = teksti;
                Name_Mar = teksti;
                break;
            case "SEX":
                Sukupuoli = teksti;
                Sex = teksti;
                break;
            // UUDET ARVOT
            case "FAMC":
                FamC = teksti;
                break;
            case "BIRT":  // ==================================
            case "DEAT":
            case "RESI":
            case "BURI":
            case "CHAN":
            case "OBJE":    
                // The event line's own text is ignored; only the context is remembered for the
                // sub-tags that follow.
                tarkenne = parametri;
                break;
            case "NOTE": // Notes ................................
                // Appends a space, the tag and the text with no gap, e.g. NOTE "born abroad" adds
                // " NOTEborn abroad" to both fields.
                Huom = Huom + " " + parametri +  teksti;
                Notes = Notes + " " + parametri +  teksti;
                break;
            case "CONT": // Fortsettelse TILLÅTET
		        Huom = Huom + " " + parametri +  teksti;
                Notes = Notes + " " + parametri +  teksti;
		        break;
            case "FORM":
                // Under OBJE a known MIME type replaces the context, so later DATE or place tags
                // go to Puuttuvat until the next event tag; any other FORM value leaves tarkenne
                // as OBJE.
                if(tarkenne == "OBJE"){
                    // Ruotsin sivulle viittaava linkki.
                    if(teksti == "text/html"){
                        tarkenne = teksti;
                    }
                    if(teksti == "image/jpeg"){
                        // Suomen sivulle viittaava kuvan osoite.
                        tarkenne = teksti;
                    }
                } else{
                    // Outside OBJE the context is prefixed to the tag, e.g. under RESI, FORM "x"
                    // adds " RESIFORM=x".
                    Puuttuvat = Puuttuvat +" "+ tarkenne +  parametri + "=" + teksti;
                }
                break;
            case "FILE":  // FILE?
                // The picture address comes from any FILE line containing .jpg, .jpeg or .png,
                // whatever the context, and a later match overwrites it; the match is
                // case-sensitive, so ".JPG" is not taken.
                if(teksti.Contains(".jpg")){
                    KuvaWWW = teksti; 
                }
                if(teksti.Contains(".jpeg")){
                    KuvaWWW = teksti; 
                }
                if(teksti.Contains(".png")){
                    KuvaWWW = teksti; 
                }
                break;
            case "DATE":
                switch(tarkenne){
                case "DEAT":   
                    // Each event keeps its first date; repeated DATE lines under the same event
                    // are dropped.
                    if(DeatDate == null){
                        Kuollut = teksti;
                        DeatDate = teksti;
                    }
                    break;
                case "BURI":                        
                    // Kuollut is shared with DEAT, so a burial date replaces what was shown, e.g.
                    // DEAT DATE "1900" and DEAT CITY "Turku" give "1900 Turku", then BURI DATE
                    // "1901" leaves just "1901".
                    if(BuriDate == null){
                        Kuollut = teksti;
                        BuriDate = teksti;
                    }
    			    break;				
                case "CHAN":
                    if(ChanDate == null){
                        Muutettu = teksti;
                        ChanDate = teksti;
                    }
                    break;
                case "BIRT":  
                    if(BirtDate == null){
                        Syntynyt = teksti;
                        BirtDate = teksti;
                        // DateTime.TryParse uses the current culture, so whether a GEDCOM date
                        // such as "12 MAR 1850" parses depends on it; when it fails, the year is
                        // looked for word by word.
                        ok = DateTime.TryParse(BirtDate, out BirtDateTime);
                        if(ok){
                            BirtDateYear = BirtDateTime.Year;
                        } else{
                            // Vvv.pp.kkkk Syntymäaikakin tämän muotoisena, pelkkä syntymävuosi.
                            osateksti = teksti.Split(charSpace, StringSplitOptions.RemoveEmptyEntries);
                            // E.g. "ABT 1850" gives 1850, since "ABT" is no number and is passed
                            // over.
                            foreach(string s in osateksti){
                              // A number outside 1300..2030 resets the year to 0, and a later
                              // numeric word can still replace it; a word that is no number keeps
                              // the year found so far.
                              if(float.TryParse(s, out float vuosi)){
                                  BirtDateYear = vuosi;
                                  if(BirtDateYear > 2030 || BirtDateYear < 1300){
                                      BirtDateYear = 0;
                                  } 
                              }
                            }
                        }
                    } break;
                default:
                    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
                    break;
                }
                break;
            case "CITY": // ==================================
                switch(tarkenne){
                case "BIRT":  
                    if(BirtCity == null){
                        // If no date has arrived yet, the display string starts with a space, e.g.
                        // " Turku".
                        Syntynyt = Syntynyt + " " +  teksti;
                        BirtCity = teksti;
                    }
                    break;
                case "RESI":
                    if(ResiCity == null){
                        Elaa = Elaa +" "+ teksti;
                        ResiCity = teksti;
                    }
                    break;
                case "DEAT":
                    if(DeatCity == null){
                        Kuollut = Kuollut +" "+ teksti;
                        DeatCity = teksti;
                    }
                    break;
                case "BURI":  
                    if(BuriCity == null){
                        Kuollut = Kuollut +" "+ teksti;
                        BuriCity = teksti;
                    }
				    break;
			    default:
				    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
				    break;
                }
                break;
            case "CTRY": // ==================================
                switch(tarkenne){
                case "BIRT":  
                    if(BirtCtry == null){
                        Syntynyt = Syntynyt +" "+ teksti;
                        BirtCtry = teksti;
                    }
                    break;
                case "RESI":
                    if(ResiCtry == null){
                        Elaa = Elaa +" "+ teksti;
                        ResiCtry = teksti;
                    }
                    break;
                case "DEAT":
                    if(DeatCtry == null){
                        Kuollut = Kuollut + " " + teksti;
                        DeatCtry = teksti;
                    }
                    break;
                case "BURI":  
                    if(BuriCtry == null){
                        Kuollut = Kuollut + " " + teksti;
                        BuriCtry = teksti;
                    }
				    break;                        
			    default:
				    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
				    break;
                }
                break;
            case "STAE": // ==================================
                switch(tarkenne){
                case "BIRT":  
                    if(BirtStae == null){
                        BirtStae = teksti;
                    }
				    break;
                case "RESI":
			        // For RESI, DEAT and BURI the state is stored only while that event's city is
			        // still unset, so a STAE that comes after CITY is dropped.
			        if(ResiCity == null){
                        ResiStae = teksti;
                    }
                    break;
			    case "DEAT":
				    if(DeatCity == null){
                        DeatStae = teksti;
                    }
				    break;
                case "BURI":  
                    if(BuriCity == null){
                        BuriStae = teksti;
                    }
				    break;
			    default:
				    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
				    break;
                }
                break; 
            case "PLAC": // ==================================
                switch(tarkenne){
                case "BIRT":  
                    if(BirtStae == null){
                        // BirtStae is null inside this branch, so the stored value is just teksti.
                        BirtStae = BirtStae + teksti;
                    }
				    break;
                case "RESI":
			        // Same city-based condition as for STAE, writing the place into the state
			        // field.
			        if(ResiCity == null){
                        ResiStae = teksti;
                    }
                    break;
			    case "DEAT":
				    if(DeatCity == null){
                        DeatStae = teksti;
                    }
				    break;
                case "BURI":  
                    if(BuriCity == null){
                        BuriStae = teksti;
                    }
				    break;
			    default:
				    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
				    break;
                }
                break; 
            // Addresses are dropped without being added to Puuttuvat.
            case "ADDR": break;
            default: // ==================================
			    // Any other tag, e.g. FAMS, is kept only as text in Puuttuvat.
			    Puuttuvat = Puuttuvat +" "+ parametri + "=" + teksti;
			    break;
            }
        }	
    }	
}
