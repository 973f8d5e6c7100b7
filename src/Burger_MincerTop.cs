/*
 * Steps the mincer cap through four drags in order: remove, place, remove, place. The isFirstTime
 * to isFourthTime flags form a chain, so exactly one branch runs per unlocked drag. Every branch
 * clears canIntract and disables boxCollider, so the cap ignores input until CanCapPlaced or
 * CanCapRemoved re-enables it. Each removal lifts the cap, then slides and tilts it 64 degrees.
 * Each placing straightens it and lowers it to the origin. The branches pass control on to
 * _meatPiece, then _mincerButton.CanStartOven, then _mincerBowl.CanIntract, and finally MincedE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Burger_MincerTop : MonoBehaviour
{
	/// <summary>
	/// Starts false, so the first removal drag only works once this is set from outside, such as by
	/// the inspector or CanCapRemoved.
	/// </summary>
	public bool canIntract = false;
	bool isFirstTime = true;
	bool isSecondTime = false;
	bool isThirdTime = false;
	bool isFourthTime = false;

	public Burger_MincerButton _mincerButton;
	public GameObject capPlaceHint;
	public GameObject capRemoveHint;
	public BoxCollider boxCollider;
	public Burger_MeatPeice _meatPiece;
	public Burger_MincerBowl _mincerBowl;
	public Burger_PattyManager _manager;

	void Start ()
	{
		capRemoveHint.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDown ()
	{
		
	}

	void OnMouseDrag ()
	{
		// OnMouseDrag fires every frame while dragging. Clearing canIntract first in each branch
		// limits a drag to a single step.
		if (canIntract) {
			if (isFirstTime) {
				canIntract = false;
				isFirstTime = false;
				isSecondTime = true;
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 0.0902f, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
				// The 0.7 s delay equals the lift's duration, so the slide-and-tilt starts as the
				// lift ends.
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.0653f, 0.012f, -0.099f), "time", 1f, "delay", .7f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 64), "time", 1f, "delay", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
				boxCollider.enabled = false;
				_meatPiece.CanIntract ();
				capRemoveHint.SetActive (false);
				//rotate it 64 degree over time to remove cap;
			} else if (isSecondTime) {
				isSecondTime = false;
				canIntract = false;
				isThirdTime = true;
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 0.0902f, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				// The lowering waits 1 s, which is the length of the lift and straighten tweens,
				// so the cap descends only once it is upright.
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0 , 0, 0), "time", .7f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				_mincerButton.CanStartOven ();
				boxCollider.enabled = false;
				capPlaceHint.SetActive (false);
			}
			else if(isThirdTime)
			{
				isThirdTime = false;
				canIntract = false;
				isFourthTime = true;

				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 0.0902f, 0), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0.0653f, 0.012f, -0.099f), "time", 1f, "delay", .7f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 64), "time", 1f, "delay", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
				boxCollider.enabled = false;
				capRemoveHint.SetActive (false);
				_mincerBowl.CanIntract ();
			}
			else if(isFourthTime)
			{
				isFourthTime = false;
				canIntract = false;
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 0.0902f, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0 , 0, 0), "time", .7f, "delay", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
				boxCollider.enabled = false;
				capPlaceHint.SetActive (false);
			
				// The final placing triggers the scene change instead of unlocking another object.
				StartCoroutine (MincedE ());
			}
		}
	}
	public void CanCapPlaced ()
	{
		capPlaceHint.SetActive (true);
		canIntract = true;
		boxCollider.enabled = true;
	}

	public void CanCapRemoved ()
	{
		capRemoveHint.SetActive (true);
		canIntract = true;
		boxCollider.enabled = true;
	}

	public IEnumerator MincedE ()
	{
		yield return new WaitForSeconds (0.7f);
		// Started by name on the manager's component, so the string must match the coroutine
		// there. Because it runs on the manager, it keeps going even if this object stops its own
		// coroutines.
		_manager.StartCoroutine ("MeatMincedE");
	}
}
