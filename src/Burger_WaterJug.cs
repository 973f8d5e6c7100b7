/*
 * Works like the sugar item: drag while canTransferMixture is set, snap back to returningPos on
 * release, and pour once an object named Bowl is touched. The pour coroutine also drives the water
 * inside the jug and shows the bowl's water, then calls WaterTransfered on the manager after the
 * jug has returned and slid aside.
 */
using UnityEngine;
using System.Collections;

public class Burger_WaterJug : MonoBehaviour
{
	public bool canTransferMixture= false;
	private Vector3 screenSpace;
	private Vector3 offset;
	public Vector3 returningPos;
	/// <summary>
	/// Never reset in this class, so the jug pours only once and can't be dragged after reaching
	/// the bowl.
	/// </summary>
	private bool isCollided = false;
	public GameObject bowlWater;
	public GameObject jugWater;
	public ParticleSystem waterParticle;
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
						// Only x and y follow the cursor; the world z is kept, and screenSpace.z
						// from OnMouseDown fixes the depth used for conversion.
						transform.position = new Vector3 (curPosition.x, curPosition.y, transform.position.z);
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
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			1.113f,
			-0.226f,
			0.9713f),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		waterParticle.gameObject.SetActive(true);
		iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", new Vector3(
			0,
			0,
			45.11f),
			"time", 0.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		// Rotates the jug's water child over 2.5 seconds, slower than the jug's 0.5-second tilt,
		// while the bowl's water appears at once.
		iTween.RotateTo(jugWater.gameObject, iTween.Hash(
			"rotation", new Vector3(
				-28,
				-90,
				0),
			"time", 2.5f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		SoundController._instance.PlayLiquidTransfer ();
		bowlWater.SetActive(true);
		// The pour lasts 5 seconds; the sound stops before the tilt back starts.
		yield return new WaitForSeconds(5f);
		SoundController._instance.StopLiquidTransferSound ();

		iTween.RotateTo(gameObject, iTween.Hash(
			"rotation", new Vector3(
				0,
				0,
				0),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		// Puts the jug's water back to a fixed local position and rotation in the same second the
		// jug rights itself.
		iTween.MoveTo(jugWater.gameObject, iTween.Hash(
			"position", new Vector3(
				-0.0438f,
				0.0073f,
				-0.006f),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		iTween.RotateTo(jugWater.gameObject, iTween.Hash(
			"rotation", new Vector3(
				0,
				-90,
				0),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));

		waterParticle.Stop();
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
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", new Vector3(
			1.7f,
			returningPos.y,
			returningPos.z),
			"time", 1f,
			"islocal", true,
			"easetype", iTween.EaseType.linear));
		// Total time from bowl contact: 0.1 + 0.5 + 5 + 1 + 1 + 1 = 9.6 seconds.
		yield return new WaitForSeconds(1f);
		_manager.WaterTransfered();
		
	}
}
