/*
 * Same drag and drop as the cheese and lettuce piece, but a landed vegetable keeps its dropped x
 * and z and its look, and reports through TypeLastObjectVegi, which records the kind without
 * raising the stack.
 */
using UnityEngine;

public class Burger_ToppingVegies : MonoBehaviour
{

    private Vector3 screenSpace;
    private Vector3 offset;
    public float yPos;
    public bool isInCollision;
    public GameObject parent;
    BurgerMakingMANAGER _manager;
    public bool canMove = true;
    void Start()
    {

    }

    void Update()
    {
        if (canMove == true)
        {
            screenSpace = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 v3;
            v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 p = Camera.main.ScreenToWorldPoint(v3);
            transform.position = new Vector3(p.x, yPos, p.z);
        }
        // The release is checked every frame whether or not this piece was clicked, so any
        // left-button release ends the drag.
        if (Input.GetMouseButtonUp(0))
        {
            if (isInCollision == true)
            {
                SoundController._instance.PlayDoneEffectSound();
                canMove = false;
                transform.parent = parent.transform;
                _manager = FindObjectOfType<BurgerMakingMANAGER>();
                _manager.TypeLastObjectVegi();
                Destroy(GetComponent<Burger_ToppingVegies>());
            }
            else
            {
                Destroy(gameObject);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ToppingCollider")
        {
            isInCollision = true;
            parent = other.gameObject;
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "ToppingCollider")
        {
            // Leaving the collider before release clears the flag, so the drop then destroys the
            // piece; parent keeps the last collider entered.
            isInCollision = false;
        }
    }
}
