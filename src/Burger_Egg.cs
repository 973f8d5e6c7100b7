/*
 * Handles one egg in a chain of eggs. A drag while canUse is set picks the egg up and cracks it in
 * place. A click then plays the animation and pulls the shell halves and the egg apart. Afterwards
 * the whole egg is parented to the bowl and this object is hidden. nextGO is sent NextEgg to
 * enable the next egg, or EggTransfered after the last one.
 */
using UnityEngine;
using System.Collections;

public class Burger_Egg : MonoBehaviour
{
    public Animation _animation;
    public GameObject egg, eggShellLeft, eggShellRight;
    public Vector3 animPlayPos;
    /// <summary>
    /// pickEgg stops repeated drag events from restarting the pickup. tapEgg is set only at the end
    /// of PickEggE, so the tap step cannot start early.
    /// </summary>
    bool pickEgg, tapEgg;
    public bool isLastEgg;
    public GameObject nextGO;
    public bool canUse;
    public GameObject bowl;

    public GameObject wholeEgg;
    // Use this for initialization
    void Start()
    {
       
    }
    /// <summary>
    /// Reached by name through SendMessage from the previous egg.
    /// </summary>
    void NextEgg() {
        canUse = true;
    }
    void OnMouseDrag()
    {
         if(!pickEgg && canUse)
         {
            pickEgg = true;
            StartCoroutine(PickEggE());

            Debug.Log("Drag");
         }
    }

    void OnMouseDown()
    {
        if(tapEgg)
        {
            tapEgg = false;
            _animation.Play();
            Debug.Log("mouseDown");
            StartCoroutine(RemoveShellE());
        }
    }

    #region COUROUTINE
    /// <summary>
    /// One second after the tap, plays the drop sound and, over 1 s, moves both shells and the egg
    /// to fixed local positions.
    /// </summary>
    IEnumerator RemoveShellE()
    {
        yield return new WaitForSeconds(1);
        SoundController._instance.PlayEggDropSound();
        iTween.MoveTo(eggShellRight.gameObject, iTween.Hash(
        "position", new Vector3(0, -0.0191f, -0.0576f), "time", 1f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));

        iTween.MoveTo(eggShellLeft.gameObject, iTween.Hash(
        "position", new Vector3(0, 0.0921f, 0.0354f), "time", 1f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));

        iTween.MoveTo(egg.gameObject, iTween.Hash(
        "position", new Vector3(0.05999f, 0.856f, -0.048f), "time", 1f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1);
        // Done before deactivation, because children of an inactive object are hidden too.
        wholeEgg.transform.parent = bowl.transform;

        if (!isLastEgg)
        {
            nextGO.SendMessage("NextEgg");
            gameObject.SetActive(false);
        }
        else {
            nextGO.SendMessage("EggTransfered");
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pickup: 0.5 s lift to one point, a 0.4 s wait during a 0.5 s move to a second point, then a
    /// 0.7 s nudge of the two shells 0.001 apart on z with the break sound, then 0.5 s to
    /// animPlayPos. Waits total 1.5 s before tapEgg allows the click.
    /// </summary>
    IEnumerator PickEggE()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(-0.0541f, 0.0914f, 0), "time", 0.5f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(-0.08f, 0.0436f, 0), "time", 0.5f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        iTween.MoveTo(eggShellRight.gameObject, iTween.Hash(
        "position", new Vector3(eggShellRight.transform.localPosition.x,
        eggShellRight.transform.localPosition.y,
        eggShellRight.transform.localPosition.z + 0.001f), "time", 0.7f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));

        iTween.MoveTo(eggShellLeft.gameObject, iTween.Hash(
        "position", new Vector3(eggShellLeft.transform.localPosition.x,
        eggShellLeft.transform.localPosition.y,
        eggShellLeft.transform.localPosition.z - 0.001f), "time", 0.7f,
        "islocal", true,
        "easetype", iTween.EaseType.linear));

        SoundController._instance.PlayEggBreakSound();
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(gameObject, iTween.Hash(
       "position", new Vector3(animPlayPos.x, animPlayPos.y, animPlayPos.z), "time", 0.5f,
       "islocal", true,
       "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        tapEgg = true;
    }
    #endregion
}
