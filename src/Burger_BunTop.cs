/*
 * Lets the player drag the top bun onto the object named BunTopPlate and reports the drop back to
 * the manager. Dragging works only once canTransfer is set, either by the manager or a second
 * after CanIntract, and stops for good once isCollided is set on reaching the plate. A release
 * short of the plate tweens it back to returningPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Burger_BunTop : MonoBehaviour
{
    public bool canTransfer;
    public bool isCollided;
    public Vector3 returningPos; //Initial Position where it will return

    private Vector3 screenSpace;
    private Vector3 offset;

    public BoxCollider boxCollider;
    public BurgerMakingMANAGER _manager;
    public GameObject mainParent;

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
                // offset, taken at mouse-down, keeps the grab point under the cursor instead of
                // snapping the centre to it, and screenSpace.z keeps the same camera depth.
                Vector3 p = Camera.main.ScreenToWorldPoint(v3) + offset; //follow the cursor
                transform.position = new Vector3(p.x, p.y, transform.position.z);
                // Local y never drops below returningPos.y, so the bun can't be dragged under its
                // rest height.
                if (transform.localPosition.y < returningPos.y)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, returningPos.y, transform.localPosition.z);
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
        if (other.gameObject.name == "BunTopPlate") // When collided with bun Top plate it sets it as parent
        {
            if (isCollided == false)
            {
                isCollided = true;
                // Parenting to the plate makes the bun move with it, and hide with it when the
                // manager deactivates the plate.
                transform.parent = other.transform;
                StartCoroutine(CollidedE());
            }
        }
        else if (other.gameObject.tag == "ToppingCollider")
        {
        }

    }

    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(.1f);
        SoundController._instance.PlayDoneEffectSound();
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // Starts the manager's coroutine by name, so this string must match BunTopTransfered; the
        // 1 s wait lets the 0.7 s settle tween end first.
        _manager.StartCoroutine("BunTopTransfered");
    }

    IEnumerator CanIntractE()
    {
        yield return new WaitForSeconds(1.0f);
        canTransfer = true;
    }
}
