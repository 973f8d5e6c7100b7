using UnityEngine;

/// <summary>
/// Forwards a click to the manager method named in methodToCall, for example BeefBurger.
/// </summary>
public class Burger_PattySelection : MonoBehaviour
{

	public Burger_PattyManager _manager;
	public string methodToCall;

	void Start ()
	{
		

	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnMouseDown ()
	{
		// SendMessage reaches private methods too, and an empty name fails at run time.
		_manager.SendMessage (methodToCall);
	}
}
