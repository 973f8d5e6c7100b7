/*
 * Scales a sprite uniformly so its width matches the main orthographic camera's view width, on
 * start and whenever R is pressed, and lets its height follow.
 */
using UnityEngine;

public class ScaleWidthToScreenWidth : MonoBehaviour {

	private SpriteRenderer sr;
	
	void Start()
	{
		Resize();
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
		{
			Resize();
		}
	}
	
	void Resize ()
	{
		sr = GetComponent<SpriteRenderer> ();
		if (sr == null) return;
			
		transform.localScale = new Vector3 (1, 1, 1);
		
		var width = sr.sprite.bounds.size.x;
		
		//!!ORTH
		var worldScreenHeight  = Camera.main.orthographicSize * 2f;
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		// Widen
		var X = transform.localScale;
		// Example: a 17.78-unit view and a 4-unit sprite give about 4.44, which is used for both X
		// and Y, with Z set to 0.
		X.x = worldScreenWidth / width;
		
		transform.localScale = new Vector3(X.x, X.x, 0);
	}
}
