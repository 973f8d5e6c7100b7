/*
 * Drives the oven door through three swipe gestures and runs the timed baking show. OnMouseDown
 * records the press position, and Update compares the live cursor height against it. A swipe down
 * opens the door and slides the pan in, a swipe up closes it and arms the button, and a last swipe
 * down reopens it and pulls the tray out. dragUp and dragDownAgain start true, so only the first
 * swipe is live until NowDoorClose or NowDoorOpenAgain clears them.
 */
using UnityEngine;
using System.Collections;

public class Burger_OvenDoor : MonoBehaviour {

    public bool canOperate, dragDown, dragUp = true, dragDownAgain = true;
    private bool mouseDown;
    Vector2 previousPos, currentPos;
    /// <summary>
    /// Set when a swing starts and cleared 1.2 s later, just after the 1 s rotation ends. A further
    /// swipe cannot start a swing while this is set.
    /// </summary>
    private bool isAnimating;
    public GameObject cameraGO;
    public Burger_BakingPan _BakingPan;
    public TweenRotation tweenRotFan;
    public Burger_OvenButton _OvenButton;
    public Light ovenLight;
    public GameObject hintDown, hintUp;
    public BunMakingManager _manager;
    public Transform camForBaking, camAfterBaking;

    // Use this for initialization
    void Start () {
	
    }

    public void GetControl()
    {
        canOperate = true;
        hintDown.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	    if(canOperate && mouseDown && !dragDown)
        {
            currentPos = Input.mousePosition;
            // Screen y grows upward, so a drop of more than 15 pixels below the press point counts
            // as a downward swipe.
            if (currentPos.y - previousPos.y < -15f && !dragDown && !isAnimating)
            {
                dragDown = true;
                isAnimating = true;
                mouseDown = false;
                canOperate = false;
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(85, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
                StartCoroutine(AnimationRunningE());
                _BakingPan.EnterBakingPan();
                SoundController._instance.PlayOvenDoorSound();
                hintDown.SetActive(false);
            }
        }
        else if (canOperate && mouseDown && !dragUp)
        {
            currentPos = Input.mousePosition;
            // A rise of more than 15 pixels since the press counts as an upward swipe.
            if (currentPos.y - previousPos.y > 15f && dragDown && !isAnimating)
            {
                dragUp = true;
                isAnimating = true;
                mouseDown = false;
                canOperate = false;
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
                StartCoroutine(AnimationRunningE());
                _OvenButton.CanStartOven();
                SoundController._instance.PlayOvenDoorSound();
                hintUp.SetActive(false);
            }
        }

        // This is a separate if, not part of the chain above. By this stage dragDown and dragUp
        // are both true, so only this gesture can fire. It leaves canOperate true.
        if (canOperate && mouseDown && !dragDownAgain)
        {
            currentPos = Input.mousePosition;
            if (currentPos.y - previousPos.y < -15f && !dragDownAgain && !isAnimating)
            {
                dragDownAgain = true;
                isAnimating = true;
                mouseDown = false;
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(85, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
                StartCoroutine(AnimationRunningE());
                _BakingPan.PulloutBakingTrayFromOven();
                SoundController._instance.PlayOvenDoorSound();
                hintDown.SetActive(true);
            }
        }
    }

    public void DoorCloseNowBaking()
    {
        StartCoroutine(DoorCloseNowBakingE());
    }

    /// <summary>
    /// The camera moves to camForBaking and the light comes on. Then the baking sound and fan
    /// start, BakedTexture runs 2 s later and BunScaleUp 3 s after that. After 4 s more the light
    /// fades out. The button is armed to switch off about 16.3 s after the call.
    /// </summary>
    IEnumerator DoorCloseNowBakingE()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camForBaking.localPosition, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camForBaking.localEulerAngles, "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        ovenLight.enabled = true;
        yield return new WaitForSeconds(2f);

        //Start Baking
        SoundController._instance.PlayBakingSound();
        tweenRotFan.enabled = true;


        yield return new WaitForSeconds(2f);
        _manager.BakedTexture();
        yield return new WaitForSeconds(3f);
        _manager.BunScaleUp();

        //Over baking. Then switch off lights
        yield return new WaitForSeconds(4f);
        // Twenty steps of 0.1 lower the intensity by 2 over about 0.6 s before the light is
        // disabled. For example, an intensity of 2 fades to 0.
        for(int i=0; i<20; i++)
        {
            ovenLight.intensity = ovenLight.intensity - 0.1f;
            yield return new WaitForSeconds(0.03f);
        }
        ovenLight.enabled = false;
        //Fan off
        SoundController._instance.StopBakingSound();
        tweenRotFan.enabled = false;

        yield return new WaitForSeconds(2f);
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camAfterBaking.localPosition, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camAfterBaking.localEulerAngles, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        _OvenButton.SwitchOffOven();
    }

    void OnMouseDown()
    {
        if (canOperate)
        {
            mouseDown = true;
            Debug.Log("downMouse");
            previousPos = Input.mousePosition;
        }
    }

    void OnMouseUp()
    {
        // Cleared whether or not canOperate is set, so a released press never feeds a later
        // gesture.
        mouseDown = false;
        if (canOperate)
        {
        }
    }

    IEnumerator AnimationRunningE()
    {
        yield return new WaitForSeconds(1.2f);
        isAnimating = false;
    }

    public void OvenDoorClosed()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        // SendMessage calls BunMadeE on each component of the manager's GameObject that has it.
        _manager.SendMessage("BunMadeE");
    }

    public void NowDoorClose()
    {
        StartCoroutine(NowDoorCloseE());
    }

    /// <summary>
    /// This is the only place dragUp becomes false, which enables the upward swipe in Update 1 s
    /// after the call.
    /// </summary>
    IEnumerator NowDoorCloseE()
    {
        yield return new WaitForSeconds(1f);
        dragUp = false;
        canOperate = true;
        hintUp.SetActive(true);
    }

    public void NowDoorOpenAgain()
    {
        dragDownAgain = false;
        canOperate = true;
        hintDown.SetActive(true);
    }
}
