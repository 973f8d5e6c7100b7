/*
 * Lets the player raise and lower the blender arm with vertical mouse drags, and moves the bowl in
 * and out around it. There are two rounds, tracked by isFirstTime. In the first, raising moves the
 * bowl under the blender and lowering hands over to Burger_BlenderButton. After mixing,
 * CanAgainInteract re-arms the arm. In the second round, raising moves the bowl out and lowering
 * tells BunMakingManager the dough is made. canIntract gates every drag and is cleared on each
 * raise until the bowl move ends.
 */
using UnityEngine;
using System.Collections;

public class Burger_BlenderMachine : MonoBehaviour
{
    public BoxCollider _blenderCollider;
    public GameObject blenderAnchor;
    /// <summary>
    /// Screen-pixel mouse positions; the drag direction is the y difference since the press.
    /// </summary>
    Vector3 mouseInitialPos;
    Vector3 mouseCurrentPos;
    public bool canIntract;
    public bool isHookedUp;
    public bool isHookedDown = true;
    bool isFirstTime = true;
    public GameObject hintToHookupMachine;
    public GameObject hintToHookDownMachine;
    public Burger_BlenderButton _blenderButton;
    public GameObject bowlGO;

    public BunMakingManager _manager;

    // Use this for initialization
    void Start () {
    }

    public void CanInteract()
    {
        canIntract = true;
        hintToHookupMachine.SetActive(true);
    }
    void OnMouseDown()
    {
        mouseInitialPos = Input.mousePosition;
    }

    void OnMouseDrag()
    {
        mouseCurrentPos = Input.mousePosition;

        // Needs an upward drag of more than 4 pixels, e.g. a press at y=100 dragged to y=105. The
        // arm then turns to 30 degrees on local z over 0.5 s.
        if (mouseCurrentPos.y - mouseInitialPos.y > 4 && !isHookedUp && isHookedDown && canIntract)
        {
            canIntract = false;
            isHookedUp = true;
            isHookedDown = false;
            Debug.Log("HookedUp");
            iTween.RotateTo(blenderAnchor.gameObject, iTween.Hash(
              "rotation", new Vector3(0, 0, 30), "time", 0.5f,
              "islocal", true,
              "easetype", iTween.EaseType.linear));
            hintToHookupMachine.SetActive(false);

            if (isFirstTime)
            {
                StartCoroutine(BowlInE());
            }
            else if (!isFirstTime)
            {
                StartCoroutine(BowlOutE());
            }

        }
        else if (mouseCurrentPos.y - mouseInitialPos.y < -4 && !isHookedDown && isHookedUp && canIntract)
        {
            // A drag more than 4 pixels downward lowers the arm; canIntract is cleared in both
            // branches below.
            isHookedDown = true;
            isHookedUp = false;
            Debug.Log("HookedDown");
            hintToHookDownMachine.SetActive(false);

            iTween.RotateTo(blenderAnchor.gameObject, iTween.Hash(
              "rotation", new Vector3(0, 0, 0), "time", 0.5f,
              "islocal", true,
              "easetype", iTween.EaseType.linear));

            if (isFirstTime)
            {
                canIntract = false;
                isFirstTime = false;
                // First lowering: the button becomes active and this collider goes off, so drags
                // cannot move the arm during mixing.
                _blenderButton.CanInteract();
                _blenderCollider.enabled = false;
                
            }
            else if (!isFirstTime)
            {
                canIntract = false;
                Debug.Log("ToolFinishSwitchToNExt");
                // Second lowering: calls BowlDoughMade by name, which starts fermentation.
                _manager.SendMessage("BowlDoughMade");
            }
        }
    }

    #region CouroutineForBOWL

    /// <summary>
    /// Waits for the 0.5 s arm rotation, moves the bowl to a fixed local position, then allows
    /// lowering.
    /// </summary>
    IEnumerator BowlInE()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(bowlGO.gameObject, iTween.Hash(
          "position", new Vector3(-1.747f, -0.3177f, 0.3395f), "time", 0.5f,
          "islocal", true,
          "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        canIntract = true;
        hintToHookDownMachine.SetActive(true);
    }

    /// <summary>
    /// Waits 1 s, then moves the bowl to a second fixed local position before allowing lowering.
    /// </summary>
    IEnumerator BowlOutE()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(bowlGO.gameObject, iTween.Hash(
          "position", new Vector3(-1.747f, -0.33f, 0.191f), "time", 0.5f,
          "islocal", true,
          "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        hintToHookDownMachine.SetActive(true);
        canIntract = true;
    }

    public void CanAgainInteract() {
        StartCoroutine(CanAgainInteractE());
    }

    /// <summary>
    /// Called by the blender button once it stops; restores the raise hint and the collider that
    /// the first lowering disabled.
    /// </summary>
    IEnumerator CanAgainInteractE() {
        yield return new WaitForSeconds(0.3f);
        canIntract = true;
        hintToHookupMachine.SetActive(true);
        _blenderCollider.enabled = true;
    }
    #endregion
}
