/*
 * On contact with an object tagged "PattyInstance", the small patty turns its own collider off so
 * it counts once. It then hides the hint, shows the uncooked model, raises
 * _bowlSmallPatty.smalldoughCount, and calls SmallDoughTransfer.
 */
using UnityEngine;

public class Burger_SmallPatty : MonoBehaviour
{

	public GameObject hint, uncooked;
	public Burger_BowlSmallPatty _bowlSmallPatty;
	public BoxCollider _boxCollider;


	// Use this for initialization
	void Start ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "PattyInstance") {
			_boxCollider.enabled = false;
			_bowlSmallPatty.smalldoughCount++;
			hint.SetActive (false);
			uncooked.SetActive (true);
			_bowlSmallPatty.SmallDoughTransfer ();
		}
	}
}
