/*
 * Two-step switch for the oven. CanStartOven arms it after 1.2 s; a click then shows the on
 * texture and starts baking through the door. SwitchOffOven arms the second step; a click then
 * shows the off texture and lets the door open again.
 */
using UnityEngine;
using System.Collections;

public class Burger_OvenButton : MonoBehaviour {
    public Texture2D texButtonOff, texButtonOn;
    public Material mat;
    public bool canIgniteOn, canIgniteOff;
    public Burger_OvenDoor _OvenDoor;
    public GameObject hintGO;

    void OnMouseDown()
    {
        // The on flag is checked first, and each flag clears itself when used, so one click
        // consumes exactly one step.
        if (canIgniteOn)
        {
            canIgniteOn = false;
            hintGO.SetActive(false);
            mat.SetTexture("_MainTex", texButtonOn);
            _OvenDoor.DoorCloseNowBaking();
        }
        else if (canIgniteOff)
        {
            canIgniteOff = false;
            mat.SetTexture("_MainTex", texButtonOff);
            hintGO.SetActive(false);
            _OvenDoor.NowDoorOpenAgain();
        }
    }

    public void CanStartOven()
    {
        StartCoroutine(CanStartOvenE());
    }

    IEnumerator CanStartOvenE()
    {
        yield return new WaitForSeconds(1.2f);
        canIgniteOn = true;
        hintGO.SetActive(true);
    }

    public void SwitchOffOven()
    {
        hintGO.SetActive(true);
        canIgniteOff = true;
    }
}
