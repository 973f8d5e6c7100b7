/*
 * Scales a sprite uniformly so its height matches the main orthographic camera's view height, on
 * start and whenever R is pressed, and lets its width follow.
 */
using UnityEngine;

public class ScaleHeightToScreenHeight : MonoBehaviour {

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
		
		var height = sr.sprite.bounds.size.y;
		
		//!!ORTH
		var worldScreenHeight  = Camera.main.orthographicSize * 2f;
		var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		
		// Heighten
		var Y = transform.localScale;
		// Example: a view height of 10 and a sprite height of 5 give a factor of 2, which is then
		// applied to both X and Y, with Z set to 0.
		Y.y = worldScreenHeight / height;
		transform.localScale = Y;
		
		// Widen
		transform.localScale = new Vector3(Y.y, Y.y, 0);
	}
}
