using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using velmeMex;
using UnityEngine.UI;
/// <summary>
/// Sidebar button for the cheese-type topping. It works the same way as the vegetable button but
/// calls `TypeCheese` and sets the height on a `Burger_ToppingCheeseLettuce` component. A locked
/// press requests a rewarded ad and unlocks after a half-second check for "Shown".
/// </summary>
public class SidebarToppingSpecial : MonoBehaviour {
    public Image imgOfThis;
    public GameObject itemToInstantiate, parent;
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
            _manager.TypeCheese();
            imgOfThis.enabled = false;

            GameObject go = Instantiate(itemToInstantiate);
            go.transform.parent = parent.transform;
            // Reparenting preserves world scale, so the local scale is forced back to one under
            // the new parent.
            go.transform.localScale = Vector3.one;
            // Fails with a null reference if the spawned prefab lacks
            // `Burger_ToppingCheeseLettuce`.
            go.gameObject.GetComponent<Burger_ToppingCheeseLettuce>().yPos = _manager.yPosTopping;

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
        // Checked once, 0.5 s after the request; the shared result is cleared so only this unlock
        // uses it.
        if (AdsController.videoResult == "Shown")
        {
            AdsController.videoResult = string.Empty;
            MyUtils.SetBool(keyToCheck, true);
            videoIcon.SetActive(false);
        }
    }
}
