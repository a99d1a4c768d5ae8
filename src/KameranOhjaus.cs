using UnityEngine;

/// <summary>
/// Camera navigation by mouse, scroll wheel and touch; pauses while something is being edited.
/// </summary>
public class KameranOhjaus : MonoBehaviour
{
    public float y = 100f; //Tasokohtainen ylös-alas liike
    public Touch kosketus;
    public Touch kosketus0;
    private float xSpeed = 50.0f; //panoroidun kohteen ast.nopeus
    private float ySpeed = 500.0f;  //zoomin nopeus
    private float zSpeed = 50.0f; //kallistuksen nopeus
    public int siirretty;
    private float kerroin;
    private float scrx, scry;
    public float x, z;
    public static bool PaaOhjelmaAloitettu=false;
    private Vector3 kameranSijainti;

    /// <summary>
    /// Shared plane positions, public for other scripts.
    /// </summary>
    public static double[] TasoSijainti;

    private void Update()
    {
        // Any edit in progress blocks camera movement so drags go to the editor.
        if (ValitseKohde.editoidaan > 0) { //Jos editoidaan jotain ei liikutella kameraa
            return;
        }
        
        int kaksiSormea = 0;

        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButton(0))
            {
                // Ctrl plus drag rolls the camera about its own z axis instead of panning.
                if (Input.GetKey( KeyCode.LeftControl))
                {
                    float rotateY = -Input.GetAxis("Mouse X") * xSpeed;
                    rotateY *= Time.deltaTime;
                    
                    transform.Rotate(0, 0, rotateY );
                    return;
                }
                else
                {

                    // ohjaus siirtyy kameran suunnan mukaan, koska transform.forward, animoitu
                    //lisätty rotation 270 astetta.
                    x = -Mathf.Cos(-Mathf.Deg2Rad * transform.localEulerAngles.y) * Input.GetAxis("Mouse X") * xSpeed + Mathf.Sin(-Mathf.Deg2Rad * transform.localEulerAngles.y) * Input.GetAxis("Mouse Y") * zSpeed;
                    z = -Mathf.Sin(-Mathf.Deg2Rad * transform.localEulerAngles.y) * Input.GetAxis("Mouse X") * xSpeed - Mathf.Cos(-Mathf.Deg2Rad * transform.localEulerAngles.y) * Input.GetAxis("Mouse Y") * zSpeed;
                    // Resets the idle counter; after more than 10 frames without a press the pan
                    // stops.
                    siirretty = -1;
                }
            }
            else if (siirretty > 10)
            {
                x = 0;
                z = 0;
                // Pushes the counter far negative so the stop block does not rerun every frame.
                siirretty = -10000000;
            }
            siirretty++;

            // Zoom in perspective moves the camera; below height 1000 the step is a tenth, for
            // finer control near the tree.
            if (!transform.GetComponent<Camera>().orthographic)
            {
                if (transform.position.y < 1000f)
                {
                    y = -Input.GetAxis("Mouse ScrollWheel") * ySpeed * 0.1f;
                }
                else
                {
                    y = -Input.GetAxis("Mouse ScrollWheel") * ySpeed;
                }

                transform.position += new Vector3(x, y, z);
                // Keeps the camera at least 5 units above the plane.
                if (transform.position.y < 5f)
                {
                    transform.position = new Vector3(transform.position.x, 5f, transform.position.z);
                }
            }
            else
            {
                // Orthographic zoom scales the size by itself, e.g. a scroll of 0.1 on size 400
                // shrinks it by 40, and the height stays.
                transform.GetComponent<Camera>().orthographicSize = transform.GetComponent<Camera>().orthographicSize - Input.GetAxis("Mouse ScrollWheel") * transform.GetComponent<Camera>().orthographicSize;
                transform.position += new Vector3(x, 0, z);
            }
          
        }

        if (Input.touchCount == 2)
        { // Pinch to zoom edition    

            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
             
            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


            if (GetComponent<Camera>().orthographic)
            {
                // If the camera is orthographic...
                // ... change the orthographic size based on the change in distance between the touches.
                GetComponent<Camera>().orthographicSize += deltaMagnitudeDiff * GetComponent<Camera>().orthographicSize / 300;
                // Make sure the orthographic size never drops below zero.
                GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 0.1f);
            }
            else
            {
                // Otherwise change the field of view based on the change in distance between the touches.
                GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * GetComponent<Camera>().fieldOfView / 100;
                // Clamp the field of view to make sure it's between 0 and 180.
                GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
            }
            // Marks the pinch so the first single-finger frame after it is ignored rather than
            // read as a jump.
            kaksiSormea = 1;
        }

        if (Input.touchCount == 1)
        { // Move
            // Runs at most once: it clears the flag, records the touch and leaves.
            while (kaksiSormea > 0 && Input.touchCount == 1)
            {
                kaksiSormea = 0;
                kosketus = Input.GetTouch(0);
                return;
            }

            kosketus = Input.GetTouch(0);

            if (kosketus.phase == TouchPhase.Began)
            {
                kosketus0 = kosketus;
            }
            if (kosketus.phase == TouchPhase.Moved)
            {

                // Drag is measured against the previous frame's touch, giving a per-frame delta.
                scrx = kosketus0.position.x - kosketus.position.x;
                scry = kosketus0.position.y - kosketus.position.y;
                if (GetComponent<Camera>().orthographic)
                {
                    // Step scales with zoom so panning feels alike at any size, e.g. size 300
                    // gives a factor of 1.
                    kerroin = GetComponent<Camera>().orthographicSize / 300;
                }
                else
                {
                    kerroin = GetComponent<Camera>().fieldOfView / 100;
                    // In perspective the screen delta is mixed onto the tilted ground plane; scry
                    // uses the already updated scrx.
                    scrx = 1.5f * scrx + 1.0f * scry;
                    scry = 0.01f * scrx + 2.5f * scry;
                }
                // Deltas of 100 pixels or more in a frame are dropped as jumps.
                if (Mathf.Abs(scrx) < 100.0f && Mathf.Abs(scry) < 100.0f)
                {
                    transform.position = transform.position + new Vector3(scrx * kerroin, 0, scry * kerroin);
                }
                
                kosketus0 = kosketus;
            }

        }

    }

}
