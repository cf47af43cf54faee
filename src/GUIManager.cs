using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUIManager : MonoBehaviour {

	public static bool startFunx = false;
	public static bool isdoorClosed = false;
	public Transform bgMusic;
	public GameObject gameOverPanel;
	public GameObject gamePlayPanel;
	public GameObject PausePanel;
	public GameObject timersoundobj;
	public GameObject levelClearPanel;
	public GameObject statsPanel;
	public GameObject cockpitTrain;
	public GameObject levelClearPanel2;
	public Text cash, leftcash;
	public Text speedTex, distanceTex, passengersTex, passengersTexStat, distanceTexStat;
	public GameObject reloading, comingSoon, pointedhand,leftreloading,leftcomingSoon;
	private int counter = 0;
	public GameObject openeddoor, closeddoor,stopImage,peopleIcon,emergen_lever,accelerator_img;
	public bool passengersPicked;
	public static GUIManager guiinstance;
	bool startcounter = false;
	int noOfPassengers = 0;
	int pickedPassengers = 0;
	public Sprite op_doorimg,cl_doorimg,leverupImg,leverdownImg,accelerUpimg,accelerdownimg;
	public Slider acceler_slider;
	int randonPassengers;
	public AudioClip dooropen,doorclose,crowdAmbient,clickSound;
	AudioSource audioS;
	public static bool myStopBool = false;
	bool level5Cleared = false;
	string level;
	Color temp;
	bool once;
	void Start () {

		isdoorClosed = startFunx = false;

		TrainControls.gameMode = "Play";
		audioS = bgMusic.GetComponent<AudioSource>();
	myStopBool	= false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		if (PlayerPrefs.GetInt ("MusicOff") == 1) {
			bgMusic.GetComponent<AudioSource>().Pause();
		} else {
			bgMusic.GetComponent<AudioSource>().Play();
		}


		Screen.sleepTimeout = -1;
		counter = 0;
		passengersPicked = false;
		guiinstance = this;
		startcounter = false;

		if (PlayerPrefs.GetInt ("levels") == 1) {
			
			randonPassengers = Random.Range (90, 120);

		} else if (PlayerPrefs.GetInt ("levels") == 2) {

				
			randonPassengers = Random.Range (120, 180);

		}else if (PlayerPrefs.GetInt ("levels") == 3) {

			
			randonPassengers = Random.Range (180, 220);
			
		}else if (PlayerPrefs.GetInt ("levels") == 4) {

			
			randonPassengers = Random.Range (220, 290);
			
		}else if (PlayerPrefs.GetInt ("levels") == 5) {

			
			randonPassengers = Random.Range (290, 360);
			
		}



		pickedPassengers = 0;
	print ("level no "+PlayerPrefs.GetInt("levels"));
		Invoke ("PassengerscounterFtn", 2);
		ADManager.HideBanner();

		}
public void OpenstatPanel()
{

	passengersTexStat.text = passengersTex.text;
	distanceTexStat.text = distanceTex.text;
	statsPanel.SetActive(true);
}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
		if (!TrainControls.gameOver&&!TrainControls.levelComplete)
		{
				Paused();
	}
	}


		if (TrainControls.startGame && TrainControls.gameMode.Equals ("Play")) {


			if(!TrainControls.levelComplete && !TrainControls.timeOver)
			{


				if (startcounter&&pickedPassengers<randonPassengers) {
					pickedPassengers ++;
				}
				speedTex.text = Mathf.Round (TrainControls.selfinstance.speed) + " km/h";
				distanceTex.text = TrainControls.distanceCovered + " km";
				passengersTex.text = pickedPassengers.ToString();
			}

		}
	}
	public void gameOverFtn()
	{	print("gameover");
	AudioListener.volume = 0;
		gameOverPanel.SetActive (true);
		TrainControls.gameMode = "GameOver";
		gamePlayPanel.SetActive (false);
		OpenstatPanel ();
		Invoke ("setTimeScale", 2f);

	}
	void setTimeScale()
	{
		Time.timeScale = 0;
		ADManager.ShowBanner(2);
		ADManager.Failed();

	}
	public void levelClearFtn()
	{
		timersoundobj.SetActive (false);
		if (PlayerPrefs.GetInt ("levels") == 1) {
				
						
					PlayerPrefs.SetString ("level2Unlocked", "true");
				} else
			if (PlayerPrefs.GetInt ("levels") == 2) {

			
				PlayerPrefs.SetString ("level3Unlocked", "true");
			} else
			if (PlayerPrefs.GetInt ("levels") == 3) {

				
				PlayerPrefs.SetString ("level4Unlocked", "true");
			} else
			if (PlayerPrefs.GetInt ("levels") == 4) {

				
				PlayerPrefs.SetString ("level5Unlocked", "true");
			}


		Invoke ("timeSet", 0);

	}

void timeSet()
{
	print ("level clear");
	TrainControls.gameMode = "LevelClear";
	gamePlayPanel.SetActive (false);
	if (PlayerPrefs.GetInt ("levels") < 5) {

			
		
		levelClearPanel.SetActive (true);
		levelClearPanel2.SetActive(false);
		} else {

		levelClearPanel2.SetActive (true);
		levelClearPanel.SetActive (false);
		}

	openeddoor.GetComponent<Image>().sprite = op_doorimg;
	OpenstatPanel ();
	AudioListener.volume = 0;
	ADManager.ShowBanner(2);
	ADManager.Cleared();
	
	}

	public void LoadVSAds()
	{
			Application.LoadLevel("levelSelection");
		Time.timeScale = 1;

	}
	void timeScaleSet()
	{
		Time.timeScale = 0;
	}
	public void restartFtn()
	{

		Application.LoadLevel (Application.loadedLevel);
	}
	public void menuFtn()
	{
		levelSelectionScript.backFromGame = true;
		Application.LoadLevel ("levelSelection");
	}
	public void resumeFtn()
	{
		gamePlayPanel.SetActive (true);
		PausePanel.SetActive (false);
		statsPanel.SetActive (false);
		TrainControls.gameMode = "Play";
		Time.timeScale = 1;
		AudioListener.volume = 1;
		ADManager.HideBanner();
	}
	public void Paused()
	{

		if (TrainControls.gameMode == "Play") {
				
						TrainControls.gameMode = "Pause";
			PausePanel.SetActive (true);
			OpenstatPanel ();
			gamePlayPanel.SetActive (false);
						Time.timeScale = 0.0001f;
				AudioListener.volume = 0;
			ADManager.Paused();
				}else if(TrainControls.gameMode.Equals ("Pause"))
		{
			resumeFtn();
		}


	}
	public void applyBreakftn()
	{
		if (startFunx)
		{
		
			TrainControls.selfinstance.stopBool = true;
			TrainControls.selfinstance.stopTrainftn ();
			emergen_lever.GetComponent<Image>().sprite = leverdownImg;
		}
	}
	public void releaseBreakftn()
	{

		TrainControls.selfinstance.stopBool = false;
		emergen_lever.GetComponent<Image>().sprite = leverupImg;
	}
	public void switchCamftn()
	{
		counter ++;
		if (counter > 1) {
			
			counter =0;
		}
		if (counter == 0) {
			cockpitTrain.SetActive (false);
			
		} else if (counter == 1) {
			
			cockpitTrain.SetActive (true);
		}

	}
	public void toggleDoor()
	{
		if (!startFunx)
		{
			if (TrainControls.selfinstance.speed == 0) {
				openeddoor.GetComponent<Image>().sprite = cl_doorimg;
				closedoorFtn ();	
				EventSystem.current.currentSelectedGameObject.GetComponent<Animation>().Stop ();
				pointedhand.SetActive (true);
				if (PlayerPrefs.GetInt ("SoundOff") == 0) {
				audioS.PlayOneShot(doorclose, 2f);
				}
						}
		}
	}
	public void letsGo()
	{

		startFunx = true;	
		pointedhand.SetActive (false);

	}
	public void activateStopFtn()
	{
		stopImage.SetActive (true);
	}
	void PassengerscounterFtn()
	{
		startcounter = true;
		peopleIcon.SetActive (true);

		stopImage.SetActive (false);
		pickedPassengers = noOfPassengers;
		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			audioS.PlayOneShot(crowdAmbient, 0.8f);
			}
	passengersPicked = true;
	}
	void closedoorFtn()
	{
		startcounter = false;
		isdoorClosed = true;
		acceler_slider.interactable = true;
		emergen_lever.transform.parent.GetComponent<Button>().interactable = true;
		temp = emergen_lever.GetComponent<Image>().color;
		temp.a = 1f;
		emergen_lever.GetComponent<Image>().color = temp;

	if(	TrainControls.selfinstance.speed>0)
		{
			Invoke("ResetAll",1);


		}
	}

	void ResetAll()
	{
		noOfPassengers = 0;
		peopleIcon.SetActive (false);
	}
	public void changeacceleratorFtn()
	{
		if (!startFunx) {
						if (acceler_slider.value > 0) {
				
								letsGo ();
						}
				}
	}
	public void hornSound()
	{	
		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
			print ("m clicked");
			TrainControls.selfinstance.PlayhornSound ();
			}
	}
	public void clickFtn()
	{
		if (PlayerPrefs.GetInt ("SoundOff") == 0) {
						audioS.PlayOneShot (clickSound, 1f);
				}
	}

		}
