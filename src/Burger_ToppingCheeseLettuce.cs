/*
 * Makes a cheese or lettuce piece follow the cursor every frame at the fixed height yPos from the
 * moment it exists, and drops it at the first left-button release. Over a ToppingCollider it is
 * parented there, centred in x and z, swapped from its moveable to its fixed look and reported
 * through TypeLastObjectCheese, which raises the stack height; anywhere else the whole piece is
 * destroyed.
 */
using UnityEngine;

public class Burger_ToppingCheeseLettuce : MonoBehaviour
{

    private Vector3 screenSpace;
    private Vector3 offset;
    public float yPos;
    public bool isInCollision;
    public GameObject parent;
    public GameObject moveableGO;
    public GameObject fixedGO;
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
        if (Input.GetMouseButtonUp(0))
        {
            if (isInCollision == true)
            {
                SoundController._instance.PlayDoneEffectSound();
                canMove = false;
                transform.parent = parent.transform;
                transform.localPosition = new Vector3(0, transform.localPosition.y, 0);
                moveableGO.SetActive(false);
                fixedGO.SetActive(true);
                _manager = FindObjectOfType<BurgerMakingMANAGER>();
                _manager.TypeLastObjectCheese();
                // Removing only this script stops Update, so the placed piece stays still on the
                // stack until BackButtonE destroys the collider's children.
                Destroy(GetComponent<Burger_ToppingCheeseLettuce>());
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
            isInCollision = false;
        }
    }
}
