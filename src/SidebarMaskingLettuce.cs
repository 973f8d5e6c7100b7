/*
 * Lettuce sidebar button that hides its icon and shows the item on press. On release it brings the
 * icon back and shows the lettuce base only if the cursor is over the ketchup mesh at that moment.
 */
using UnityEngine;
using velmeMex;
using UnityEngine.UI;
public class SidebarMaskingLettuce : MonoBehaviour {
    public Image imgOfThis;
    public GameObject itemToEnabled;
    public RayCastToObject _rayCastToObject;
    public GameObject lettuceBase;
    // Use this for initialization
    void Start()
    {
    }

    public void ObjectPointerDown()
    {
        imgOfThis.enabled = false;

        itemToEnabled.SetActive(true);
    }

    public void ObjectPointerUp()
    {
        imgOfThis.enabled = true;
        if (_rayCastToObject.canDraw)
        {
            lettuceBase.SetActive(true);
        }
    }
}
