/*
 * Drags and pours like the sugar item, but also moves a box cap. Pressing reparents the cap under
 * moveableParent and tweens it to capMoveT's local pose; releasing reparents it under
 * stationaryParent and tweens it to capStaionT's. After the bowl is touched the coroutine pours,
 * returns the box, tweens the cap to capMoveT's x and z at a fixed y, puts it back on the
 * stationary parent, slides the box aside and calls YeastTransfered.
 */
using UnityEngine;
using System.Collections;

public class Burger_Yeast : MonoBehaviour
{
	public bool canTransferMixture= false;
	private Vector3 screenSpace;
	private Vector3 offset;
	public Vector3 returningPos;
	/// <summary>
	/// Set on reaching the bowl and never cleared in this class, so the box pours once and no
	/// further press or release tweens the cap.
	/// </summary>
	private bool isCollided = false;
	public GameObject boxCap;
	public GameObject moveableParent;
	public GameObject stationaryParent;
	public Transform capMoveT;
	public Transform capStaionT;
	public ParticleSystem yeastParticle;
	public BunMakingManager _manager;
	
	void Start ()
	{
	}
	
	void OnMouseDrag()
	{
		if(canTransferMixture && !isCollided)
		{
						Vector3 curScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
						Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenSpace) + offset;
						transform.position = new Vector3 (curPosition.x, curPosition.y, transform.position.z);
						// Clamped like the others: local y never ends below returningPos.y during
						// a drag.
						if (transform.localPosition.y < returningPos.y) {
								transform.localPosition = new Vector3 (
			transform.localPosition.x,
			returningPos.y,
			transform.localPosition.z
			);
						}
				}
		
	}
	void OnMouseDown()
	{
		if(canTransferMixture && !isCollided)
		{
			screenSpace = Camera.main.WorldToScreenPoint (transform.position);
			offset = transform.position - Camera.main.ScreenToWorldPoint (
			new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)
			);
			// Reparenting before the tween makes the cap follow the box while dragged; the tween
			// uses the local space of moveableParent, where capMoveT's local values belong.
			boxCap.transform.parent = moveableParent.transform;
			iTween.MoveTo(boxCap.gameObject, iTween.Hash(
				"position",new Vector3(capMoveT.localPosition.x,capMoveT.localPosition.y,capMoveT.localPosition.z),
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));

			iTween.RotateTo(boxCap.gameObject, iTween.Hash(
				"rotation",new Vector3(capMoveT.localEulerAngles.x,capMoveT.localEulerAngles.y,capMoveT.localEulerAngles.z),
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
				}
	}
	
	void OnMouseUp ()
	{
		if(canTransferMixture && !isCollided)
		{
			iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			returningPos.x,
			returningPos.y,
			returningPos.z),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
			
			// Reparenting keeps the cap's world position, so the tween starts from where it was
			// and ends at capStaionT's local pose under stationaryParent.
			boxCap.transform.parent = stationaryParent.transform;
			iTween.MoveTo(boxCap.gameObject, iTween.Hash(
				"position",capStaionT.localPosition,
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
			
			// Position and rotation tweens run together over 0.5 seconds, matching the box's
			// return.
			iTween.RotateTo(boxCap.gameObject, iTween.Hash(
				"rotation",capStaionT.localEulerAngles,
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Bowl" && !isCollided)
		{
			isCollided = true;
			StartCoroutine(CollidedE());
		}
	}
	
	/// <summary>
	/// Runs 0.1 + 0.5 + 4 + 1 + 1 + 0.5 + 0.7 + 1 = 8.8 seconds before notifying the manager.
	/// </summary>
	IEnumerator CollidedE()
	{
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			1.07f,
			-0.226f,
			0.9713f),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);		
		yeastParticle.gameObject.SetActive(true);
		iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", new Vector3(
			0,
			0,
			45.11f),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		
		// Uses the same drop sound pair as the sugar item, held for 4 seconds.
		SoundController._instance.PlaySugarDropSound ();
		yield return new WaitForSeconds(4f);
		SoundController._instance.StopSugarDropSound ();
		
		iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", new Vector3(
			0,
			0,
			0),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		
		yeastParticle.Stop ();
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			returningPos.x,
			returningPos.y,
			returningPos.z),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		// If the bowl was reached during a drag, OnMouseUp is skipped and the cap is still under
		// moveableParent here, so capMoveT's x and z are local to that parent.
		iTween.MoveTo(boxCap.gameObject, iTween.Hash(
			"position",new Vector3(capMoveT.localPosition.x,0.011f,capMoveT.localPosition.z),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.5f);
		// The 0.5-second wait lets the cap tween finish before it is reparented and sent to its
		// stationary pose.
		boxCap.transform.parent = stationaryParent.transform;
		iTween.MoveTo(boxCap.gameObject, iTween.Hash(
			"position",capStaionT.localPosition,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		
		iTween.RotateTo(boxCap.gameObject, iTween.Hash(
			"rotation",capStaionT.localEulerAngles,
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.7f);
		// Slides the box to local x 1.7 at rest height and depth, then waits out the tween.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			1.7f,
			returningPos.y,
			returningPos.z),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		_manager.YeastTransfered();
		
	}
}
