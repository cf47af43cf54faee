using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	AsyncOperation async;
	bool loadingbar,QuitMenu,soundBool,musicBool;
	public Image soundBG, musicBG;
	public Sprite soundOff, soundOn,musicOn,musicOff;
	public AudioSource BgMusic;
	public AudioClip clickSound;
	public GameObject quitPanel,loadingBarPanel;
	bool playBtnClicked;
	public Image  LoadingBar;
	string levelName;
	public GameObject settingPanel;
	public bool settingOn;
	public GameObject menuPanel; 
	public Image parachuteImage;
	float xPosition;
	public AudioSource thunder;
	public AudioSource soldier2;
	public AudioSource soldier3;
	public AudioSource soldier4;
	public void _1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=org.example.otherapp.one");

	}

	public void _2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=org.example.otherapp.two");
		
	}

	void Start () {
		settingOn = false;
		levelName = "levelSelection";
		loadingbar = false;
		Time.timeScale = 1;
		QuitMenu = false;
		playBtnClicked = false;
		Screen.sleepTimeout = -1;
		preferenceStatus ();
		xPosition = parachuteImage.rectTransform.anchoredPosition.x;
	}
	public void openSettingPanel()
	{clickFtn ();
		settingOn = true;
		settingPanel.SetActive(true);
	}
	public void closeSettingPanel()
	{clickFtn ();
		settingOn = false;
		settingPanel.SetActive(false);
	}
	void setTimeScale()
	{
		Time.timeScale = 0;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)&&!playBtnClicked) {
			if(settingOn)
			{
			closeSettingPanel();
			}
			else
			{
				QuitMenu = !QuitMenu;
			if (QuitMenu) {
				quitPanel.SetActive (true);
					menuPanel.SetActive(false);
				Invoke ("setTimeScale", 0.833f);
					ADManager.BackPress();
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 0;
					}
			} else if (!QuitMenu) {
				quitPanel.SetActive (false);
					menuPanel.SetActive(true);
				CancelInvoke ("setTimeScale");
				Time.timeScale = 1;
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						AudioListener.volume = 1;
					}
				}
				}
		}

		if (loadingbar) {
			if(async != null)
			{
				LoadingBar.fillAmount = async.progress;
				parachuteImage.rectTransform.anchoredPosition = new Vector3(xPosition + async.progress*710,parachuteImage.rectTransform.anchoredPosition.y);
				if (async.progress >= 0.89f)
				{
					LoadingBar.fillAmount = 0.97f;
				}
			}
			else StartCoroutine(LoadALevel(levelName));
		}
	
	}

	IEnumerator LoadALevel(string levelName)
	{
		ADManager.showInterstitial = true;
		async =	Application.LoadLevelAsync (levelName);
		yield return async;
	}
	IEnumerator showAdCoroutine()
	{
		ADManager.showInterstitial = true;
		yield return null;
	}
	public void NoQuit()
	{

		quitPanel.SetActive (false);
		menuPanel.SetActive(true);
		QuitMenu = false;
		clickFtn ();
		CancelInvoke ("setTimeScale");
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			AudioListener.volume = 1;
		}
	}
	public void YesQuit()
	{
			clickFtn ();
		Application.Quit ();
	}
	void preferenceStatus()
	{if(!PlayerPrefs.HasKey("SoundOff"))
		{
			PlayerPrefs.SetInt("SoundOff",0);
	
		}
		if(!PlayerPrefs.HasKey("MusicOff"))
		{
			PlayerPrefs.SetInt("MusicOff",0);
			PlayerPrefs.Save();
		}
		if(!PlayerPrefs.HasKey("levels"))
		{
			PlayerPrefs.SetInt("levels",1);
			PlayerPrefs.Save();
		}
		if (PlayerPrefs.GetInt("MusicOff") == 0) {
				musicBool = true;
				musicBG.sprite = musicOn;
				BgMusic.Play ();
				
				
			} else {
			musicBool = false;
				BgMusic.Pause ();
				musicBG.sprite = musicOff;
			
			}
		if (PlayerPrefs.GetInt("SoundOff") == 0) {
				soundBool = true;
				soundBG.sprite = soundOn;
				
				
			} else {
			soundBool = false;
				soundBG.sprite = soundOff;


			
			}
		AudioListener.volume = 1;
		if (PlayerPrefs.GetInt ("SoundOff") != 0) {
						thunder.enabled = false;
			soldier2.enabled = false;
			soldier3.enabled = false;
			soldier4.enabled = false;
				}
		thunder.Play ();

	}

	public void clickFtn()
	{

		if (PlayerPrefs.GetInt("SoundOff") == 0) {
			transform.GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
	}


	public void playBtnFtn()
	{
		if (!playBtnClicked) {
						clickFtn();
						playBtnClicked = true;
						loadingbar = true;
						loadingBarPanel.SetActive (true);
						levelSelectionScript.backFromGame = false;
						StartCoroutine("showAdCoroutine");
						Application.LoadLevel ("levelSelection");
				}
		}
	public void soundFtn()
	{if(!loadingbar)
		if(!QuitMenu)
		{clickFtn ();
		if (soundBool) {
				soundBool = false;
				soundBG.sprite = soundOff;
				PlayerPrefs.SetInt ("SoundOff", 1);
				PlayerPrefs.Save ();
				thunder.enabled = false;
				soldier2.enabled = false;
				soldier3.enabled = false;
				soldier4.enabled = false;

		} else {
				soundBool = true;
				soundBG.sprite = soundOn;
				PlayerPrefs.SetInt ("SoundOff", 0);
				PlayerPrefs.Save ();
				thunder.enabled = true;
				soldier2.enabled = true;
				soldier3.enabled = true;
				soldier4.enabled = true;
				thunder.Play();
			}
		}
	}
	public void musicFtn()
	{
		if(!loadingbar)
			if(!QuitMenu)
		{clickFtn ();
		if (musicBool) {
				musicBool = false;
				BgMusic.Pause ();
				musicBG.sprite = musicOff;
				PlayerPrefs.SetInt ("MusicOff", 1);
				PlayerPrefs.Save ();
			
		
		} else {
				musicBool = true;
				BgMusic.Play ();
				musicBG.sprite = musicOn;
				PlayerPrefs.SetInt ("MusicOff", 0);
				PlayerPrefs.Save ();
			}
		}
	}
	public void MoreGamesFtn()
	{if(!playBtnClicked)
		{clickFtn ();
			ADManager.MoreGames ();
		}
	}
	public void shareFtn()
	{if(!playBtnClicked)
		{
		clickFtn ();
			ADManager.ShareURL ();
		}
	}

}
