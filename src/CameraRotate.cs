/*
 * Tilts a camera anchor around its local X axis through a slider, which vertical mouse drags nudge
 * while `camRotate` is true. `OnSliderChange`, hooked to the slider, copies the slider value into
 * the anchor's X Euler angle and keeps Y and Z.
 */
using UnityEngine;
using UnityEngine.UI;
using velmeMex;
public class CameraRotate : MonoBehaviour
{
    public Transform myCameraAnchor;
    Vector3 previousPos = new Vector3();
    Vector3 currentPos = new Vector3();
    float difference;
    float differenceX;
    float differenceY;
    public bool camRotate;
    public Slider sliderCam;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (camRotate)
        {
            if (Input.GetMouseButtonDown(0))
            {
                previousPos = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                currentPos = Input.mousePosition;
                difference = Vector3.Distance(previousPos, currentPos);
                differenceY = currentPos.y - previousPos.y;
                differenceX = currentPos.x - previousPos.x;
                // Any vertical move over half a pixel since the last step changes the slider by
                // exactly 1, so a 30-pixel jump in one frame still counts as one step; the
                // slider's own min and max bound the angle.
                if ( differenceY > 0.5f)
                {
                    sliderCam.value++;
                    // Resetting the reference point after each step measures the next step from
                    // here, not from the press point.
                    previousPos = currentPos;
                }

                if (differenceY < -0.5f)
                {
                    sliderCam.value--;
                    previousPos = currentPos;
                }
            }
        }
    }
    public void OnSliderChange()
    {
        myCameraAnchor.transform.localEulerAngles = new Vector3(sliderCam.value, myCameraAnchor.transform.localEulerAngles.y, myCameraAnchor.transform.localEulerAngles.z);
    }
}
