/*
 * Runs the patty-or-steak scene. The first call to BeefBurger, ChickenBurger or SteakBurger sets
 * the type, and pattySelected blocks any later pick. Coroutines started by other scripts then move
 * through the stages. The burger path runs mincer, frying pan, stove and final plate; the steak
 * path runs pan, stove and final plate. Most stage changes fade in, swap active objects or move
 * the camera, then fade out and clear Exit.stopAtLoading. Slider callbacks drive the alpha of
 * three materials, which Start resets to transparent. Both final stages call GamePlayEnd, which
 * shows the popup, and NexButton then unloads the scene and messages "BurgerMakingMANAGER".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Burger_PattyManager : MonoBehaviour
{
	public enum PattyType
	{
		Beef,
		Chicken,
		Steak
	}

	public PattyType _pattyType = PattyType.Beef;
	public bool pattySelected = false;
	public GameObject bugerSelection;
	public GameObject[] pattyMenu;
	public Transform initialCamPos, fryingCamPos, zoomFryingCamPos, finalPattyCamPos;
	public GameObject cameraGO;
	public GameObject mincer, plate, mincedBowl, fryigPan,pattyBowl, stoveFryingPan, finalPlatePatty;
	public GameObject finalSteakPlate;
	public GameObject steakPlate, steakPan;
	public GameObject steakRaw;
	public Transform steakFryingPanPos;

	public Material matFried;
	public Slider sliderForFry;
	public Burger_Patty _burgerPatty;
	public Burger_StoveBtn _stoveBtn;
	public Material matCoalBurning;
	public Slider sliderCoal;
	public Slider sliderForSteak;
	public Material matSteakFryig;
	public TweenPosition _tweenPosPattySelection;
	public GameObject finalPopup;
	Exit exit;

	// Use this for initialization
	void Start ()
	{
		// Cached once here; every stage coroutine and NexButton call exit.StopIEnum through this
		// reference.
		exit = FindObjectOfType<Exit> ();
		// The materials are shared, so their alpha is reset to 0 on every scene start instead of
		// keeping the last slider value.
		matFried.SetColor ("_Color", new Color (1, 1, 1, 0));
		matCoalBurning.SetColor ("_Color", new Color (1, 1, 1, 0));
		matSteakFryig.SetColor ("_Color", new Color (1, 1, 1, 0));

	}

	// Update is called once per frame
	void Update ()
	{
		// Pressing A jumps straight to the end popup from any stage.
		if (Input.GetKeyDown (KeyCode.A)) {
			StartCoroutine (GameplayEndE ());
		}

	}

	public void GameStart ()
	{

	}

	public void BeefBurger ()
	{
		if (!pattySelected) {
			// PATTY_NUMBER is 1, 2 or 3 for Beef, Chicken or Steak respectively.
			MyConstants.PATTY_NUMBER = 1;
			pattySelected = true;
			_pattyType = PattyType.Beef;
			StartCoroutine (BurgerSelectedE ());
		}
	}

	public void ChickenBurger ()
	{
		if (!pattySelected) {
			MyConstants.PATTY_NUMBER = 2;
			pattySelected = true;
			_pattyType = PattyType.Chicken;
			StartCoroutine (BurgerSelectedE ());
		}
	}

	public void SteakBurger ()
	{
		if (!pattySelected) {
			MyConstants.PATTY_NUMBER = 3;
			pattySelected = true;
			_pattyType = PattyType.Steak;
			// Steak skips the mincer and goes to its own pan-and-plate setup.
			StartCoroutine (SteakSelectedE ());
		}
	}

	IEnumerator BurgerSelectedE ()
	{
		ParticleSimulate._instance.SimulateStar ();
		_tweenPosPattySelection.enabled = true;
		yield return new WaitForSeconds (1f);
		_tweenPosPattySelection.gameObject.SetActive (false);
		mincer.SetActive (true);
		plate.SetActive (true);
		yield return new WaitForSeconds (0.5f);

	}

	IEnumerator SteakSelectedE ()
	{
		_tweenPosPattySelection.enabled = true;
		yield return new WaitForSeconds (1f);
		_tweenPosPattySelection.gameObject.SetActive (false);
		steakPan.SetActive (true);
		steakPlate.SetActive (true);
		steakRaw.SetActive (true);
	}

	IEnumerator MeatMincedE ()
	{
		// The name must match the string used by the mincer top's StartCoroutine call.
		ParticleSimulate._instance.SimulateStar ();
		exit.StopIEnum ();
		yield return new WaitForSeconds (1f);
		Debug.Log ("MeatMincedE");
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		mincedBowl.SetActive (false);
		mincer.SetActive (false);
		fryigPan.SetActive (true);
		pattyBowl.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		Fade._instance.FadeOut ();
		yield return new WaitForSeconds (1f);
		// The stage ends by clearing Exit.stopAtLoading, after exit.StopIEnum was called at its
		// start.
		Exit.stopAtLoading = false;
	}

	public IEnumerator SmallPattyTransferedE ()
	{
		ParticleSimulate._instance.SimulateStar ();
		exit.StopIEnum ();
		yield return new WaitForSeconds (1f);
		Debug.Log ("Patty Transfered");
		yield return new WaitForSeconds (1f);
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		pattyBowl.SetActive (false);
		fryigPan.SetActive (false);
		// A world position is assigned from a localPosition, so this lands where intended only if
		// fryingCamPos's parent adds no offset.
		cameraGO.transform.position = fryingCamPos.localPosition;
		cameraGO.transform.eulerAngles = fryingCamPos.localEulerAngles;
		yield return new WaitForSeconds (.3f);
		_stoveBtn.CanIntract ();
		Fade._instance.FadeOut ();
		stoveFryingPan.SetActive (true);
		yield return new WaitForSeconds (1f);
		Exit.stopAtLoading = false;
	}

	public void SliderValueChange ()
	{
		// The slider value is used as alpha: 0.5 makes the fried overlay half opaque.
		matFried.SetColor ("_Color", new Color (1, 1, 1, sliderForFry.value));
	}

	public void StartFrying ()
	{
		sliderForFry.GetComponent<Animator> ().enabled = true;
	}

	public void StartSteakFrying ()
	{
		sliderForSteak.GetComponent<Animator> ().enabled = true;
	}

	public void SteakSliderValueChange ()
	{
		matSteakFryig.SetColor ("_Color", new Color (1, 1, 1, sliderForSteak.value));
	}

	public void ZoomFryingCam ()
	{
		// The zoom tweens local position and rotation over 0.4 s instead of snapping like the
		// stage cuts.
		iTween.MoveTo (cameraGO.gameObject, iTween.Hash ("position", zoomFryingCamPos.transform.localPosition, "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (cameraGO.gameObject, iTween.Hash ("rotation", zoomFryingCamPos.transform.localEulerAngles, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

	}

	public IEnumerator PattyFriedE ()
	{
		yield return new WaitForSeconds (1f);
		ParticleSimulate._instance.SimulateStar ();
		exit.StopIEnum ();
		// Input on the patty is cut before the fade, so no flick can land during the transition.
		_burgerPatty.CanNotIntract ();
		Debug.Log ("PattyMade");
		yield return new WaitForSeconds (1f);
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		stoveFryingPan.SetActive (false);
		finalPlatePatty.SetActive (true);
		cameraGO.transform.position = finalPattyCamPos.localPosition;
		cameraGO.transform.eulerAngles = finalPattyCamPos.localEulerAngles;
		yield return new WaitForSeconds (.3f);
		Fade._instance.FadeOut ();
		yield return new WaitForSeconds (1f);
		Exit.stopAtLoading = false;
		GamePlayEnd ();
	}

	public void StartCoalBurning ()
	{
		sliderCoal.GetComponent<Animator> ().enabled = true;
	}

	public void StopCoalBurning ()
	{
		sliderCoal.GetComponent<Animator> ().enabled = false;
		// Stopping the animator leaves the slider at 0.3.
		sliderCoal.value = 0.3f;
	}

	public void CoalSliderValueChange ()
	{
		matCoalBurning.SetColor ("_Color", new Color (1, 1, 1, sliderCoal.value));
	}

	public IEnumerator SteakPattyTransferE ()
	{
		// Unlike other stages there is no star burst, and the fade starts after only 0.1 s.
		exit.StopIEnum ();
		yield return new WaitForSeconds (0.1f);
		Debug.Log ("SteakPatty Transfer");
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		steakPlate.SetActive (false);
		steakPan.transform.localPosition = steakFryingPanPos.transform.localPosition;
		cameraGO.transform.position = fryingCamPos.localPosition;
		cameraGO.transform.eulerAngles = fryingCamPos.localEulerAngles;
		yield return new WaitForSeconds (.3f);
		_stoveBtn.CanIntract ();
		Fade._instance.FadeOut ();
		yield return new WaitForSeconds (1f);
		Exit.stopAtLoading = false;
	}

	public IEnumerator SteakFriedE ()
	{
		ParticleSimulate._instance.SimulateStar ();
		exit.StopIEnum ();
		yield return new WaitForSeconds (1f);
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		steakPan.SetActive (false);
		finalSteakPlate.SetActive (true);
		cameraGO.transform.position = finalPattyCamPos.localPosition;
		cameraGO.transform.eulerAngles = finalPattyCamPos.localEulerAngles;
		yield return new WaitForSeconds (.3f);
		Fade._instance.FadeOut ();
		yield return new WaitForSeconds (1f);
		Exit.stopAtLoading = false;
		GamePlayEnd ();
	}

	void GamePlayEnd ()
	{
		Debug.Log ("GameplayEnd");
		StartCoroutine (GameplayEndE ());
	}

	IEnumerator GameplayEndE ()
	{
		// The 3 s wait lets the final fade-out finish before the popup and done particles appear.
		yield return new WaitForSeconds (3f);
		finalPopup.SetActive (true);
		ParticleSimulate._instance.DoneParticle ();
	}

	public void NexButton ()
	{
		exit.StopIEnum ();
		StartCoroutine (NextButtonE ());
	}

	IEnumerator NextButtonE ()
	{
		SoundController._instance.PlayWeldoneButtonTapSound ();
		Fade._instance.FadeIn ();
		yield return new WaitForSeconds (1f);
		// The scene name must match the loaded scene.
		SceneManager.UnloadScene ("PattyOrSteakMaking");
		// GameObject.Find returns null if no active object has this name, and SendMessage needs a
		// PattyMade method on it.
		GameObject go = GameObject.Find ("BurgerMakingMANAGER");
		go.SendMessage ("PattyMade");
	}
}
