/*
 * Drives the camera from touch input. A two-finger pinch changes the orthographic size or the
 * field of view. A one-finger drag places the camera at the target plus that frame's drag. A
 * finger held still moves a ring object under the touch. All input is ignored while the info or
 * notification canvas is enabled, and the ring is built in Start, which must run before Update
 * uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.ColorPicker;
using UnityEngine.Networking;
using RuntimeHandle;


public class SormiZoom : MonoBehaviour {

	public Transform target;
	public Touch kosketus;
	public Touch kosketus0;
	public float kerroin;
	private float scrx;
	private float scry;
	public GameObject info;
	public GameObject ilmoitukset;
	public GameObject rengas;

	/// <summary>
	/// Set by any pinch frame and cleared by the next single-touch frame, which is then skipped.
	/// </summary>
	private bool kaksoiskosketus;

	private Canvas infoCanvas;
	private Canvas ilmoituksetCanvas;


	void Start () {
		kaksoiskosketus=false;

		infoCanvas=info.GetComponent<Canvas>();
		ilmoituksetCanvas = ilmoitukset.GetComponent<Canvas>();

		// Replaces any inspector value with a new ring, parented to the target, whose mesh
		// RengasMesh.Luo builds.
		rengas = new GameObject("Rengas");

		rengas.AddComponent<RengasMesh>().Luo(10.0f,2.0f);
		rengas.transform.parent = target.transform;
		rengas.AddComponent<MeshRenderer>().material=Resources.Load<Material>("Forware");

	}

	void Update () 
	{
		if(infoCanvas.enabled) return;
		if(ilmoituksetCanvas.enabled) return;

		if(Input.touchCount==2)
		{
			Touch tc0 = Input.GetTouch(0);
			Touch tc1 = Input.GetTouch(1);
			Vector2 tcp0 = tc0.position-tc0.deltaPosition;
			Vector2 tcp1 = tc1.position-tc1.deltaPosition;
			float tcm0 = (tcp0-tcp1).magnitude;
			float tcm1 = (tc0.position-tc1.position).magnitude;
			// Previous spacing minus current spacing, so it is positive when the fingers close and
			// the view zooms out. Fingers 30 px closer at orthographic size 30 add 30*30/300 = 3,
			// giving 33.
			float tcd=tcm0-tcm1;

			if(GetComponent<Camera>().orthographic)
			{

				GetComponent<Camera> ().orthographicSize += tcd*GetComponent<Camera> ().orthographicSize/300.0f;
				GetComponent<Camera> ().orthographicSize = Mathf.Max(GetComponent<Camera> ().orthographicSize, 0.1f);
			}
			else
			{
				// At a 60 degree field of view, tcd 10 gives 66 degrees.
				GetComponent<Camera> ().fieldOfView += tcd*GetComponent<Camera> ().fieldOfView/100;
				GetComponent<Camera> ().fieldOfView = Mathf.Clamp(GetComponent<Camera> ().fieldOfView, 0.1f, 179.9f);
			}
			kaksoiskosketus=true;
		}

		if(Input.touchCount==1)
		{
			// The first one-finger frame after a pinch only clears the flag and returns, so the
			// remaining finger is not read as a drag start.
			while(kaksoiskosketus==true && Input.touchCount==1)
			{
				kaksoiskosketus=false;
				kosketus = Input.GetTouch(0);

				return;
			}

			kosketus = Input.GetTouch(0);

			if(kosketus.phase == TouchPhase.Began)
			{
				kosketus0=kosketus;
			}

			if (kosketus.phase == TouchPhase.Moved)
			{
				// Start minus current, so the offset runs opposite to the finger. Because
				// kosketus0 is reset below, this is a per-frame delta.
				scrx = kosketus0.position.x-kosketus.position.x;
				scry = kosketus0.position.y-kosketus.position.y;

				if(GetComponent<Camera>().orthographic)
				{
					kerroin = GetComponent<Camera> ().orthographicSize/300.0f;
				}
				else
				{
					kerroin = GetComponent<Camera> ().fieldOfView/100;
					// scry is computed from the already updated scrx: a delta of (10,4) gives scrx
					// 19 and scry 0.19+10 = 10.19.
					scrx = 1.5f*scrx + scry;
					scry = 0.01f*scrx + scry*2.5f;
				}

				// Jumps of 100 or more in a single frame are dropped.
				if(Mathf.Abs(scrx)<100 && Mathf.Abs(scry)<100)
				{
					// The position is set from the target each time and is not accumulated, so it
					// reflects only this frame's delta scaled by kerroin.
					this.transform.position = target.position+new Vector3 (scrx * kerroin, 0.0f, scry*kerroin);
				}
				kosketus0=kosketus;
			}

			if(kosketus.phase == TouchPhase.Stationary)
			{
				if( GetComponent<Camera>().orthographic)
				{
					rengas.transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(kosketus.position.x, kosketus.position.y, 50));
					rengas.transform.rotation = Quaternion.Euler(0,0,0);
				}
				else
				{
					rengas.transform.position = target.position+new Vector3(0,-50,0);
					rengas.transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(kosketus.position.x, kosketus.position.y, 100));
				}
			}
		}
	}
}
