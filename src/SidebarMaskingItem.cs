/*
 * Sidebar button for a masking sauce. When the flag under `keyToCheck` is set, pressing selects
 * `maskNumber` on the mask cursor, hides the icon, shows the bottle and brush, and hides the
 * lettuce base. Release restores the icon and hides the brush. While locked, pressing requests a
 * rewarded ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using velmeMex;
using UnityEngine.UI;
public class SidebarMaskingItem : MonoBehaviour
{
    public Image imgOfThis;
    public GameObject bottleToEnabled,objectMaskBrush,lettuceBase;
    public MaskCursor _maskCursor;
    public int maskNumber;
    public GameObject videoIcon;
    public string keyToCheck;
    // Use this for initialization
    void Start()
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            videoIcon.SetActive(false);
        }
    }

    public void ObjectPointerDown()
    {
        if (MyUtils.GetBool(keyToCheck))
        {
            _maskCursor.maskNo = maskNumber;
            imgOfThis.enabled = false;
            bottleToEnabled.SetActive(true);
            objectMaskBrush.SetActive(true);
            lettuceBase.SetActive(false);
        }
        else
        {
            AdsController._adsController.SHOW_REWARDED_UNITY();
            StartCoroutine(UnlockE());
        }
    }

    public void ObjectPointerUp()
    {
        // Runs on every release, locked or not, so the icon always reappears.
        imgOfThis.enabled = true;
        objectMaskBrush.SetActive(false);
    }
    IEnumerator UnlockE()
    {
        yield return new WaitForSeconds(0.5f);
        // Only a result of exactly "Shown" within this 0.5 s check unlocks; a later result is left
        // for the next press. Clearing it keeps another item's check from reusing it.
        if (AdsController.videoResult == "Shown")
        {
            AdsController.videoResult = string.Empty;
            MyUtils.SetBool(keyToCheck, true);
            videoIcon.SetActive(false);
        }
    }
}
