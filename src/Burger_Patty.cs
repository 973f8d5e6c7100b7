/*
 * When enabled, each click flicks the patty with a random horizontal velocity of 0.4 to 0.7 per
 * axis, pointed back toward the local origin, while its current vertical velocity is kept.
 * CanIntract and CanNotIntract switch input on and off together with the borders object.
 */
using UnityEngine;

public class Burger_Patty : MonoBehaviour
{

	public bool canIntract;
	public Rigidbody rb;
	public Vector3 _force,currPos;
	public GameObject borders;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void CanIntract ()
	{
		canIntract = true;
		borders.SetActive (true);
	}

	void OnMouseDown ()
	{
		if (canIntract) {
			currPos = transform.localPosition;
			// New magnitudes are drawn on every click, so repeated flicks vary.
			_force.x = Random.Range (0.4f, 0.7f);
			_force.z = Random.Range (.4f, .7f);


			// The checks pick a quadrant. At local (0.2, 0.05) the first matches and velocity
			// becomes (-x, vy, -z). Positions with x between -0.001 and 0, or z between 0 and
			// 0.001, match no branch and leave velocity unchanged.
			if (transform.localPosition.x >= 0f) {
				if (transform.localPosition.z >= 0.001f) {
					rb.velocity = new Vector3 (-_force.x, rb.velocity.y, -_force.z);
					Debug.Log ("x is greater z is g");
				}
			}


			if (transform.localPosition.x <= -0.001f) {
				if (transform.localPosition.z >= 0.001f) {
					rb.velocity = new Vector3 (_force.x, rb.velocity.y, -_force.z);
					Debug.Log ("x is less z is g");
				}
			}
			if (transform.localPosition.x >= 0f) {
				if (transform.localPosition.z <= 0f) {
					rb.velocity = new Vector3 (-_force.x, rb.velocity.y, _force.z);
					Debug.Log ("x is greater z is less");
				}
			}
			if (transform.localPosition.x <= -0.001f) {
				if (transform.localPosition.z <= 0f) {
					rb.velocity = new Vector3 (_force.x, rb.velocity.y, _force.z);
					Debug.Log ("x is greater z is less");
				}
			}


		}
	}

	void OnMouseUp ()
	{
		if (canIntract) {
		}
	}
	public void CanNotIntract()
	{
		canIntract = false;
		borders.SetActive (false);
	}
}
