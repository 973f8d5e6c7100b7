/*
 * Sidebar button for a vegetable topping. Once its unlock flag is set, a press spawns the topping
 * under `parent` and hands it the manager's current topping height. While locked, a press requests
 * a rewarded ad and unlocks the item if the result reads "Shown" half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using velmeMex;
using UnityEngine.UI;
public class SidebarTopping : MonoBehaviour {
    public Image imgOfThis;
    public GameObject itemToInstantiate,parent;
    public BurgerMakingMANAGER _manager;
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
            _manager.TypeVegi();
            imgOfThis.enabled = false;

            GameObject go = Instantiate(itemToInstantiate);
            go.transform.parent = parent.transform;
            // Setting `parent` keeps world scale, so local scale is reset to match the parent.
            go.transform.localScale = Vector3.one;
            // The prefab must carry `Burger_ToppingVegies`, or `GetComponent` returns null here.
            go.gameObject.GetComponent<Burger_ToppingVegies>().yPos = _manager.yPosTopping;
            SoundController._instance.PlaySidebarSelectItemSound();
        }
        else
        {
            AdsController._adsController.SHOW_REWARDED_UNITY();
            StartCoroutine(UnlockE());
        }
    }

    public void ObjectPointerUp()
    {
        imgOfThis.enabled = true;
    }
    IEnumerator UnlockE()
    {
        yield return new WaitForSeconds(0.5f);
        // A result that arrives after this single check does not unlock the item; clearing it
        // stops another button from consuming it.
        if (AdsController.videoResult == "Shown")
        {
            AdsController.videoResult = string.Empty;
            MyUtils.SetBool(keyToCheck, true);
            videoIcon.SetActive(false);
        }
    }
}
