/*
 * Each frame casts a ray from `camera` through the mouse and sets `canDraw`, showing the cursor
 * sprite, only when the hit object is tagged KetchupMesh; other scripts read `canDraw` to gate
 * drawing.
 */
using UnityEngine;
using velmeMex;
public class RayCastToObject : MonoBehaviour {
    public Camera camera;
    RaycastHit hit;
    public bool canDraw;
    public SpriteRenderer srOfCursor;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
        // When the ray hits nothing, `canDraw` and the sprite keep their previous values, and the
        // release check below is skipped too.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.tag == "KetchupMesh")
            {
                Debug.Log(hit.transform.name);
                canDraw = true;
                srOfCursor.enabled = true;
            }
            else
            {
                canDraw = false;
                srOfCursor.enabled = false;
            }
            // A release overrides the tag result for this frame, so drawing stops as the button
            // comes up.
            if (Input.GetMouseButtonUp(0))
            {
                srOfCursor.enabled=false;
                canDraw = false;
            }
        }
        
	}
}
