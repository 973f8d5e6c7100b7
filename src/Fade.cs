using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen Image used for fades; the static instance is the last one started.
/// </summary>
public class Fade : MonoBehaviour {
    
    UnityEngine.UI.Image imgOfFade;
    public bool delayFadeInStart;
    public static Fade _instance;
    public float delayAmount = 1; //in seconds

    // Use this for initialization
    void Start ()
	{
        _instance = this;
        imgOfFade = GetComponent<UnityEngine.UI.Image>();
        if(delayFadeInStart)
            Invoke("ScreenLoad", delayAmount);
        else 
            ScreenLoad();
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void ScreenLoad()
    {
        // Snap to opaque with zero duration, then fade to clear over 2 seconds.
        imgOfFade.CrossFadeAlpha(1, 0, true);
        imgOfFade.CrossFadeAlpha(0, 2, true);
        StartCoroutine(DisableFadeImage());
    }

    IEnumerator DisableFadeImage()
    {
        // Matches the 2-second fade so the image is disabled only once invisible and stops
        // blocking clicks.
        yield return new WaitForSeconds(2f);
        imgOfFade.enabled = false;
    }

    public void FadeIn()
    {
        // Left enabled at full alpha after this; the caller must hide it with FadeOut or another
        // fade. A pending disable from an earlier fade is stopped so it cannot hide this one.
        StopAllCoroutines();
        imgOfFade.enabled = true;
        imgOfFade.CrossFadeAlpha(0, 0, true);
        imgOfFade.CrossFadeAlpha(1, 1, true);
    }

    public void FadeOut()
    {
        imgOfFade.CrossFadeAlpha(1, 0, true);
        imgOfFade.CrossFadeAlpha(0, 1, true);
        StartCoroutine(FadeOutE());
    }

    IEnumerator FadeOutE()
    {
        yield return new WaitForSeconds(1f);
        imgOfFade.enabled = false;
    }

    public void FadeInFadeOut()
    {
        StopAllCoroutines();
        imgOfFade.enabled = true;
        StartCoroutine(FadeInThenFadeOutAnimE());
    }

    IEnumerator FadeInThenFadeOutAnimE()
    {
        imgOfFade.CrossFadeAlpha(0, 0, true);
        imgOfFade.CrossFadeAlpha(1, 1, true);
        // The extra 0.2 seconds holds the screen fully black before fading back.
        yield return new WaitForSeconds(1.2f);
        imgOfFade.CrossFadeAlpha(0, 1, true);
        yield return new WaitForSeconds(1f);
        imgOfFade.enabled = false;
    }
}
