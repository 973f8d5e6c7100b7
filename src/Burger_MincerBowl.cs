/*
 * Lets the player drag the mincer bowl once it is unlocked. When the bowl touches an object tagged
 * "Bowl", it plays a scripted pour that moves the minced meat to a new parent. CanIntract unlocks
 * dragging one second after it is called. OnMouseDown records the grab offset, OnMouseDrag follows
 * the pointer, and OnMouseUp tweens the bowl back to returningPos. OnTriggerEnter sets isCollided
 * once, which locks out all further dragging, and starts CollidedE. CollidedE ends by calling
 * _mincerTop.CanCapPlaced so the cap step can follow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Burger_MincerBowl : MonoBehaviour
{
	public bool canTransfer;
	Vector3 screenSpace;
	Vector3 offset;
	public Vector3 returningPos = new Vector3();
	/// <summary>
	/// Latches true on the first "Bowl" contact and is never cleared here, so the drag handlers
	/// stay inert from then on.
	/// </summary>
	bool isCollided = false;
	public GameObject bowlMeatParent;
	public GameObject mincerBowlMincedMeatParent;
	public Burger_MincerTop _mincerTop;

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
	public void CanIntract()
	{
		StartCoroutine (CanIntractE());
	}
	void OnMouseDrag ()
	{
		
		if (canTransfer && !isCollided) {
			// Reuses the depth captured in OnMouseDown, so the pointer maps onto the same
			// camera-distance plane the bowl was grabbed on.
			Vector3 curScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenSpace) + offset;
			// Only x and y follow the pointer; the bowl's own z is kept.
			transform.position = new Vector3 (curPosition.x, curPosition.y, transform.position.z);
			// Clamps in local space: with returningPos.y at 0.1, a drag that puts the bowl at
			// local y 0.05 snaps it back to 0.1.
			if (transform.localPosition.y < returningPos.y) {
				transform.localPosition = new Vector3 (transform.localPosition.x, returningPos.y, transform.localPosition.z);
			}
		}
			

	}

	void OnMouseDown ()
	{
		if (canTransfer && !isCollided) {
			screenSpace = Camera.main.WorldToScreenPoint (transform.position);
			offset = transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
		}
	}

	void OnMouseUp ()
	{
		if (canTransfer && !isCollided) {
			// Releasing always sends the bowl back to returningPos over 0.5 s unless the pour has
			// started.
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (returningPos.x, returningPos.y, returningPos.z), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Bowl" && !isCollided) {
			isCollided = true;
			// Turning the collider off stops further trigger events while the pour sequence runs.
			GetComponent<BoxCollider> ().enabled = false;
			StartCoroutine (CollidedE ());
		}
	}

	IEnumerator CollidedE ()
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-0.0314f, .0916f, 0.0399f), "time", .7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (90, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));


		// The meat tweens run alongside the bowl's tilt, then a second 0.7 s pair finishes tipping
		// the meat before it is reparented.
		iTween.MoveTo (mincerBowlMincedMeatParent.gameObject, iTween.Hash ("position", new Vector3 (-0.0249f, .0854f, 0.022f), "time", .7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (mincerBowlMincedMeatParent.gameObject, iTween.Hash ("rotation", new Vector3 (-58, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.7f);
		iTween.MoveTo (mincerBowlMincedMeatParent.gameObject, iTween.Hash ("position", new Vector3 (-0.0073f, .0925f, 0.074f), "time", .7f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (mincerBowlMincedMeatParent.gameObject, iTween.Hash ("rotation", new Vector3 (-90, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.7f);
		// Reparenting waits until both 0.7 s meat tweens have finished; a short wait follows
		// before the local pose is zeroed so the meat sits exactly on bowlMeatParent.
		mincerBowlMincedMeatParent.transform.parent = bowlMeatParent.transform;
		Debug.Log ("parent");
		yield return new WaitForSeconds (0.01f);
		mincerBowlMincedMeatParent.transform.localPosition = Vector3.zero;
		mincerBowlMincedMeatParent.transform.localEulerAngles = Vector3.zero;
		Debug.Log ("Zero");
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (returningPos.x, returningPos.y, returningPos.z), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		// Called only after the bowl's 0.5 s return tween, so the cap hint appears once the bowl
		// is back.
		_mincerTop.CanCapPlaced ();
	}

	IEnumerator CanIntractE ()
	{
		yield return new WaitForSeconds (1f);
		canTransfer = true;
	}

}
