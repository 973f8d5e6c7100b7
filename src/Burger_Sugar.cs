/*
 * Lets the item be dragged while canTransferMixture is set and sends it back to returningPos on
 * release. Touching an object named Bowl sets isCollided and starts CollidedE, which moves the
 * item to a fixed spot, tilts it with particles and sound, tilts back, returns and slides it aside
 * before calling SugarTransfered on the manager.
 */
using UnityEngine;
using System.Collections;

public class Burger_Sugar : MonoBehaviour
{
	public bool canTransferMixture= false;
	private Vector3 screenSpace;
	private Vector3 offset;
	public Vector3 returningPos;
	/// <summary>
	/// Set only on reaching the bowl and never cleared here, so dragging, release and a second pour
	/// stay off afterwards.
	/// </summary>
	private bool isCollided = false;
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
						// Keeps local y at least returningPos.y; with a rest y of 0.5, a drag to
						// 0.3 is put back at 0.5.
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
			// The offset keeps the grab point under the cursor, so the first drag frame doesn't
			// snap the centre to it.
			offset = transform.position - Camera.main.ScreenToWorldPoint (
			new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z)
			);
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

	IEnumerator CollidedE()
	{
		// Waits cover each tween so steps don't overlap; 0.1 + 0.5 + 4 + 1 + 1 + 1 + 0.7 + 1 = 9.3
		// seconds pass before the manager is called.
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(gameObject, iTween.Hash(
				"position", new Vector3(
					1.1f,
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
		yield return new WaitForSeconds(0.7f);
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
				1.7f,
				returningPos.y,
				returningPos.z),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1f);
		_manager.SugarTransfered();
		
	}
}
