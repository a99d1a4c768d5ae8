using UnityEngine;

#pragma warning disable CS0109
public class Tags : MonoBehaviour 
#pragma warning restore CS0109
{
	/// <summary>
	/// Tag shared by all person root objects; it must match the tag defined in the project.
	/// </summary>
	public const string henkilo = "Henkilo";
}
