/*
 * Lets the player press a bowl to spawn small dough pieces under `parent`, showing a hint while
 * idle and hiding it during the press. Spawning needs `GetControl` to have set `canInteract` and
 * `smalldoughCount` below two. Nothing here changes the count. `SmallDoughTransfer` notifies the
 * manager once the count passes one.
 */
using UnityEngine;
using velmeMex;
public class Burger_BowlSmallPatty : MonoBehaviour
{
    public GameObject smallDough, parent, hintSmallDough;
    public int smalldoughCount;
    public Burger_PattyManager _manager;
    public bool canInteract;
    // Use this for initialization
    void Start()
    {
        hintSmallDough.SetActive(true);
    }
    public void GetControl()
    {
        canInteract = true;
    }
    public void SmallDoughTransfer()
    {
        if (smalldoughCount > 1)
        {
            // `SendMessage` calls by name, so the manager's object needs a method named
            // `SmallPattyTransferedE`.
            _manager.SendMessage("SmallPattyTransferedE");
        }
    }
    void OnMouseDown()
    {
        if (smalldoughCount < 2 && canInteract)
        {
            hintSmallDough.SetActive(false);
            GameObject go = Instantiate(smallDough);
            go.transform.parent = parent.transform;
            go.transform.localEulerAngles = new Vector3(0, 0, 0);

            SoundController._instance.PlaySidebarSelectItemSound();
        }
    }
    void OnMouseUp()
    {
        if (smalldoughCount < 2 && canInteract)
        {
            hintSmallDough.SetActive(true);
        }
    }
}
