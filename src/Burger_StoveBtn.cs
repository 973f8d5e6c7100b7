/*
 * Drives a stove knob that is pressed twice. The first press works only after CanIntract has run
 * and its 0.5 s delay has passed; it swaps the texture to on and starts a timed frying sequence
 * chosen by the manager's patty type. That sequence ends by setting canIgniteOff. The second press
 * then turns the stove off and tells the manager to finish frying.
 */
using UnityEngine;
using System.Collections;

public class Burger_StoveBtn : MonoBehaviour
{
	public bool canIgniteOff;
	public Texture2D texButtonOff;
	public Texture2D texButtonOn;
	bool canIgniteOn;
	public Material mat;
	public GameObject hintGO;
	public GameObject hintGO2;
	public Burger_PattyManager _manager;
	public GameObject potSteamParticle;

	// Use this for initialization
	void Start () 
	{
		
	}

	public void CanIntract()
	{
		StartCoroutine(CanIntractE());
	}

	IEnumerator CanIntractE()
	{
		yield return new WaitForSeconds(0.5f);
		hintGO.SetActive(true);
		canIgniteOn = true;
	}

	void OnMouseDown()
	{
		Debug.Log("Ignition");
		// canIgniteOn is cleared before canIgniteOff is tested, so one press never does both, and
		// a press made while the sequence is still running only logs.
		if(canIgniteOn)
		{
			canIgniteOn = false;
			mat.SetTexture("_MainTex", texButtonOn);
			if(_manager._pattyType == Burger_PattyManager.PattyType.Steak)
			{
				StartCoroutine(FryingSteakE());
			}
			else
			{
				StartCoroutine(FryingPanAnimE());
			}
			SoundController._instance.PlayStoveOnSound();
			hintGO.SetActive(false);
		}
		else if(canIgniteOff)
		{
			canIgniteOff = false;
			mat.SetTexture("_MainTex", texButtonOff);
			SoundController._instance.StopStoveOnSound();
			hintGO2.SetActive(false);
			if(_manager._pattyType == Burger_PattyManager.PattyType.Steak)
			{
				_manager.StopCoalBurning();
				_manager.StartCoroutine("SteakFriedE");
			}
			else
			{
				_manager.SendMessage("PattyFriedE");
			}
			potSteamParticle.SetActive(false);
		}
	}

	IEnumerator FryingPanAnimE()
	{
		_manager.ZoomFryingCam();
		yield return new WaitForSeconds(1f);
		_manager._burgerPatty.CanIntract();
		yield return new WaitForSeconds(3f);
		potSteamParticle.SetActive(true);
		yield return new WaitForSeconds(1f);
		_manager.StartFrying();
		// The off press becomes possible about 15 s after ignition for a patty (1+3+1+10) and 12 s
		// after ignition for a steak (2+2+1+7).
		yield return new WaitForSeconds(10f);
		hintGO2.SetActive(true);
		canIgniteOff = true;
		_manager._burgerPatty.borders.SetActive(false);
	}

	IEnumerator FryingSteakE()
	{
		_manager.ZoomFryingCam();
		yield return new WaitForSeconds(2f);
		_manager.StartCoalBurning();
		yield return new WaitForSeconds(2f);
		potSteamParticle.SetActive(true);
		yield return new WaitForSeconds(1f);
		_manager.StartSteakFrying();
		yield return new WaitForSeconds(7f);
		hintGO2.SetActive(true);
		canIgniteOff = true;
	}
}
