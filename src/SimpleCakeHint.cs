/*
 * Shows and hides four hint objects (oven button, oven door button, drag down and drag up), each
 * through its own pair of On and Off methods that only set that object's active state, so callers
 * can toggle a hint without holding its GameObject.
 */
using UnityEngine;

public class SimpleCakeHint : MonoBehaviour {
    public GameObject ovenBtn;
    public GameObject dragDown;
    public GameObject dragUp;
    public GameObject ovenDoorBtn;

    public SimpleCakeHint()
    {

    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OvenBtnHintOn()
	{
        ovenBtn.SetActive(true);  
    }

	public void OvenBtnHintOff()
	{
        ovenBtn.SetActive(false);
    }

	public void OvenDoorBtnHintOn()
	{
        ovenDoorBtn.SetActive(true);
    }

	public void OvenDoorBtnHintOff()
	{
        ovenDoorBtn.SetActive(false);
    }

	public void OvenDragDownHintOn()
	{
        dragDown.SetActive(true);
    }

	public void OvenDragDownHintOff()
	{
        dragDown.SetActive(false);
    }

	public void OvenDragUpHintOn()
	{
        dragUp.SetActive(true);
    }

	public void OvenDragUpHintOff()
	{
		
        dragUp.SetActive(false);
    }
}
