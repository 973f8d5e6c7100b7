/*
 * Drag-and-pour handler for a salt shaker. A press stores the grab depth and offset, a drag moves
 * the shaker in x and y no lower than returningPos, and a release tweens it back. Touching an
 * object named "Bowl" sets isCollided, which ends all dragging. It also runs a shaking sequence
 * that calls exit.StopIEnum after the pour and SaltTransfered at the end.
 */
using UnityEngine;
using System.Collections;

public class Burger_Salt : MonoBehaviour {
    public bool canTransferMixture;
    private Vector3 screenSpace;
    private Vector3 offset;
    public Vector3 returningPos;
    private bool isCollided;

    public TweenPosition _tweenPosSaltChild;
    public ParticleSystem yeastParticle;
    public BunMakingManager _manager;
    private Exit exit;

    // Use this for initialization
    void Start () {
        // Looked up once at start. CollidedE calls it, so an Exit must exist in the scene by the
        // time the pour ends.
        exit = FindObjectOfType<Exit>();
    }

    void OnMouseDrag()
    {
        if (canTransferMixture && !isCollided)
        { 
            Vector3 objPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)) + offset;
            transform.position = new Vector3(objPos.x, objPos.y, transform.position.z);
			// Keeps the shaker at or above its resting local height while it is dragged.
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
        if (other.gameObject.name == "Bowl" && !isCollided)
        {
            isCollided = true;
            StartCoroutine(CollidedE());
        }
    }

    /// <summary>
    /// Waits of 0.1, 0.5, 4, 1, 1, 0.7 and 1 s give these steps: move, pour, tilt back, return,
    /// pause, then slide to x 1.7. SaltTransfered runs about 8.3 s after contact.
    /// </summary>
    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.04f, -0.226f, 0.9713f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        yeastParticle.gameObject.SetActive(true);
        // The child's TweenPosition is enabled only while the shaker is tipped to 135.11 degrees.
        // It is switched off again after the 4 s pour.
        _tweenPosSaltChild.enabled = true;
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 135.11f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        SoundController._instance.PlaySugarDropSound();

        yield return new WaitForSeconds(4f);

        _tweenPosSaltChild.enabled = false;
        SoundController._instance.StopSugarDropSound();
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yeastParticle.Stop();
        exit.StopIEnum();
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.7f, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        _manager.SaltTransfered();
    }
}
