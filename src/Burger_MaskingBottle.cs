/*
 * Keeps the bottle under the cursor every frame at the fixed height yPos, projecting the mouse at
 * the bottle's own camera depth, and switches the bottle off when the left button is released.
 */
using UnityEngine;

public class Burger_MaskingBottle : MonoBehaviour
{
    private Vector3 screenSpace;
    private Vector3 offset;
    public float yPos;

    void Start()
    {

    }

    void Update()
    {
        screenSpace = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 v3;
        v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
        Vector3 p = Camera.main.ScreenToWorldPoint(v3);
        transform.position = new Vector3(p.x, yPos, p.z);
        if (Input.GetMouseButtonUp(0))
        {
            gameObject.SetActive(false);
        }
    }
}
