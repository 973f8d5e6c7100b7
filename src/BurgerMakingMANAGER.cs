/*
 * Runs the burger level as a chain of coroutines: an intro, bun and patty minigames loaded as
 * additive scenes, bun-top placement, ketchup masking, topping stacking and a final camera spin.
 * Each step starts the next, and the drag scripts call back in by name (BunTopTransfered,
 * PattyTransferedE, BunTopTransferAfterPattyE) or through the TypeLastObject methods to move the
 * flow on. While a minigame scene is loaded, SwitchScene hides this level and takes the MainCamera
 * tag and audio listener off its camera, and BunMade and PattyMade call ReloadAgain to restore
 * them, so the two must stay paired. yPosTopping, yIncreaseCount and lastObjectType are shared
 * stacking state that BackButton resets for a retry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BurgerMakingMANAGER : MonoBehaviour
{
    public enum GameState //To identify different gameplay parts
    {
        BunMaking,
        PattyMaking,
        KetchupMasking,
        Topping,
        DoneTopping
    }

    private Exit exit;
    public GameObject bunMakerItems; //Bun Maker object
    public GameObject bunMade; //Bun object
    public GameObject pattyMakerItems; //Beef maker object
    public GameObject pattyMade; //Beef making object
    public GameObject cameraGO; //Camera object
    public GameObject thisLevelParent; //All objects of this level
    public Fade _fade;
    public GameObject beef;
    public GameObject chicken;
    public GameObject steak;
    public GameObject bunTopPlate;

    public Transform camPosInitital;
    public Transform camPosMasking;

    /// <summary>
    /// Only KetchupMasking, Topping and DoneTopping are assigned in this class.
    /// </summary>
    public GameState _gameState;
    public GameObject maskingBar;
    public GameObject toppingBar;
    public GameObject rayCastToObject;
    public GameObject brushCursor;
    public GameObject plane;

    public GameObject pattyCollider; //patty transfer happen in this collider
    public Burger_PattyTransfer _pattyTransfer;
    /// <summary>
    /// Height the next topping stacks at; raised 0.004 per ToppingYpos step, and read once by
    /// Burger_BunTopAfterPatty in its Start.
    /// </summary>
    public float yPosTopping;

    public GameObject toppingCollider;
    public GameObject bunTopOverPatty;
    public GameObject doneBtn;
    public GameObject backBtnGO;
    public GameObject lettuceGO;
    public GameObject pattyFinal;

    public GameObject finalPopup;

    public GameObject storyGirl;
    public GameObject speechBubble;
    public GameObject storyParent;
    public CameraRotate _camRotate;
    public GameObject camFinalParent;
    public Burger_BunTop _burgerBunTop;
    public ParticleSimulate _particleSimulate;
    /// <summary>
    /// Start and BackButton both set yPosTopping from it, so a retry stacks from the same height.
    /// </summary>
    float backupYposTopping = -0.287f;
    /// <summary>
    /// Lets MaskingDone tell the first masking pass from later ones; cleared there and never set
    /// back, so every pass after a BackButton retry takes the short path.
    /// </summary>
    bool isFirstTime = true;

    int objectType;
    /// <summary>
    /// Type codes for toppings; 0 in lastObjectType means no kind is pending.
    /// </summary>
    int typeVegi = 1;
    int typeCheese = 2;
    /// <summary>
    /// Kind of the last topping that landed; TypeVegi and TypeCheese compare against it to add one
    /// height step when the kind changes.
    /// </summary>
    int lastObjectType;
    /// <summary>
    /// Counts height steps since the last reset; the fifth step ends topping.
    /// </summary>
    public int yIncreaseCount;
    void Start()
    {
        // Found once here and used by both switch coroutines to call StopIEnum before a scene
        // loads.
        exit = FindObjectOfType<Exit>();
        yPosTopping = backupYposTopping;
    }

    public void GameStart()
    {
        StartCoroutine(GameStartE());
    }

    /// <summary>
    /// Waits out each tween before the next, so the bubble shrinks, then the girl slides off, and
    /// only then is the story hidden and the bun maker's collider enabled to take input.
    /// </summary>
    IEnumerator GameStartE()
    {
        iTween.ScaleTo(speechBubble.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        iTween.MoveTo(storyGirl.gameObject, iTween.Hash("position", new Vector3(-600, 0, 0), "time", .6f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.6f);
        storyParent.SetActive(false);

        bunMakerItems.GetComponent<BoxCollider>().enabled = true;
    }

    void Update()
    {
        // Pressing Q adds one height step, the same as a change of topping kind; five presses end
        // topping.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            ToppingYpos();
        }
    }

    /// <summary>
    /// Fades for a second to cover the change, hides this level, then loads the bun minigame on top
    /// without unloading the current scene.
    /// </summary>
    public IEnumerator SwitchToBunMakerE() //Switch to bun maker scene
    {
        exit.StopIEnum();
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1f);
        SwitchScene();
        SceneManager.LoadScene("BunMaking", LoadSceneMode.Additive);


    }

    public IEnumerator SwitchToPattyMakerE() //switch to patty maker scene
    {
        exit.StopIEnum();
        _fade.FadeIn();
        yield return new WaitForSeconds(1f);

        // Puts the bun at x 1.7864 before the level is hidden; StartBurgerMakingE later slides it
        // in from there.
        bunMade.transform.localPosition = new Vector3(1.7864f, -.337f, .976f);
        yield return new WaitForSeconds(.1f);
        SwitchScene();
        SceneManager.LoadScene("PattyOrSteakMaking", LoadSceneMode.Additive);

    }

    /// <summary>
    /// Brings this level back and swaps the bun maker for the finished bun; the fade-out starts at
    /// once while BunMadeE waits three seconds before moving on to the patty scene.
    /// </summary>
    public void BunMade() //Bun Made Declaration
    {
        ReloadAgain();

        bunMakerItems.SetActive(false);
        bunMade.SetActive(true);

        StartCoroutine(BunMadeE());
        _fade.FadeOut();
    }

    IEnumerator BunMadeE()
    {
        yield return new WaitForSeconds(3); //Waiting time
        _particleSimulate.SimulateStar();
        StartCoroutine(SwitchToPattyMakerE());
    }

    public void PattyMade() //Bun Beef Made
    {
        ReloadAgain();
        pattyMade.SetActive(true);
        // Any PATTY_NUMBER other than 1, 2 or 3 leaves all three patty models hidden.
        if (MyConstants.PATTY_NUMBER == 1) //Patty type =beef
        {
            beef.SetActive(true);
        }
        else if (MyConstants.PATTY_NUMBER == 2) //Patty Type = chicken
        {
            chicken.SetActive(true);
        }
        else if (MyConstants.PATTY_NUMBER == 3) //Patty type = steak
        {

            steak.SetActive(true);
        }


        pattyMakerItems.SetActive(false);
        StartCoroutine(PattyMadeE());
    }

    /// <summary>
    /// Timing: star at once, fade-out after 1.5 s, the TweenPosition plays 3 s later, and 2 s after
    /// that the patty is hidden and assembly starts, 6.5 s in all.
    /// </summary>
    IEnumerator PattyMadeE()
    {
        _particleSimulate.SimulateStar();
        yield return new WaitForSeconds(1.5f);
        _fade.FadeOut();
        yield return new WaitForSeconds(3);
        pattyMade.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(2);
        pattyMade.SetActive(false);
        StartCoroutine(StartBurgerMakingE());
    }

    /// <summary>
    /// Untagging the camera keeps Camera.main from resolving to it while a minigame scene is
    /// loaded; ReloadAgain undoes all three steps.
    /// </summary>
    public void SwitchScene()
    {
        cameraGO.gameObject.tag = "Untagged";
        cameraGO.GetComponent<AudioListener>().enabled = false; //Audio listener
        thisLevelParent.SetActive(false);
    }

    public void ReloadAgain()
    {
        cameraGO.gameObject.tag = "MainCamera";
        cameraGO.GetComponent<AudioListener>().enabled = true; //Audio listener
        thisLevelParent.SetActive(true);
    }

    /// <summary>
    /// Brings the bun and bun-top plate in, then lets Burger_BunTop be dragged; canTransfer is set
    /// as the plate's half-second tween begins.
    /// </summary>
    IEnumerator StartBurgerMakingE()
    {
        Debug.Log("startburgermakingE");
        bunMade.SetActive(true);
        bunTopPlate.SetActive(true);
        yield return new WaitForSeconds(.2f);
        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.167f, -.337f, 0.976f), "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(bunTopPlate.gameObject, iTween.Hash("position", new Vector3(1.001f, -.3084f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        _burgerBunTop.canTransfer = true;
    }

    /// <summary>
    /// Started by name from Burger_BunTop after the bun top settles on the plate, so the name must
    /// not change. Hiding the plate also hides the bun top, which is parented under it by then.
    /// </summary>
    public IEnumerator BunTopTransfered()
    {
        _particleSimulate.SimulateStar();
        iTween.MoveTo(bunTopPlate.gameObject, iTween.Hash("position", new Vector3(0.604f, -.3084f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.5f);
        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.0883f, -.337f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.5f);
        bunMade.GetComponent<TweenRotation>().enabled = true;
        bunTopPlate.SetActive(false);
        StartCoroutine(KetchupMaskingE());
    }

    /// <summary>
    /// The camera move and turn both take 1 s; the masking tools are switched on only after they
    /// end.
    /// </summary>
    public IEnumerator KetchupMaskingE()
    {
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camPosMasking.localPosition, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camPosMasking.localEulerAngles, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        _gameState = GameState.KetchupMasking;
        maskingBar.SetActive(true);
        brushCursor.SetActive(true);
        rayCastToObject.SetActive(true);
        plane.SetActive(true);
    }

    /// <summary>
    /// The first call ends masking and leads into the patty transfer; later calls, after a
    /// BackButton retry, skip the transfer and show pattyFinal with the topping tools directly.
    /// </summary>
    public void MaskingDone()
    {
        if (isFirstTime == true)
        {
            isFirstTime = false;

            _gameState = GameState.Topping;
            iTween.MoveTo(maskingBar.gameObject, iTween.Hash("position", new Vector3(300, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
            rayCastToObject.SetActive(false);

            brushCursor.SetActive(false);

            iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camPosInitital.localPosition, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camPosInitital.localEulerAngles, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));

            plane.SetActive(false);
            StartCoroutine(PattyTransferE());
            _particleSimulate.SimulateStar();
        }
        else
        {

            StartCoroutine(SecondOrMoreTimeMaskingDoneE());
            _particleSimulate.SimulateStar();
        }
    }

    IEnumerator SecondOrMoreTimeMaskingDoneE()
    {
        yield return new WaitForSeconds(.1f);
        _gameState = GameState.Topping;
        iTween.MoveTo(maskingBar.gameObject, iTween.Hash("position", new Vector3(300, -30, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        rayCastToObject.SetActive(false);

        brushCursor.SetActive(false);
        plane.SetActive(false);
        pattyFinal.SetActive(true);

        toppingCollider.SetActive(true);

        toppingBar.SetActive(true);
        yield return new WaitForSeconds(.7f);
        iTween.MoveTo(toppingBar.gameObject, iTween.Hash("position", new Vector3(0, -30, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        backBtnGO.SetActive(true);
    }

    /// <summary>
    /// Moves the bun aside, brings the patty beside it and arms its collider; Burger_PattyTransfer
    /// allows dragging one second after CanIntract, and the flow waits here until PattyTransferedE
    /// is sent.
    /// </summary>
    IEnumerator PattyTransferE()
    {
        yield return new WaitForSeconds(.5f);
        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.0139f, -.337f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.5f);

        pattyMade.SetActive(true);


        iTween.MoveTo(pattyMade.gameObject, iTween.Hash("position", new Vector3(1.186f, -.337f, 0.976f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        pattyCollider.SetActive(true);
        _pattyTransfer.CanIntract();
        yield return new WaitForSeconds(1);

    }

    /// <summary>
    /// Reached by name through SendMessage from Burger_PattyTransfer once the patty lands; slides
    /// pattyMade off and hides it, recentres the bun, returns the camera to the masking view and
    /// opens topping.
    /// </summary>
    IEnumerator PattyTransferedE()
    {
        _particleSimulate.SimulateStar();
        yield return new WaitForSeconds(.1f);
        iTween.MoveTo(pattyMade.gameObject, iTween.Hash("position", new Vector3(1.7864f, -.337f, 0.976f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);
        pattyMade.SetActive(false);
        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.082f, -.337f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.5f);
        iTween.MoveTo(cameraGO.gameObject, iTween.Hash("position", camPosMasking.localPosition, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(cameraGO.gameObject, iTween.Hash("rotation", camPosMasking.localEulerAngles, "time", 1.0f, "islocal", true, "easetype", iTween.EaseType.linear));

        toppingCollider.SetActive(true);
        yield return new WaitForSeconds(1);
        toppingBar.SetActive(true);
        backBtnGO.SetActive(true);
    }

    /// <summary>
    /// Each call lifts the height by 0.004 and counts it; from -0.287, five calls reach -0.267 and
    /// the count of 5 passes 4, ending topping through DoneVegiTopping.
    /// </summary>
    public void ToppingYpos()
    {
        yPosTopping += .004f;
        yIncreaseCount++;
        if (yIncreaseCount > 4)
        {
            DoneVegiTopping();
        }
    }
    /// <summary>
    /// Lowers the height one step without touching yIncreaseCount, so progress toward the end of
    /// topping stays.
    /// </summary>
    public void ToppingDecreaseYpos()
    {
        yPosTopping -= .004f;
    }
    /// <summary>
    /// A vegetable after cheese adds one height step and clears lastObjectType; a vegetable after a
    /// vegetable adds none.
    /// </summary>
    public void TypeVegi()
    {
        objectType = typeVegi;
        if (lastObjectType == typeCheese)
        {
            ToppingYpos();

            lastObjectType = 0;
        }


    }

    /// <summary>
    /// Cheese after a vegetable adds one height step and clears lastObjectType.
    /// </summary>
    public void TypeCheese()
    {
        objectType = typeCheese;
        if (lastObjectType == typeVegi)
        {
            lastObjectType = 0;

            ToppingYpos();
        }
    }

    /// <summary>
    /// Called when a cheese or lettuce piece lands: the height rises at once and lastObjectType is
    /// left at 0.
    /// </summary>
    public void TypeLastObjectCheese()
    {
        lastObjectType = typeCheese;
        ToppingYpos();
        lastObjectType = 0;

    }

    /// <summary>
    /// Called when a vegetable lands; only records the kind, so the height rises when cheese
    /// follows through TypeCheese.
    /// </summary>
    public void TypeLastObjectVegi()
    {
        lastObjectType = typeVegi;

    }

    /// <summary>
    /// The back button goes first so no retry can start once topping is over; then the topping bar
    /// clears and the top bun comes in.
    /// </summary>
    public void DoneVegiTopping()
    {
        _particleSimulate.SimulateStar();
        backBtnGO.SetActive(false);
        _gameState = GameState.DoneTopping;
        iTween.MoveTo(toppingBar.gameObject, iTween.Hash("position", new Vector3(300, 0, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        StartCoroutine(DoneVegiToppingE());
    }

    IEnumerator DoneVegiToppingE()
    {
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.167f, -0.337f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));

        bunTopOverPatty.SetActive(true);
        yield return new WaitForSeconds(.5f);
        iTween.MoveTo(bunTopOverPatty.gameObject, iTween.Hash("position", new Vector3(1.001f, -0.3084f, 0.976f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// Sent by name from Burger_BunTopAfterPatty when the top bun lands; the first 1 s wait lets
    /// that bun's 1 s settle tween finish before the holder slides away and play ends.
    /// </summary>
    public IEnumerator BunTopTransferAfterPattyE()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(bunTopOverPatty.gameObject, iTween.Hash("position", new Vector3(.534f, -.3084f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.5f);
        bunTopOverPatty.SetActive(false);

        iTween.MoveTo(bunMade.gameObject, iTween.Hash("position", new Vector3(1.082f, -.337f, 0.976f), "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);

        GameplayEnd();
    }

    public void GameplayEnd()
    {
        Debug.Log("Gameplay End");
        doneBtn.SetActive(true);
        cameraGO.transform.parent = camFinalParent.transform;
        _camRotate.camRotate = true;
    }

    /// <summary>
    /// Swaps the done button for the final popup with its sound and particles; HomeButton then
    /// leaves the level.
    /// </summary>
    public void DoneButton() //Done button
    {
        doneBtn.SetActive(false);

        finalPopup.SetActive(true);
        SoundController._instance.PlayWeldoneButtonTapSound();
        _particleSimulate.DoneParticle();

    }

    public void BackButton()
    {

        StartCoroutine(BackButtonE());
    }

    /// <summary>
    /// Undoes topping for a retry: removes every placed topping, restores the stacking state and
    /// brings the masking tools back, so the next MaskingDone takes the later-pass path.
    /// </summary>
    IEnumerator BackButtonE()
    {
        backBtnGO.SetActive(false);

        Debug.Log("Child Count: " + toppingCollider.transform.childCount);
        // Destroy takes effect only after the current frame, so childCount stays fixed during this
        // loop and indexing by a reaches every child.
        for (int a = 0; a < toppingCollider.transform.childCount; a++)
        {

            Destroy(toppingCollider.transform.GetChild(a).gameObject);
        }

        pattyFinal.SetActive(false);
        lettuceGO.SetActive(false);

        yIncreaseCount = 0;
        yPosTopping = backupYposTopping;
        lastObjectType = 0;

        toppingCollider.SetActive(false);

        _gameState = GameState.KetchupMasking;

        iTween.MoveTo(toppingBar.gameObject, iTween.Hash("position", new Vector3(300, -30, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);


        maskingBar.SetActive(true);
        toppingBar.SetActive(false);
        iTween.MoveTo(maskingBar.gameObject, iTween.Hash("position", new Vector3(0, -30, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
        rayCastToObject.SetActive(true);
        brushCursor.SetActive(true);
        plane.SetActive(true);

    }

    /// <summary>
    /// Shows an ad and starts the fade, then replaces all loaded scenes with Mainmenu without
    /// waiting for the fade.
    /// </summary>
    public void HomeButton()
    {
        AdsController._adsController.SHOW_UNITY();
        Debug.Log("GameplayDoneButton");
        _fade.FadeIn();
        SceneManager.LoadSceneAsync("Mainmenu");
    }

}
