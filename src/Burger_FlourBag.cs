/*
 * Lets the player drag the flour bag and, once it touches an object named "Bowl", plays a fixed
 * pour animation and then reports to the manager. OnMouseDown stores the grab depth and offset,
 * OnMouseDrag reuses them, and OnMouseUp tweens the bag back to returningPos. The first trigger
 * sets isCollided, which blocks all three mouse handlers. Nothing here clears it, so the pour runs
 * only once.
 */
using UnityEngine;
using System.Collections;

public class Burger_FlourBag : MonoBehaviour {

    /// <summary>
    /// Must be set true from outside before the bag reacts to the mouse.
    /// </summary>
    public bool canTransferMixture;
    private Vector3 screenSpace;
    private Vector3 offset;
    public Vector3 returningPos;
    private bool isCollided;

    public GameObject flourPowderInBowl;
    public ParticleSystem yeastParticle;

    public BunMakingManager _manager;

    // Use this for initialization
    void Start () {
	
    }

    void OnMouseDrag()
    {
        if (canTransferMixture && !isCollided)
        { 
            // Unprojects the cursor at the depth captured on press and adds the press offset, so
            // the grabbed point stays under the cursor. The bag's own z is kept, so it moves only
            // in x and y.
            Vector3 objPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)) + offset;
            transform.position = new Vector3(objPos.x, objPos.y, transform.position.z);
			// Keeps the bag from being dragged below its resting height. The check is in local
			// space because returningPos is a local position.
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
        }
    }

    void OnMouseUp()
    {
        if (canTransferMixture && !isCollided)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Bowl"&& !isCollided)
        {
            isCollided = true;
            StartCoroutine(CollidedE());
        }
    }

    /// <summary>
    /// Waits of 0.1, 0.5, 5, 1, 1, 0.7 and 1 s give these steps: move to the pour spot, pour tilted
    /// to 45.11 degrees, tilt back, return, pause, then slide to x 1.7. FlourTransfered runs about
    /// 9.3 s after contact.
    /// </summary>
    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.1f, -0.226f, 0.9713f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        yeastParticle.gameObject.SetActive(true);
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 45.11f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        flourPowderInBowl.SetActive(true);
        SoundController._instance.PlaySugarDropSound();
        yield return new WaitForSeconds(5f);
        
        SoundController._instance.StopSugarDropSound();
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yeastParticle.Stop();
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.7f, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        _manager.FlourTransfered();
    }
}
