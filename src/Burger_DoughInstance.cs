/*
 * Makes a spawned dough piece follow the mouse over a horizontal plane, and destroys it when the
 * mouse button is released or when it touches an object tagged SmallDough.
 */
using UnityEngine;

public class Burger_DoughInstance : MonoBehaviour
{
    public float returningPosY;
    public bool isEnter;
    public BoxCollider boxCollider;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Releasing the button anywhere destroys the piece, so a drop that misses a spot just
        // removes it.
        if (Input.GetMouseButtonUp(0))
        {
            Destroy(gameObject);
        }

        // The piece's own screen depth is used so the cursor projects to the piece's distance from
        // the main camera.
        Vector3 points = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 screenWorldPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, points.z);
        Vector3 cursorPos = Camera.main.ScreenToWorldPoint(screenWorldPos);

        transform.position = new Vector3(cursorPos.x, -0.2999f, cursorPos.z);

        if (!isEnter)
        {
            transform.position = new Vector3(cursorPos.x, -0.2999f, cursorPos.z);
        }

        // Once cursor x passes 1, isEnter stays true and the piece is placed by local position,
        // with x clamped to 1..3 and y fixed at returningPosY; e.g. a cursor x of 4 gives local x
        // 3.
        if (cursorPos.x > 1)
        {
            isEnter = true;
        }
        if(isEnter)
        {
            transform.localPosition = new Vector3(Mathf.Clamp(cursorPos.x, 1, 3), returningPosY, cursorPos.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "SmallDough")
        {
            boxCollider.enabled = false;
            Destroy(gameObject);
        }
    }
}
