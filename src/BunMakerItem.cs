/*
 * A click on this object, when enabled and not over a UI element, calls the manager method named
 * by methodToCall through SendMessage, then plays a sound.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class BunMakerItem : MonoBehaviour
{
	public bool canIntract = false ;
	public BurgerMakingMANAGER _manager;
	public string methodToCall;
	
	void Start ()
	{
	}
	
	void OnMouseDown()
	{
		if (canIntract)
		{
										if(!IsPointerOverUIObject())
										{
						_manager.SendMessage(methodToCall);
						
						SoundController._instance.PlayDoneEffectSound ();
				}
		}
		
	}

	public  bool IsPointerOverUIObject() {
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		// Any hit from any raycaster of the current EventSystem counts as over UI.
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		return results.Count > 0;
	}
}
