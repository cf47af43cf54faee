using UnityEngine;

public class TrafficManager : MonoBehaviour {

	bool resetOnce;
	public float speed;
	public static bool collided;
	void Start () {
		resetOnce = true;
		collided = false;

		}

	public void resetChild()
	{
		if (resetOnce) {
			resetOnce = false;
			Invoke ("changeBool", 3);
			transform.position += new Vector3(0,0,900);
				}
		}
	// Update is called once per frame
	void LateUpdate () {
				if (TrainControls.startGame && TrainControls.gameMode.Equals ("Play") && !collided && !TrainControls.levelComplete && !TrainControls.timeOver && TrainControls.selfinstance.speed > 0) {
						transform.Translate(-transform.forward*speed*Time.deltaTime, Space.World);
				}

		}

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.tag.Equals ("Player")) {
			resetChild ();
				}
		}


	void changeBool()
	{
		resetOnce = true;
	}
}
