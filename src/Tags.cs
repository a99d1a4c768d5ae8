/*
 * Holds the tag string that every person object carries and that person lookups search for.
 */
using UnityEngine;

public class Tags : MonoBehaviour 
{
	public const string henkilo = "Henkilo";
}
