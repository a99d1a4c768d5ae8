/*
 * Turns the object with the mouse. In MouseXAndY mode, yaw follows horizontal motion and pitch
 * follows vertical motion; the other modes move only one of the two.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    float rotationY = 0F;

    void Update () {
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + (Input.GetAxis("Mouse X") * sensitivityX);

            // Pitch is summed in a field rather than read back from the Euler angles, which come
            // back in the range 0 to 360, so the clamp sees signed values. With sensitivity 15, a
            // vertical motion of 5 gives 75, which is clamped to 60, and the angle is set to -60.
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);        //Matematiikan kirjastosta

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);

        }
	}

    void Start () {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;	
	}

}
