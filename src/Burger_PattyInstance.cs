/*
 * Acts as a drag proxy that follows the mouse every frame. It destroys itself when the left button
 * is released or when it hits an object tagged "SmallPatty".
 */
using UnityEngine;

public class Burger_PattyInstance : MonoBehaviour
{
	public float returningPosY;
	public bool isEnter = false;
	public BoxCollider boxCollider;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Destroy (gameObject);
		}
		Vector3 screenSpace = Camera.main.WorldToScreenPoint (transform.position);
		Vector3 curScreenSpace = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenSpace);
		if (!isEnter) {
			// Before entry the proxy holds height returningPosY and keeps z within 0.7 to 1.18.
			transform.position = new Vector3 (curPosition.x, returningPosY, Mathf.Clamp (curPosition.z, 0.7f, 1.18f));
		}

		// Latches permanently: once the pointer passes x 1.07, the proxy switches to local
		// positioning with x clamped to 1.08 to 3 and y fixed at -0.299.
		if (curPosition.x > 1.07f) {
			isEnter = true;
		}

		if (isEnter) {
			transform.localPosition = new Vector3 (Mathf.Clamp (curPosition.x, 1.08f, 3), -0.299f, Mathf.Clamp (curPosition.z, 0.7f, 1.18f));
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "SmallPatty") {
			boxCollider.enabled = false;
			Destroy (gameObject);
		}
	}
}
