/*
 * Lets the player drag a steak piece onto an object tagged SteakParent. Dragging is enabled, and
 * the hint shown, one second after start. Releasing the piece elsewhere tweens it back to
 * returningPos. Touching the target reparents the piece, disables its collider, settles it at the
 * parent's origin and then starts the manager's SteakPattyTransferE coroutine. isCollided blocks
 * all further dragging once the piece has landed.
 */
using UnityEngine;
using System.Collections;

public class Burger_SteakPeice : MonoBehaviour
{
	public bool canTransfer;
	private Vector3 screenSpace;
	private Vector3 offset;
	public Vector3 returningPos;
	private bool isCollided;
	public Burger_PattyManager _manager;
	public GameObject hintGO;

	// Use this for initialization
	void Start ()
	{
		CanIntract(); 
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void CanIntract()
	{
		StartCoroutine(CanIntractE());
	}

	void OnMouseDrag()
	{
		if(canTransfer && !isCollided)
		{
			// Uses the screen depth captured in OnMouseDown so the cursor maps to the piece's own
			// depth, and adds the grab offset so the piece does not jump to the cursor.
			Vector3 worldCoord = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x ,
		                                                                Input.mousePosition.y, screenSpace.z)) + offset;
			transform.position = new Vector3(worldCoord.x, -0.285f, worldCoord.z);

			// Keeps the piece from being dragged below returningPos.y in local space.
			if(transform.localPosition.y < returningPos.y)
				transform.localPosition = new Vector3(transform.localPosition.x, returningPos.y, transform.localPosition.z);
		}
	}

	void OnMouseDown()
	{
		if(canTransfer && !isCollided)
		{
			hintGO.SetActive(false);
			screenSpace = Camera.main.WorldToScreenPoint(transform.position);
			offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x ,
				Input.mousePosition.y, screenSpace.z));
		}
	}

	void OnMouseUp()
	{
		if(canTransfer && !isCollided)
		{
			hintGO.SetActive(true);
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z),
			                                      "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}    
    }

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "SteakParent" && !isCollided)
		{
			isCollided = true;
			GetComponent<BoxCollider>().enabled = false;
			transform.parent = other.transform;
			StartCoroutine(CollidedE());
		}
	}

	IEnumerator CollidedE()
	{
		// Waits briefly after reparenting, then runs two 0.7 s tweens to the parent's local origin
		// before handing control to the manager by coroutine name.
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", .7f,
		                                      "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", .7f,
		                                      "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		_manager.StartCoroutine("SteakPattyTransferE");
	}

	IEnumerator CanIntractE()
	{
		yield return new WaitForSeconds(1f);
		canTransfer = true;
		hintGO.SetActive(true);
	}
}
