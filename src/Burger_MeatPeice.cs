/*
 * A draggable meat piece that shows the beef or chicken model to match the manager's patty type.
 * It can be dragged only once `CanIntract`'s one-second delay has set `canTransfer`, and it glides
 * back to `returningPos` when released. Touching a collider tagged "MincerBowl" sets `isCollided`,
 * which locks out further dragging. It then reparents the piece under `bowlMeatParent`, lowers it
 * into the bowl and finally calls `_mincerTop.CanCapPlaced`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using velmeMex;
public class Burger_MeatPeice : MonoBehaviour
{

    public bool canTransfer;
    Vector3 screenSpace;
    Vector3 offset;
    public Vector3 returningPos;
    bool isCollided;
    public GameObject bowlMeatParent;
    public Burger_MincerTop _mincerTop;
    public GameObject beef, chicken;
    public Burger_PattyManager _manager;
    // Use this for initialization
    void Start()
    {
        // Reads `_manager._pattyType` in `Start`, so the type must already be set when this object
        // starts; any type other than Beef shows chicken.
        if(_manager._pattyType==Burger_PattyManager.PattyType.Beef)
        {
            beef.SetActive(true);
            chicken.SetActive(false);
        }
        else
        {
            chicken.SetActive(true);
            beef.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CanIntract()
    {
        StartCoroutine(CanIntractE());
    }
    private void OnMouseDrag()
    {
        if (canTransfer)
        {
            if (isCollided == false)
            {
                Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
                // Adding the offset taken in `OnMouseDown` keeps the grab point under the finger,
                // and `screenSpace.z` keeps the piece at its original depth from the camera.
                Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;

                transform.position = new Vector3(curPosition.x, curPosition.y, transform.position.z);
                // Clamps the drag so the piece never goes below the local height of its resting
                // position.
                if (transform.localPosition.y < returningPos.y)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, returningPos.y, transform.localPosition.z);
                }
            }
        }

    }

    private void OnMouseDown()
    {
        if (canTransfer)
        {
            if (isCollided == false)
            {
                //Calculate screen space for dragged and mouse position 
                screenSpace = Camera.main.WorldToScreenPoint(transform.position);
                offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
            }
        }
    }
    private void OnMouseUp()
    {
        if (canTransfer)
        {
            if (isCollided == false)
            {
                // Runs only if no bowl contact happened during the drag; once `isCollided` is
                // true, the release leaves the piece to `CollidedE`.
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "MincerBowl" && !isCollided)
        {
            isCollided = true;
            // Reparenting first makes the local-position tweens in `CollidedE` relative to
            // `bowlMeatParent`.
            transform.parent = bowlMeatParent.transform;
            StartCoroutine(CollidedE());
        }
    }
    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(.1f);
        // After 0.1 s the parent is snapped to its own origin, then the piece drops in two 0.7 s
        // tweens, each awaited, so `CanCapPlaced` fires about 1.5 s after contact.
        bowlMeatParent.transform.localPosition = Vector3.zero;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-0.006f, 0.0852f, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(-0.006f, 0f, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        _mincerTop.CanCapPlaced();

    }
    IEnumerator CanIntractE()
    {
        yield return new WaitForSeconds(1f);
        canTransfer = true;
    }
}
