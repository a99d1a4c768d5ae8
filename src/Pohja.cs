/*
 * Creates a cube primitive of the given size and name, kept in the static lauta field.
 */
using UnityEngine;

public class Pohja
{
  public static GameObject lauta;

  public void Muodosta(string nimi, Vector3 koko)
  {
    lauta = GameObject.CreatePrimitive(PrimitiveType.Cube);
    lauta.transform.localScale = koko;
    lauta.GetComponent<MeshRenderer>().material.name = "Metalli";
    lauta.name = nimi;
  }
  void Update()
  {

  }
}
