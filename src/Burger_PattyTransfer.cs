/*
 * Lets the player drag the patty onto the object tagged PattyCollider, then tells the manager it
 * landed. The manager's PattyTransferE calls CanIntract, which a second later allows dragging and
 * turns this box collider on; until then pointer events do nothing. A drop away from the target
 * tweens it back to returningPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Burger_PattyTransfer : MonoBehaviour
{
    public bool canTransfer;
    public bool isCollided;
    public Vector3 returningPos; //Initial Position where it will return

    private Vector3 screenSpace;
    private Vector3 offset;

    public BoxCollider boxCollider;
    public BurgerMakingMANAGER _manager;

    void Start()
    {

    }

    public void CanIntract()
    {
        StartCoroutine(CanIntractE());
    }

    void OnMouseDrag()
    {
        if (canTransfer == true)
        {
            if (isCollided == false)
            {
                Vector3 v3;
                v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
                // Uses the grab offset from mouse-down; z is kept, so the patty moves only in the
                // screen plane.
                Vector3 p = Camera.main.ScreenToWorldPoint(v3) + offset; //follow the cursor
                transform.position = new Vector3(p.x, p.y, transform.position.z);
                // Local y is held at 0.053 or above, the patty's lowest allowed drag height.
                if (transform.localPosition.y < .053f)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, .053f, transform.localPosition.z);
                }
            }
        }
    }
    void OnMouseDown()
    {
        if (canTransfer == true)
        {
            if (isCollided == false)
            {
                SoundController._instance.PlayButtonTapSound();
                screenSpace = Camera.main.WorldToScreenPoint(transform.position);
                offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
            }
        }
    }

    void OnMouseUp()
    {
        if (canTransfer == true)
        {
            if (isCollided == false)
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PattyCollider")
        {
            if (isCollided == false)
            {
                isCollided = true;

                // Both colliders go off at the first hit so no further trigger events occur
                // between them.
                boxCollider.enabled = false;
                other.gameObject.GetComponent<BoxCollider>().enabled = false;
                transform.parent = other.transform; //Set collided object as parent

                StartCoroutine(CollidedE());
            }

        }

    }

    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(.1f);
        SoundController._instance.PlayDoneEffectSound();
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // Sent by name after the 0.7 s settle tween has ended; the manager's PattyTransferedE
        // carries the flow on.
        _manager.SendMessage("PattyTransferedE");
    }

    IEnumerator CanIntractE()
    {
        yield return new WaitForSeconds(1f);
        canTransfer = true;
        boxCollider.enabled = true;
    }
}
