using UnityEngine;

public class StartDemo : MonoBehaviour {

	public GameObject [] people;
	public GameObject [] blockers;
	public GameObject [] staticpeople;
	public GameObject mainCam, demoCam, bgMusic,fadeOutObj;
	public GameObject enginedoor,guiObj;
	// Use this for initialization
	void Start () {
	
		Time.timeScale = 1;
		Invoke ("openDoors", 11);
		AudioListener.volume = 1;
		if (PlayerPrefs.GetInt ("MusicOff") == 1) {
			bgMusic.GetComponent<AudioSource>().Pause();
		} else {
					
			bgMusic.GetComponent<AudioSource>().Play();
		}
	}
	void openDoors()
	{
	gameObject.transform.GetChild(1).GetComponent<Animation>().Play("Door Both open",PlayMode.StopAll);
		enginedoor.GetComponent<Animation>().Play("dooropenc", PlayMode.StopAll);
		Invoke ("movePeople",1);	
		Invoke ("closedoor", 4);
	}
	void movePeople()
	{
		for (int a= 0; a<people.Length; a++) {
			people[a].GetComponent<CharacterMotor>().enabled = true;		
		}

	}
	void sitPeople()
	{
		for (int a= 0; a<people.Length; a++) {
			people[a].gameObject.SetActive(false);		
		}
		Invoke ("startGame", 0.3f);
	}
	void closedoor()
	{
		Invoke ("sitPeople", 1.1f);
	
	}
	void startGame()
	{
		fadeOutObj.SetActive (true);
		Invoke ("camtrue", 1.5f);

	}
	void camtrue()
	{fadeOutObj.SetActive (false);
		mainCam.SetActive (true);
		demoCam.SetActive (false);
		guiObj.SetActive (true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
		blockers [0].SetActive (false);
		blockers [1].SetActive (false);
		blockers [2].SetActive (false);
	for (int a= 0; a<staticpeople.Length; a++) {
			staticpeople[a].gameObject.SetActive(false);		
		}
		gameObject.SetActive (false);
	}

	public void skipDemo()
	{camtrue ();

		for (int a= 0; a<people.Length; a++) {
			people[a].gameObject.SetActive(false);		
		}
	}
}
