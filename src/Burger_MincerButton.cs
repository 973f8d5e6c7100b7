/*
 * Works as a two-stage button. CanStartOven arms the first press after 1.8 s and moves meatParent
 * under mincerTopMeatParent. The first press sets texButtonOn and runs StartMincingE, which spins
 * the rotation tween, shrinks the top meat, grows the minced meat, and arms the second press after
 * 6 s. The second press moves the minced meat under bowlMeatParent, restores texButtonOff, stops
 * the spin, calls _mincerTop.CanCapRemoved, and swaps the plate for the bowl. SwitchOffOven arms
 * the second press directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Burger_MincerButton : MonoBehaviour
{

	public Texture2D texButtonOff;
	public Texture2D texButtonOn;
	public Material mat;
	public bool canIgniteOn;
	public bool canIgniteOff = false;
	public GameObject hintGO;
	public Burger_MincerTop _mincerTop;
	public TweenRotation _tweenRotation;
	public GameObject meatParent;
	public GameObject mincerTopMeatParent;
	public GameObject mincedMeat;
	public GameObject bowlMeatParent;
	public GameObject plate, bowl;

	void OnMouseDown ()
	{
		// The else-if means one click can trigger only one stage, and each stage clears its own
		// flag so a repeated click does nothing.
		if (canIgniteOn) {
			canIgniteOn = false;
			hintGO.SetActive (false);
			mat.SetTexture ("_MainTex", texButtonOn);
			StartCoroutine (StartMincingE ());

		} else if (canIgniteOff) {
			canIgniteOff = false;
			mincedMeat.transform.parent = bowlMeatParent.transform;
			mat.SetTexture ("_MainTex", texButtonOff);
			hintGO.SetActive (false);
			_tweenRotation.enabled = false;
			_mincerTop.CanCapRemoved ();
			StartCoroutine (BowlInPlateOutE ());
		}
	}

	IEnumerator BowlInPlateOutE ()
	{
		iTween.MoveTo (plate.gameObject, iTween.Hash ("position", new Vector3 (1.7563f, -0.3316f, 0.9742f), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
		bowl.SetActive (true);
		// The 0.5 s delay staggers the bowl behind the plate. The plate is hidden at 0.8 s, while
		// the bowl is still moving, which ends at 1.2 s.
		iTween.MoveTo (bowl.gameObject, iTween.Hash ("position", new Vector3 (1.15f, -0.3184f, 0.9713f), "time", 0.7f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.8f);
		 plate.SetActive(false);
	}
	public void CanStartOven ()
	{
		StartCoroutine (CanStartOvenE ());
	}

	IEnumerator CanStartOvenE ()
	{
		yield return new WaitForSeconds (1.8f);
		canIgniteOn = true;
		hintGO.SetActive (true);
		meatParent.transform.parent = mincerTopMeatParent.transform;
	}

	public void SwitchOffOven ()
	{
		hintGO.SetActive (true);
		canIgniteOff = true;
	}

	public IEnumerator StartMincingE ()
	{
		yield return new WaitForSeconds (0.5f);
		_tweenRotation.enabled = true;
		// The top meat's shrink runs from 3 s to 7 s, so when the second press is armed at 6 s it
		// still has a quarter of its scale left.
		iTween.ScaleTo (mincerTopMeatParent.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 4f, "delay", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (mincedMeat.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (6f);
		canIgniteOff = true;
		hintGO.SetActive (true);
	}
}
