/*
 * Drives the bun-making scene as one fixed sequence. Each ingredient step hides its own object and
 * shows the next. The salt step fades to the blender view, and the blender reports when the dough
 * is made. A fermentation timer then grows the dough, the player places dough pieces on the tray,
 * sprays oil and bakes. Other scripts call back into the public methods and coroutines here,
 * several through SendMessage with the method name as a string, so renaming them breaks those
 * calls. Each change of view fades in, waits about a second while the camera and bowl jump to a
 * stored transform, then fades out. The popup's Next button unloads the scene and notifies the
 * burger manager object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BunMakingManager : MonoBehaviour {
    //Ingridients
    public GameObject waterJug, yeast, milk, canolaOil, eggs, sugar, flour, salt;

    public GameObject oilSpray, cameraGO, bowl;
    /// <summary>
    /// Only localPosition and localEulerAngles of these targets are read, but they are written to
    /// the camera and bowl as world position and angles, so the poses match only while the targets'
    /// parents add no offset.
    /// </summary>
    public Transform camInitial, camBlender, camWait1Hour, camDoughToTray, camOilSpray, camOvenBake;
    public Transform bowlInitial, bowlBlender, bowlWait1Hour, bowlDoughToTray;

    //BlenderMixture
    public GameObject blenderMachineGO, bowlDough, trayGO, hintSmallDough;

    /// <summary>
    /// Tray dough spots: their colliders stay off until SmallDoughTransferedE enables them, and
    /// BunScaleUp uses child 0 and child 1 of each spot's object.
    /// </summary>
    public BoxCollider[] trayDoughCollider;

    /// <summary>
    /// Shared material whose color alpha shows baking progress: GameStart sets it to 0 and
    /// SliderValueChange copies the slider value into it.
    /// </summary>
    public Material matCookedBun;
    public Slider _slider;

    public Burger_OvenDoor _ovenDoor;

    public GameObject timerBase, timer, finalPopup;

    /// <summary>
    /// Instance found once in Start; the static members Exit.exit and Exit.stopAtLoading are used
    /// alongside it.
    /// </summary>
    private Exit exit;
    public string Dash = "================";

    // Use this for initialization
    void Start () {
        exit = FindObjectOfType<Exit>();
        // GameStart runs 1.5 seconds after Start; it resets the bun material and shows the first
        // ingredient.
        Invoke("GameStart", 1.5f);
    }
	
	// Update is called once per frame
	void Update () {
        // Checked every frame at any stage: A jumps to the end popup after its 3 s delay, S plays
        // the star particles.
        if (Input.GetKeyDown(KeyCode.A)) {
            StartCoroutine(GameplayEndE());
        }   if (Input.GetKeyDown(KeyCode.S)) {
            ParticleSimulate._instance.SimulateStar();
        }
    }

    void GameStart() {
        // Alpha starts at 0 so the cooked tint begins at the low end of the slider's range.
        matCookedBun.SetColor("_Color", new Color(1, 1, 1, 0));
        waterJug.SetActive(true);
    }

    #region INGREDIENTS
    /// <summary>
    /// Ingredient handlers form a chain: water, yeast, milk, oil, eggs, sugar, flour, salt. Each
    /// one hides its own object and shows the next, so only one ingredient is active at a time, and
    /// they must arrive in this order. The egg step can arrive by SendMessage from the last
    /// Burger_Egg.
    /// </summary>
    public void WaterTransfered() {
        waterJug.SetActive(false);
        yeast.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    public void YeastTransfered() {
        yeast.SetActive(false);
        milk.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    public void MilkTransfered() {
        milk.SetActive(false);
        canolaOil.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    public void OilTransfered() {
        canolaOil.SetActive(false);
        eggs.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    public void EggTransfered() {
        eggs.SetActive(false);
        sugar.SetActive(true);
        Debug.Log("EggsTransferd");
        ParticleSimulate._instance.SimulateStar();
    }
    public void SugarTransfered() {
        sugar.SetActive(false);
        flour.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    public void FlourTransfered() {
        flour.SetActive(false);
        salt.SetActive(true);
        ParticleSimulate._instance.SimulateStar();
    }
    /// <summary>
    /// Last ingredient: it shows no next object and instead fades in and starts the move to the
    /// blender.
    /// </summary>
    public void SaltTransfered() {
        ParticleSimulate._instance.SimulateStar();
        salt.SetActive(false);
        Debug.Log("All ingridients done");
        Fade._instance.FadeIn();
        StartCoroutine(MoveTowardsBlenderE());
    }
    #endregion

    #region Mixing doughMaterial using blender
    /// <summary>
    /// The first one-second wait lets the fade cover the jump. The bowl and camera then move to the
    /// blender pose, and SendMessage lets the blender machine accept drags through its CanInteract.
    /// </summary>
    IEnumerator MoveTowardsBlenderE() {
        yield return new WaitForSeconds(1);

        bowl.transform.position = bowlBlender.transform.localPosition;
        cameraGO.transform.position = camBlender.transform.localPosition;
        cameraGO.transform.eulerAngles = camBlender.localEulerAngles;

        blenderMachineGO.SendMessage("CanInteract");

        yield return new WaitForSeconds(1);
        Fade._instance.FadeOut();
        // Started on this component, so the coroutine stops if this manager is disabled or
        // destroyed.
        StartCoroutine(Exit.exit.EnableExitClick());
    }

    /// <summary>
    /// Reached by SendMessage from Burger_BlenderMachine after the second lowering of the blender
    /// arm.
    /// </summary>
    public void BowlDoughMade() {
        exit.StopIEnum();
        ParticleSimulate._instance.SimulateStar();
        Debug.Log("BowlDoughMade");

        StartCoroutine(FermentDough1HourE());
    }
    #endregion

    #region Ferment Dough
    /// <summary>
    /// Timeline: fade, 1 s, jump to the wait view, 0.6 s, fade out, 1 s, timer base, 1.5 s, timer
    /// and a 6 s dough growth, then fade, 1 s, tray view, 0.5 s, and bowl control. That is 12.6 s
    /// of waits in all. stopAtLoading stays true from just before the timer base until one second
    /// after the tray appears.
    /// </summary>
    IEnumerator FermentDough1HourE() {
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1);
        cameraGO.transform.position = camWait1Hour.transform.localPosition;
        cameraGO.transform.eulerAngles = camWait1Hour.localEulerAngles;
        bowl.transform.position = bowlWait1Hour.transform.localPosition;

        yield return new WaitForSeconds(0.6f);
        Fade._instance.FadeOut();
        yield return new WaitForSeconds(1);
        Exit.stopAtLoading = true;
        timerBase.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        timer.SetActive(true);
        // Linear 6-second scale of the dough to local (17, 23, 17). The 6-second wait that follows
        // lets the growth finish before the fade starts.
        iTween.ScaleTo(bowlDough.gameObject, iTween.Hash(
            "scale", new Vector3(17, 23, 17), "time", 6f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(6f);
        exit.StopIEnum();
        ParticleSimulate._instance.SimulateStar();
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1);
        timerBase.SetActive(false);
        cameraGO.transform.position = camDoughToTray.transform.localPosition;
        cameraGO.transform.eulerAngles = camDoughToTray.localEulerAngles;
        bowl.transform.position = bowlDoughToTray.transform.localPosition;
        yield return new WaitForSeconds(0.5f);
        Fade._instance.FadeOut();
        // SendMessage reaches every GetControl on the bowl's components, such as
        // Burger_BowlSmallDough's, which lets the player start pulling dough pieces.
        bowl.SendMessage("GetControl");
        hintSmallDough.SetActive(true);
        trayGO.SetActive(true);
        yield return new WaitForSeconds(1);
        Exit.stopAtLoading = false;
    }
    #endregion

    #region Set small flurry dough onto tray.
    /// <summary>
    /// Reached by name through SendMessage from Burger_BowlSmallDough.SmallDoughTransfer, so the
    /// name must stay as it is.
    /// </summary>
    IEnumerator SmallDoughTransferedE() {
        ParticleSimulate._instance.SimulateStar();
        exit.StopIEnum();
        yield return new WaitForSeconds(0.5f);
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1);

        // The bowl is hidden and the oil spray shown while the screen is faded. The tray colliders
        // are enabled only after the fade-out and one more second.
        bowl.SetActive(false);
        cameraGO.transform.position = camOilSpray.transform.localPosition;
        cameraGO.transform.eulerAngles = camOilSpray.localEulerAngles;
        oilSpray.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        Fade._instance.FadeOut();
        yield return new WaitForSeconds(1);
        Exit.stopAtLoading = false;
        for (int i = 0; i < trayDoughCollider.Length; i++) {
            trayDoughCollider[i].enabled = true;
        }
    }
    #endregion

    /// <summary>
    /// Same fade pattern as the other steps: it moves the camera to the oven view, then arms the
    /// tray and oven door through NowBakeInOven.
    /// </summary>
    IEnumerator OilSprayedE() {
        ParticleSimulate._instance.SimulateStar();
        exit.StopIEnum();
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Oil Sprayed");
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1);
        cameraGO.transform.position = camOvenBake.transform.localPosition;
        cameraGO.transform.eulerAngles = camOvenBake.localEulerAngles;

        yield return new WaitForSeconds(0.5f);
        Fade._instance.FadeOut();
        yield return new WaitForSeconds(1);
        Exit.stopAtLoading = false;
        NowBakeInOven();
    }

    #region  Bake Bun
    public void NowBakeInOven() {
        // Scales the tray up by 2 and enables its own box collider so it can take clicks, then
        // hands control to the oven door.
        trayGO.transform.localScale = new Vector3(2, 2, 2);
        trayGO.gameObject.GetComponent<BoxCollider>().enabled = true;
        _ovenDoor.GetControl();
    }

    public void BakedTexture() {
        // Enables the Animator on the slider's object. SliderValueChange maps the slider value
        // straight to alpha, e.g. a value of 0.5 gives half alpha.
        _slider.gameObject.GetComponent<Animator>().enabled = true;
        Debug.Log("BakedTexture");
    }

    public void SliderValueChange() {
        matCookedBun.SetColor("_Color", new Color(1, 1, 1, _slider.value));
    }
    #endregion  Bake Bun

    #region Completion Of Making

    /// <summary>
    /// Public so other scripts can start it. It disables the tray collider first so no further
    /// clicks reach the tray, returns the camera to the initial pose and then queues the end popup.
    /// </summary>
    public IEnumerator BunMadeE() {
        exit.StopIEnum();
        trayGO.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1);
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1f);
        cameraGO.transform.position = camInitial.transform.localPosition;
        cameraGO.transform.eulerAngles = camInitial.localEulerAngles;
        yield return new WaitForSeconds(0.4f);
        Fade._instance.FadeOut();
        Debug.Log("BunMadeCompleted");
        StartCoroutine(GameplayEndE());
    }

    #endregion Completion Of Making

    /// <summary>
    /// For each tray spot it shows child 0 and hides child 1. Over 4 s it scales the spot to local
    /// (1, 2, 1) and moves it to local y 0.002, keeping x and z. A spot with fewer than two
    /// children makes GetChild throw.
    /// </summary>
    public void BunScaleUp()
    {
        for(int i=0;i<trayDoughCollider.Length;i++)
        {
            trayDoughCollider[i].gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
            iTween.ScaleTo(trayDoughCollider[i].gameObject, iTween.Hash(
           "scale", new Vector3(1,2,1), "time", 4f,
           "islocal", true,
           "easetype", iTween.EaseType.linear));

            iTween.MoveTo(trayDoughCollider[i].gameObject, iTween.Hash(
            "position", new Vector3(trayDoughCollider[i].gameObject.transform.localPosition.x,0.002f, trayDoughCollider[i].gameObject.transform.localPosition.z), "time", 4f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));
            trayDoughCollider[i].gameObject.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The 3-second delay is shared by the A key shortcut and BunMadeE before the popup and done
    /// particles appear.
    /// </summary>
    IEnumerator GameplayEndE() {
        yield return new WaitForSeconds(3f);
        finalPopup.SetActive(true);
        ParticleSimulate._instance.DoneParticle();
    }

    public void NextButton() {
        StartCoroutine(NextButtonE());
    }

    /// <summary>
    /// Fades, waits 1 s, unloads the BunMaking scene, then finds BurgerMakingMANAGER by name and
    /// sends BunMade. If no object has that name, go is null and the SendMessage call throws.
    /// </summary>
    IEnumerator NextButtonE() {
        SoundController._instance.PlayWeldoneButtonTapSound();
        Fade._instance.FadeIn();
        yield return new WaitForSeconds(1);
        SceneManager.UnloadScene("BunMaking");
        GameObject go = GameObject.Find("BurgerMakingMANAGER");
        go.SendMessage("BunMade");

    }
}
