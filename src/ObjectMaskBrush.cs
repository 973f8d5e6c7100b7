/*
 * Moves a brush cursor to wherever the mouse ray hits a mesh collider and hides it when the ray
 * misses or hits another kind of collider. `HitTestUVPosition` casts from `sceneCamera` up to 200
 * units, reads the hit's texture coordinate and shifts it by `RT_Cam`'s orthographic size.
 * `UpdateBrushCursor` adds that result to `brushContainer`'s position and pins z at 5.
 */
using UnityEngine;
using velmeMex;
public class ObjectMaskBrush : MonoBehaviour
{
    public GameObject brushCursor, brushContainer;
    public Camera sceneCamera, RT_Cam;
    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
        }
        UpdateBrushCursor();
    }
    void GenerateMask()
    {
        Vector3 uvWorldPos = Vector3.zero;
        if (HitTestUVPosition(ref uvWorldPos))
        {

        }
    }

    void UpdateBrushCursor()
    {
        Vector3 uvWorldPositon = Vector3.zero;
        if (HitTestUVPosition(ref uvWorldPositon))
        {
            brushCursor.SetActive(true);
            brushCursor.transform.position = uvWorldPositon + brushContainer.transform.position;
            // The second assignment overrides the z of the first, so the cursor sits at depth 5
            // whatever the container's depth.
            brushCursor.transform.position = new Vector3(brushCursor.transform.position.x, brushCursor.transform.position.y, 5);
        }
        else
        {
            brushCursor.SetActive(false);
        }
    }

    bool HitTestUVPosition(ref Vector3 uvWorldPosition)
    {
        RaycastHit hit;

        Vector3 cursorPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Ray cursorRay = sceneCamera.ScreenPointToRay(cursorPos);
        bool rayCast = Physics.Raycast(cursorRay, out hit, 200);
        if (rayCast == true)
        {
            MeshCollider meshCollider = hit.collider as MeshCollider;
            // Unity fills `textureCoord` only for mesh colliders with a mesh, so other hits report
            // failure and the cursor hides.
            if (meshCollider == null || meshCollider.sharedMesh == null)
            {
                return false;
            }
            Vector2 pixelUV = new Vector2(hit.textureCoord.x, hit.textureCoord.y);
            // UV runs 0 to 1, so with an orthographic size of 0.5, UV (0.5, 0.5) maps to (0, 0)
            // and the edges map to ±0.5 around the container.
            uvWorldPosition.x = pixelUV.x - RT_Cam.orthographicSize;//To center the UV on X
            uvWorldPosition.y = pixelUV.y - RT_Cam.orthographicSize;//To center the UV on Y
            uvWorldPosition.z = 0.0f;
            return true;
        }
        else
        {
            return false;
        }
    }
}
