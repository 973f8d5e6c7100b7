/*
 * Stacks the RectTransforms vertically under the first one, each placed spacing units below the
 * one before it, both in the editor and at play time.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScrollingItemRepos : MonoBehaviour {

	public RectTransform[] rect;
	public int spacing;

	void OnEnable()
	{
		Repos();
	}

	void Start ()
	{
		Repos();
	
	}
	
	void Update ()
	{

	
	}

	void Repos()
	{
		for(int i = 0; i < rect.Length-1; i++)
		{
			rect[i+1].transform.localPosition = new Vector3(rect[0].transform.localPosition.x, rect[i].transform.localPosition.y - spacing, 0);	
		}


	}
}
