/*
 * Moves the baking tray between three stored local positions: in front of the oven, inside it, and
 * after baking. Clicks are gated by flags. EnterBakingPan slides the tray in front of the oven and
 * allows a push-in click, which moves it inside and asks the oven door to close.
 * PulloutBakingTrayFromOven later allows a pull-out click, after which BakedE moves the tray to
 * its final spot and reports the door closed.
 */
using UnityEngine;
using System.Collections;

public class Burger_BakingPan : MonoBehaviour
{
    public BoxCollider _boxCollider;
    public bool canPullOutTray;
    public bool canPushInTray;
    /// <summary>
    /// Both clicks also require this flag, and only EnterBakingPanE sets it.
    /// </summary>
    public bool canInteract = false;

    public Burger_OvenDoor _ovenDoor;

    public GameObject hintUp, hintDown;

    public Transform trayInfrontOfOven;
    public Transform trayInsideOven;
    public Transform trayAfterBaked;

    // Use this for initialization
    void Start () {

    }

    public void EnableColliderForSauceTransfer() {
        _boxCollider.enabled = true;
    }
    public void EnterBakingPan()
    {
        StartCoroutine(EnterBakingPanE());
    }

    IEnumerator EnterBakingPanE() {
        yield return new WaitForSeconds(1);
        canInteract = true;
        iTween.MoveTo(gameObject, iTween.Hash(
         "position", trayInfrontOfOven.localPosition, "time", 1f,
         "islocal", true,
         "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        // Push-in becomes possible with the hint, once the one-second slide into position is done.
        canPushInTray = true;
        hintUp.SetActive(true);

    }

    public void PulloutBakingTrayFromOven()
    {
        StartCoroutine(PulloutBakingTrayFromOvenE());
    }

    public IEnumerator PulloutBakingTrayFromOvenE() {
        yield return new WaitForSeconds(1);
        canPullOutTray = true;
        // Restores the collider that the push-in click turned off, so the pull-out click can
        // register.
        _boxCollider.enabled = true;
        hintDown.SetActive(true);
    }


    void OnMouseDown()
    {
        // Push-in is checked first. Each branch clears its own flag, so one click triggers one
        // move.
        if (canPushInTray && canInteract)
        {
            canPushInTray = false;
            iTween.MoveTo(gameObject, iTween.Hash(
             "position", trayInsideOven.localPosition, "time", 0.5f,
             "islocal", true,
             "easetype", iTween.EaseType.linear));
            _boxCollider.enabled = false;
            hintUp.SetActive(false);
            _ovenDoor.NowDoorClose();
        }
        else if(canPullOutTray && canInteract)
        {
            canPullOutTray = false;
            iTween.MoveTo(gameObject, iTween.Hash(
             "position", trayInfrontOfOven.localPosition, "time", 0.5f,
             "islocal", true,
             "easetype", iTween.EaseType.linear));
            hintDown.SetActive(false);
            StartCoroutine(BakedE());
        }
    }

    /// <summary>
    /// Waits out the 0.5 s pull-out move and half a second more, then runs the 1 s move to the
    /// after-baked spot before reporting to the oven door.
    /// </summary>
    IEnumerator BakedE() {
        yield return new WaitForSeconds(1);
        iTween.MoveTo(gameObject, iTween.Hash(
         "position", trayAfterBaked.localPosition, "time", 1f,
         "islocal", true,
         "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        _ovenDoor.OvenDoorClosed();
    }
}
