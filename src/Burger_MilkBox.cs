/*
 * Drag-and-pour handler for a milk carton with a separate cap. A press lifts the cap onto
 * moveableParent so it follows the dragged box. A release parks the cap back under
 * stationaryParent at capStaionT and tweens the box to returningPos. Touching an object named
 * "Bowl" sets isCollided, which stops all further mouse handling. It also starts a pour sequence
 * that ends by sending the inspector-set methodToCall to the manager's GameObject.
 */
using UnityEngine;
using System.Collections;

public class Burger_MilkBox : MonoBehaviour {
    public bool canTransferMixture;
    private Vector3 screenSpace;
    private Vector3 offset;
    public Vector3 returningPos;
    private bool isCollided;

    public GameObject bowlMilk;
    public GameObject boxCap, moveableParent, stationaryParent;
    public Transform capMoveT, capStaionT;
    public ParticleSystem waterParticle;

    public BunMakingManager _manager;
    /// <summary>
    /// This name must match a method on a component of the manager's GameObject. SendMessage
    /// requires a receiver by default, so Unity logs an error if none is found.
    /// </summary>
    public string methodToCall;
    // Use this for initialization
    void Start () {
	
    }

    void OnMouseDrag()
    {
        if (canTransferMixture && !isCollided)
        { 
            // Uses the same depth and offset as OnMouseDown. The carton keeps its z, so only x and
            // y follow the cursor.
            Vector3 objPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)) + offset;
            transform.position = new Vector3(objPos.x, objPos.y, transform.position.z);
			// The carton's local y never drops below the resting height while dragged.
			if (transform.localPosition.y < returningPos.y) {
				transform.localPosition = new Vector3 (transform.localPosition.x, returningPos.y, transform.localPosition.z);
			}
        }
    }

    void OnMouseDown()
    {
        if (canTransferMixture && !isCollided)
        {
            screenSpace = Camera.main.WorldToScreenPoint(transform.position);
            offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));

            // The cap is reparented to moveableParent and tweened in its local space to capMoveT,
            // so it travels with the box.
            boxCap.transform.parent = moveableParent.transform;
            iTween.MoveTo(boxCap.gameObject, iTween.Hash("position", capMoveT.localPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(boxCap.gameObject, iTween.Hash("rotation", capMoveT.localEulerAngles, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    void OnMouseUp()
    {
        if (canTransferMixture && !isCollided)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            // The cap is reparented before the tweens because they run in local space.
            // capStaionT's local pose is therefore applied relative to stationaryParent.
            boxCap.transform.parent = stationaryParent.transform;
            iTween.MoveTo(boxCap.gameObject, iTween.Hash("position", capStaionT.localPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(boxCap.gameObject, iTween.Hash("rotation", capStaionT.localEulerAngles, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Bowl" && !isCollided)
        {
            // If contact happens mid-drag, isCollided also blocks OnMouseUp. The cap then stays on
            // moveableParent until the sequence puts it back.
            isCollided = true;
            StartCoroutine(CollidedE());
        }
    }

    /// <summary>
    /// Waits of 0.1, 0.5, 5, 1, 1, 0.7 and 1 s give these steps: move to the pour spot, pour at
    /// 65.11 degrees with the bowl's milk shown, tilt back, return, then a pause. During that pause
    /// the cap takes 0.5 s to go back under stationaryParent. A slide to x 1.7 follows, and the
    /// message goes out about 9.3 s after contact.
    /// </summary>
    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.113f, -0.226f, 0.9713f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        waterParticle.gameObject.SetActive(true);
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 65.11f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        SoundController._instance.PlayLiquidTransfer();
        bowlMilk.SetActive(true);

        yield return new WaitForSeconds(5f);


        SoundController._instance.StopLiquidTransferSound();
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        waterParticle.Stop();
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // The cap is restored here because the OnMouseUp path was skipped once isCollided was set.
        boxCap.transform.parent = stationaryParent.transform;
        iTween.MoveTo(boxCap.gameObject, iTween.Hash("position", capStaionT.localPosition, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(boxCap.gameObject, iTween.Hash("rotation", capStaionT.localEulerAngles, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.7f, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        _manager.gameObject.SendMessage(methodToCall);
        
    }
}
