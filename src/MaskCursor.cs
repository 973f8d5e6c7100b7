/*
 * Stamps mask quads along the cursor's path while the mouse is held in the KetchupMasking state,
 * and erases quads it touches. A quad is spawned only when `RayCastToObject` reports the cursor
 * over the ketchup mesh and the cursor has moved since the last spawn. `maskNo` picks the prefab
 * from `maskObject` and is set by `Mask1`, `Mask2` or a sidebar item.
 */
using UnityEngine;
using velmeMex;
public class MaskCursor : MonoBehaviour
{
    public GameObject[] maskObject;
    Vector2 currentPos, previousPos;
    GameObject go;
    public Transform containerOfMask;
    public RayCastToObject _rayCastToObject;
    public BurgerMakingMANAGER _manager;
    public int maskNo = 1;
    public bool canMask;
    // Use this for initialization
    void Start()
    {
        currentPos = transform.localPosition;
        previousPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // `canMask` is raised on every held frame and cleared on release, so erasing in
            // `OnTriggerEnter` happens only while pressing.
            canMask = true;
            if (_manager._gameState == BurgerMakingMANAGER.GameState.KetchupMasking && canMask)
            {
                GenerateMask();
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            canMask = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (_manager._gameState == BurgerMakingMANAGER.GameState.KetchupMasking && canMask)
        {
            // The quad just spawned by this cursor also enters the trigger; comparing with it keeps
            // it from erasing itself.
            if (other.gameObject.tag == "MaskQuadBurger")
            {
                if (other.gameObject != go)
                {
                    // Erasing also needs the cursor to be over the ketchup mesh.
                    if (_rayCastToObject.canDraw == false)
                    {
                        return;
                    }
                    else
                    {
                        Destroy(other.gameObject);
                    }
                }
            }
        }
    }
    void GenerateMask()
    {
        if (_rayCastToObject.canDraw)
        {
            // Compares with the position at the last spawn, not the last frame, so a still cursor
            // stamps once. Because `Start` seeds `currentPos` with the starting position, nothing
            // spawns until the cursor first moves.
            if (currentPos.x == transform.localPosition.x && currentPos.y == transform.localPosition.y)
            {
            }
            else
            {
                // `maskNo` indexes the array directly; with `Mask2` setting 2, `maskObject` needs
                // at least three entries.
                go = Instantiate(maskObject[maskNo]);
                go.transform.parent = containerOfMask.transform;
                // Uses the cursor's local x,y as the quad's local position, which assumes the
                // cursor and `containerOfMask` share one coordinate frame.
                go.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
                currentPos = transform.localPosition;
            }
        }
    }
    public void Mask1()
    {
        maskNo = 1;
    }
    public void Mask2()
    {
        maskNo = 2;
    }
}
