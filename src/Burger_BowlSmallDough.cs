/*
 * Spawns a draggable small dough piece under parent on each click of the bowl, once GetControl has
 * enabled it, and hides the hint while the button is held. Spawning is allowed while
 * smalldoughCount is below 4, and SmallDoughTransfer tells BunMakingManager to move on only once
 * the count exceeds 3.
 */
using UnityEngine;

public class Burger_BowlSmallDough : MonoBehaviour
{
    public GameObject smallDough;
    public int smalldoughCount;
    public GameObject parent;
    public GameObject hintSmallDough;
    public BunMakingManager _manager;
    public bool canInteract;

    // Use this for initialization
    void Start()
    {
    }

    public void GetControl() {
        canInteract = true;
    }

    public void SmallDoughTransfer()
    {
        if (smalldoughCount > 3)
        {
            _manager.SendMessage("SmallDoughTransferedE");
        }
    }

    void OnMouseDown()
    {
        if (smalldoughCount < 4 && canInteract)
        {
            hintSmallDough.SetActive(false);
            // The copy is parented under parent with zero local rotation; its position is left to
            // the copy's own components, such as Burger_DoughInstance.
            GameObject instantaite = Instantiate(smallDough);
            instantaite.transform.parent = parent.transform;
            instantaite.transform.localEulerAngles = new Vector3(0, 0, 0);
            SoundController._instance.PlaySidebarSelectItemSound();
        }
    }
    void OnMouseUp()
    {
        if (smalldoughCount < 4 && canInteract)
        {
            hintSmallDough.SetActive(true);
        }
    }
}
