/*
 * Lets the player drag a spray bottle freely. Each time it touches an object tagged "SmallDough",
 * it settles on that dough, sprays three short bursts, returns and re-arms for the next dough.
 * Contacts are counted in collideCount. The round that takes the count above 3 switches off the
 * bottle's collider, slides it to x 1.7 and starts the manager's OilSprayedE coroutine. isCollided
 * blocks the mouse handlers only while a round is running.
 */
using UnityEngine;
using System.Collections;

public class Burger_OilSpray : MonoBehaviour {
    public bool canTransferMixture;
    private Vector3 screenSpace;
    private Vector3 offset;
    public Vector3 returningPos;
    private bool isCollided;

    public ParticleSystem oilParticle;
    public BunMakingManager _manager;
    public GameObject parent;
    private GameObject otherGO;
    /// <summary>
    /// This counter is never reset. The finishing branch therefore fires on the fourth contact,
    /// when the count reaches 4.
    /// </summary>
    int collideCount;
    public BoxCollider boxCollider;

    // Use this for initialization
    void Start () {
	
    }

    void OnMouseDrag()
    {
        if (canTransferMixture && !isCollided)
        { 
            Vector3 objPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)) + offset;
            // All three axes come from the unprojected point plus the offset, so z is not held
            // fixed during the drag.
            transform.position = new Vector3(objPos.x, objPos.y, objPos.z);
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
        if (other.gameObject.tag == "SmallDough" && !isCollided)
        {
            // Disabling the dough's collider keeps that dough from being sprayed twice. Disabling
            // the bottle's own collider stops new triggers until the round ends.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            boxCollider.enabled = false;
            collideCount++;

            // Parenting to the dough makes the local tween target below relative to it. The bottle
            // therefore lands on whichever dough it touched.
            transform.parent = other.transform;
            isCollided = true;
            StartCoroutine(CollidedE());
        }
    }

    IEnumerator CollidedE()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0.0253f, 0.0516f, -0.0016f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 64.4f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);

        // Three bursts of 0.3 s spray and 0.2 s pause take 1.5 s in all. The particle object is
        // deactivated after each burst and reactivated for the next.
        for (int i = 0; i < 3; i++)
        {
            SoundController._instance.PlaySugarDropSound();
            oilParticle.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            oilParticle.Stop();
            SoundController._instance.StopSugarDropSound();
            yield return new WaitForSeconds(0.2f);
            oilParticle.gameObject.SetActive(false);
        }

        // The bottle goes back under parent before the return tween, since returningPos is a local
        // position in that parent's space.
        this.transform.parent = parent.transform;
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        isCollided = false;
        boxCollider.enabled = true;
        // On the fourth dough collideCount is 4. The collider that was just re-enabled is then
        // switched off again, and the bottle leaves instead of waiting for another dough.
        if (collideCount > 3)
        {
            boxCollider.enabled = false;
            isCollided = false;
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(1.7f, returningPos.y, returningPos.z), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(1f);
            // Started by name on the manager, so that coroutine runs on the manager's object.
            _manager.StartCoroutine("OilSprayedE");
        }
    }
}
