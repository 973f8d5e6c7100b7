/*
 * Marks a dough slot as filled when an object tagged "DoughInstance" enters it, showing the
 * uncooked bun and raising the bowl's smalldoughCount.
 */
using UnityEngine;

public class Burger_SmallDough : MonoBehaviour {
    public GameObject hint, uncookedBun;
    public Burger_BowlSmallDough _bowlSmallDough;
    public BoxCollider _boxCollider;
	// Use this for initialization
	void Start () {
	
	}
	
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "DoughInstance")
        {
            // Turning this collider off first means each slot adds to the count only once.
            this._boxCollider.enabled = false;
            _bowlSmallDough.smalldoughCount++;
            hint.SetActive(false);
            uncookedBun.SetActive(true);
            _bowlSmallDough.SmallDoughTransfer();
        }
    }
}
