using UnityEngine;

/// <summary>
/// Bun top dropped on the finished stack; it is carried at a fixed height yPos while dragged.
/// </summary>
public class Burger_BunTopAfterPatty : MonoBehaviour
{

    private Vector3 screenSpace;
    private Vector3 offset;
    public float yPos;
    bool isCollided;
    public BurgerMakingMANAGER _manager;
    public Vector3 returningPos; //Initial Position where it will return
    public GameObject myParent;
    public GameObject tempParent;
    public bool canMove = true;
    void Start()
    {
        // Read once at Start, so later changes to the manager's topping height do not move this
        // object.
        yPos = _manager.yPosTopping;
    }
    void OnMouseDown()
    {
        // Reparenting on press takes the bun top out of its rest parent while dragged; OnMouseUp
        // returns it unless it has landed, and once landed it stays on the stack.
        if (canMove == true)
        {
            transform.parent = tempParent.transform;
        }
        SoundController._instance.PlayButtonTapSound();
    }

    void OnMouseDrag() //Follows Cursor
    {
        if (canMove == true)
        {
            screenSpace = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 v3;
            v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 p = Camera.main.ScreenToWorldPoint(v3);
            transform.position = new Vector3(p.x, yPos, p.z);

        }
    }

    void OnMouseUp()
    {
        if (canMove == true)
        {
            if (isCollided == false)
            {
                transform.parent = myParent.transform;
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(returningPos.x, returningPos.y, returningPos.z), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            }
        }

    }

    void OnTriggerEnter(Collider other) //AFter patty we just rotate it
    {
        if (other.gameObject.tag == "ToppingCollider")
        {
            // The bun top locks on the stack and keeps its current height; only x and z are
            // centred.
            canMove = false;
            transform.parent = other.transform;
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, transform.localPosition.y, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

            _manager.SendMessage("BunTopTransferAfterPattyE");
            SoundController._instance.PlayDoneEffectSound();
        }
    }
}
