/*
 * Each frame while the mode is Play and the run has not ended, moves speed toward the accelerator
 * slider's share of topSpeed, or toward zero while stopBool is set, and adds the distance covered.
 * It then tells GUIManager when to show the stop sign, clear the level or end the game. Start
 * resets the static flags that other scripts read, so a new run begins from zero.
 */
using UnityEngine;

public class TrainControls : MonoBehaviour {

	public static string gameMode = "Play";
	public static bool startGame, gameOver, levelComplete, timeOver;
	public static float distanceCovered;
	public static TrainControls selfinstance;
	public float speed;
	public bool stopBool;
	public float topSpeed = 120, acceleration = 10, brakeRate = 25;
	public float stationDistance = 2, stationLength = 0.2f, stopSignDistance = 0.5f, timeLimit = 120;
	public AudioClip hornClip;
	float distance, timer;
	bool stopShown;
	void Start () {
		selfinstance = this;
		startGame = true;
		gameOver = levelComplete = timeOver = false;
		distanceCovered = distance = speed = timer = 0;
	}

	void Update () {
		if (!gameMode.Equals ("Play") || gameOver || levelComplete)
			return;
		if (stopBool) {
			speed = Mathf.MoveTowards (speed, 0, brakeRate * Time.deltaTime);
		} else if (GUIManager.startFunx) {
			speed = Mathf.MoveTowards (speed, GUIManager.guiinstance.acceler_slider.value * topSpeed, acceleration * Time.deltaTime);
		}
		// Speed is per hour and the frame is in seconds, so dividing by 3600 gives the distance; a
		// speed of 120 for one second adds about 0.033.
		distance += speed * Time.deltaTime / 3600;
		distanceCovered = Mathf.Round (distance * 100) / 100;
		timer += Time.deltaTime;
		if (!stopShown && distance >= stationDistance - stopSignDistance) {
			stopShown = true;
			GUIManager.guiinstance.activateStopFtn ();
		}
		// Running past stationDistance + stationLength (2.2) is checked before stopping. The stop
		// test can use speed == 0 because MoveTowards returns its target exactly once it is within
		// one step.
		if (distance > stationDistance + stationLength) {
			gameOver = true;
			GUIManager.guiinstance.gameOverFtn ();
		} else if (speed == 0 && distance >= stationDistance) {
			levelComplete = true;
			GUIManager.guiinstance.levelClearFtn ();
		} else if (timer >= timeLimit) {
			timeOver = gameOver = true;
			GUIManager.guiinstance.gameOverFtn ();
		}
	}

	public void stopTrainftn()
	{
		GUIManager.guiinstance.acceler_slider.value = 0;
	}

	public void PlayhornSound()
	{
		GetComponent<AudioSource> ().PlayOneShot (hornClip);
	}
}
