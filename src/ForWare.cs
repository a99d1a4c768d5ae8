/*
 * Builds a fixed 3D shape at start: empty node objects at set points, cylinders between node pairs
 * and a ring at one node. All parts are tagged CSign and gathered under Ankkuri. When Ankkuri is
 * not assigned, the first node becomes it. Moving and scaling Ankkuri last carries every attached
 * part with it.
 */
using UnityEngine;

public class ForWare : MonoBehaviour {
	public GameObject Ankkuri;

	void Start() {
		Piirra();
	}

	void Piirra() {
		GameObject f1 = LuoSolmu ("F01", 0, 0, 0);
		GameObject f2 = LuoSolmu ("F02",0, 10, 0);
		LuoPutki(f1, f2, 1);
		GameObject f3 = LuoSolmu ("F03", 4, 10, 0);
		LuoPutki(f2, f3, 1);
		GameObject f4 = LuoSolmu ("F04", 0, 6, 0);
		GameObject f5 = LuoSolmu ("F05", 4, 6, 0);
		LuoPutki(f4, f5, 1);
		GameObject f6 = LuoSolmu ("F06",10, 5, 0);
		GameObject rengas = LuoRengas(f6,  5, 0.5f);
		rengas.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
		rengas.transform.parent = Ankkuri.transform;
		Ankkuri.transform.position = new Vector3 (100f, 10f, 250f);
		Ankkuri.transform.localScale = new Vector3(10f, 10f, 10f);
	
	}

	GameObject LuoSolmu(string nimi, float x, float y, float z) {
		GameObject solmu = new GameObject ("GameObject");
		// The position is set before parenting, so the node keeps this world position under
		// Ankkuri.
		solmu.transform.position = new Vector3 (x, y, z);
		solmu.transform.localScale = new Vector3 (10f, 10f, 10f);
        
		solmu.name = nimi;
		solmu.tag = "CSign";

		if (Ankkuri == null) {
			Ankkuri = solmu;
		} else {
			solmu.transform.parent = Ankkuri.transform;
		}
     
		return solmu;
	}

	void LuoPutki(GameObject solmu1, GameObject solmu2, float halk) {
		GameObject putki=GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		float etaisyys = Vector3.Distance (solmu1.transform.position, solmu2.transform.position);
		// A Unity cylinder is two units tall, so half the distance as the y scale spans the gap.
		// For example, nodes at (0,0,0) and (0,10,0) give a y scale of 5, centred at (0,5,0).
		putki.transform.localScale = new Vector3(halk, etaisyys*0.5f, halk);
		putki.transform.position = Vector3.Lerp (solmu1.transform.position, solmu2.transform.position, 0.5f);
		// Pointing the cylinder's up axis along the line between the nodes aligns it with them.
		putki.transform.up =solmu1.transform.position - solmu2.transform.position;
		putki.tag = "CSign";
		putki.GetComponent<MeshRenderer> ().material = Resources.Load<Material>("Forware");
		if (Ankkuri != null) {
			putki.transform.parent = Ankkuri.transform;
		}
	}

	/// <summary>
	/// Places a sphere of the given diameter at a node's position.
	/// </summary>
	void LuoPallo(GameObject solmu1, float halk) {
		GameObject pallo = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		pallo.transform.localScale = new Vector3(halk, halk, halk);
		pallo.transform.position = solmu1.transform.position;
		pallo.tag = "CSign";
		if (Ankkuri != null) {
			pallo.transform.parent = Ankkuri.transform;
		}
	}


	/// <summary>
	/// The ring mesh comes from RengasMesh.Luo with the two radii; it is placed at the node and
	/// drawn with the Forware material.
	/// </summary>
	GameObject LuoRengas(GameObject solmu, float radius1, float radius2)	{
		GameObject rengas = new GameObject("Rengas");
		RengasMesh ring = rengas.AddComponent<RengasMesh>();
		rengas.transform.position=solmu.transform.position;
		ring.Luo (radius1, radius2);
		MeshRenderer rend = rengas.AddComponent<MeshRenderer>();
		rend.material = Resources.Load<Material>("Forware");
		return rengas;
	}

}
