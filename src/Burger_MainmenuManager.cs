using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using velmeMex;

/* Burger_MainmenuManager.cs:
 * Handles Button Clicks at main menu ,PopAnim
 */
public class Burger_MainmenuManager : MonoBehaviour
{
    private SoundController _soundController;
    public GameObject playBtnGO, moreGameBtnGO, rateUsBtnGO;
    GameObject btnGO;
    private Fade _fade;
    private AdsController _adsController;
    public Sprite soundOn, soundOff;
    public Image imgSound;
    public GameObject loadingGO;
    public Image liquid;
    public GameObject ketchup;
    bool hasAd = false;
    Exit exit;
    // Use this for initialization
    void Start()
    {
        exit = FindObjectOfType<Exit>();
        hasAd = false;
        _soundController = FindObjectOfType<SoundController>();
        _adsController = FindObjectOfType<AdsController>();
        StartCoroutine(popAnim = PopAnimE());
        _fade = FindObjectOfType<Fade>();

        AdsController._adsController.MAIN_MENU();

        if (_soundController != null)
        {
            if (MyUtils.GetBool(MyConstants.KEY_SOUND))
            {
                imgSound.sprite = soundOn;
                _soundController.PlayBgMusic();
            }
            else
            {
                imgSound.sprite = soundOff;
            }
        }
    }
    bool isAnim = true;
    IEnumerator popAnim;
    // Update is called once per frame
    void Update()
    {



    }
    public void PlayButtonMethod()
    {
        // isAnim goes false at the first press, so a second press does not load twice.
        if (!isAnim)
        {
            return;
        }
        exit.StopIEnum();
        btnGO = playBtnGO;
        isAnim = false;
        StopCoroutine(popAnim);
        playBtnGO.transform.localScale = Vector3.one;
        StartCoroutine(ButtonClickAnimE());
        StartCoroutine(PlayE());

        if (_soundController != null)
        {
            _soundController.PlayButtonTapSound();
        }
    }
    public void RateUsButtonMethod()
    {
        btnGO = rateUsBtnGO;
        StartCoroutine(ButtonClickAnimE());
        Invoke("RateUs", 1f);

        if (_soundController != null)
        {
            _soundController.PlayButtonTapSound();
        }
    }
    public void MoreGamesButtonMethod()
    {
        btnGO = moreGameBtnGO;
        StartCoroutine(ButtonClickAnimE());
        Invoke("MoreGames", 1f);

        if (_soundController != null)
        {
            _soundController.PlayButtonTapSound();
        }
    }
    IEnumerator PopAnimE()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        while (isAnim)
        {
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
        }
    }
    IEnumerator ButtonClickAnimE()
    {
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true));
        yield return new WaitForSeconds(0.14f);
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true));
    }
    IEnumerator PlayE()
    {
        yield return new WaitForSeconds(1f);

        if (_fade != null)
        {
            _fade.FadeIn();

            yield return new WaitForSeconds(1.5f);
        }
        loadingGO.SetActive(true);
        yield return new WaitForSeconds(1f);

        AdsController._adsController.LOADING_1();
        for (int i = 0; i < 74; i++)
        {
            fill += 0.0135f;
            xKetchup -= 4;
            yield return new WaitForSeconds(0.02f);
            ketchup.transform.localPosition = new Vector3(xKetchup, 104, 0);
            liquid.fillAmount = fill;
        }
        SceneManager.LoadSceneAsync("BurgerMaking");
    }

    float fill = 0, xKetchup = 73;
    void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Kids+Studio");
    }
    void RateUs()
    {
#if UNITY_ANDROID
        Application.OpenURL(MyConstants.RATE_URL);
#elif UNITY_IOS
		Application.OpenURL(MyConstants.RATE_URL);
#endif
    }

    public void UnitySimple()
    {
        _adsController.SHOW_UNITY();
    }
    public void UnityRewarded()
    {
        _adsController.SHOW_REWARDED_UNITY();
    }
    public void Admob()
    {
        _adsController.SHOW_ADMOB_INTERSTITIAL();
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://kidsstudio.example/privacy.html");
    }
    public void SoundButton()
    {
        if (MyUtils.GetBool(MyConstants.KEY_SOUND) == false)
        {
            imgSound.sprite = soundOn;
            MyUtils.SetBool(MyConstants.KEY_SOUND, true);
            _soundController.PlayBgMusic();
        }
        else
        {
            imgSound.sprite = soundOff;
            MyUtils.SetBool(MyConstants.KEY_SOUND, false);
            _soundController.StopBgMusic();
        }
    }
}
