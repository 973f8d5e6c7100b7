/*
 * Stretches a sprite non-uniformly so it fills the assigned orthographic camera's view exactly;
 * this runs on start and again whenever R is pressed.
 */
using UnityEngine;


public class BgScaleToScreenSize : MonoBehaviour {

	 private SpriteRenderer sr;
	public Camera cam;
	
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

		transform.localScale = new Vector3(1, 1, 1);
		
		var width = sr.sprite.bounds.size.x;
		var height = sr.sprite.bounds.size.y;

		//!!ORTH
		var worldScreenHeight = cam.orthographicSize * 2f;
		// Example: orthographicSize 5 gives a height of 10, and on a 1920x1080 screen the width is
		// 10/1080*1920, about 17.78 world units.
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		// Widen
		var X = transform.localScale;
		X.x = worldScreenWidth / width;
		transform.localScale = X;
		
		// Heighten
		var Y = transform.localScale;
		Y.y = worldScreenHeight / height;
		transform.localScale = Y;
	}
}
