/*
 * Runs a settings menu whose toggle button alternately fans the home, music and rate buttons out
 * and folds them back. It also handles those buttons: loading a scene, flipping the stored sound
 * flag and swapping the music icon, and opening the rate link. Each toggle adds fresh
 * TweenPosition components, and the rate button's finish callback destroys them and re-enables the
 * toggle. The toggle stays non-interactable in between, so tweens never stack.
 */
using UnityEngine;

public class SettingButtonsScript2 : MonoBehaviour
{
	private SoundController _soundController;

	/// <summary>
	/// True while the buttons are folded, so the next click expands them.
	/// </summary>
	bool settingClick = true;

	public GameObject settingBtn;
	public GameObject homeBtn;
	public GameObject musicBtn;
	public GameObject rateBtn;

	UnityEngine.UI.Image imgMusicBtn;

	Sprite musicOnSprite;
	Sprite musicOffSprite;
	public string musicOnLocation;
	public string musicOffLocation;
	
	void Start ()
	{
		_soundController = FindObjectOfType<SoundController>();

		// Sprites are looked up by inspector-set paths under a Resources folder; a wrong path
		// yields null.
		musicOnSprite = Resources.Load<Sprite>(musicOnLocation);
		musicOffSprite = Resources.Load<Sprite>(musicOffLocation);

		Debug.Log(musicOnSprite);

		imgMusicBtn = musicBtn.GetComponent<UnityEngine.UI.Image>();
		// Starts as the off icon and switches to on only when the stored sound flag is 1, so an
		// unset flag shows the off icon.
		imgMusicBtn.sprite = musicOffSprite;
		if(MyUtils.GetBool(MyConstants.KEY_SOUND))
			imgMusicBtn.sprite = musicOnSprite;
		else if(!MyUtils.GetBool(MyConstants.KEY_SOUND))
			imgMusicBtn.sprite = musicOffSprite;
	}

	void Update ()
	{
	
	}

	public void settingBtnClick()
	{
		settingBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
		if(settingClick)
		{
			settingClick = false;
			//showing all the buttons
			homeBtn.AddComponent<TweenPosition>();
			homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
			// Each button moves by a fixed offset from where it stands: home 70 down, music 60
			// right and 60 down, rate 70 right, each in 0.2 s.
			homeBtn.GetComponent<TweenPosition>().to = new Vector2(homeBtn.transform.localPosition.x, homeBtn.transform.localPosition.y - 70);
			homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
			homeBtn.GetComponent<TweenPosition>().enabled = true;
			
			musicBtn.AddComponent<TweenPosition>();
			musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().to = new Vector2(musicBtn.transform.localPosition.x + 60, musicBtn.transform.localPosition.y - 60);
			musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
			musicBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.AddComponent<TweenPosition>();
			rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().to = new Vector2(rateBtn.transform.localPosition.x + 70, rateBtn.transform.localPosition.y );
			rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
			rateBtn.GetComponent<TweenPosition>().enabled = true;
			
			// Only the rate tween gets the finish callback; all three last 0.2 s, so its end marks
			// the end of all of them.
			rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
		}
		else
		{
			settingClick = true;
			//hiding all the buttons
			homeBtn.AddComponent<TweenPosition>();
			homeBtn.GetComponent<TweenPosition>().from = homeBtn.transform.localPosition;
			// Folding sends home to x -6 at the toggle's height, and sends music and rate onto the
			// toggle's own position.
			homeBtn.GetComponent<TweenPosition>().to = new Vector2(-6, settingBtn.transform.localPosition.y);
			homeBtn.GetComponent<TweenPosition>().duration = 0.2f;
			homeBtn.GetComponent<TweenPosition>().enabled = true;
			
			musicBtn.AddComponent<TweenPosition>();
			musicBtn.GetComponent<TweenPosition>().from = musicBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
			musicBtn.GetComponent<TweenPosition>().duration = 0.2f;
			musicBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.AddComponent<TweenPosition>();
			rateBtn.GetComponent<TweenPosition>().from = rateBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().to = settingBtn.transform.localPosition;
			rateBtn.GetComponent<TweenPosition>().duration = 0.2f;
			rateBtn.GetComponent<TweenPosition>().enabled = true;
			
			rateBtn.GetComponent<TweenPosition>().AddOnFinished(settigAnimFinish);
		}
	}
	
	public void settigAnimFinish()
	{
		settingBtn.GetComponent<UnityEngine.UI.Button>().interactable = true;
		// Removing the tweens lets the next click add new ones; otherwise GetComponent would
		// return the old tween first.
		Destroy(homeBtn.GetComponent<TweenPosition>());
		Destroy(musicBtn.GetComponent<TweenPosition>());
		Destroy(rateBtn.GetComponent<TweenPosition>());
		if(_soundController != null)
			_soundController.PlayButtonTapSound();
		
	}
	
	public void HomeButtonClick(string scene)
	{
		if(_soundController != null)
			_soundController.PlayButtonTapSound();
		
		Application.LoadLevel(scene);
	}
	
	public void MusicBtnClick()
	{
		// The flag is read from PlayerPrefs on each click, so the icon and music follow the stored
		// value.
		if(MyUtils.GetBool(MyConstants.KEY_SOUND))
		{
			imgMusicBtn.sprite = musicOffSprite;
			if(_soundController != null)
			{
				_soundController.StopBgMusic();
				_soundController.StopMainmenuMusic();
			}
			MyUtils.SetBool(MyConstants.KEY_SOUND, false);
		}
		else if(!MyUtils.GetBool(MyConstants.KEY_SOUND))
		{
			imgMusicBtn.sprite = musicOnSprite;
			MyUtils.SetBool(MyConstants.KEY_SOUND, true);
			_soundController.PlayBgMusic();
		}
	}
	
	public void RateButtonClick()
	{
		if(_soundController != null)
			_soundController.PlayButtonTapSound();
		Application.OpenURL(MyConstants.RATE_URL);
	}
}
