using UnityEngine;

public class Destinationlight : MonoBehaviour {

	public Material mat;
	public Color color1,color2;
	void Start () {
		Invoke("redColor", 0.1f);
	}
	
	void redColor()
	{
		mat.color = color1;
		mat.SetColor("_EmissionColor",color1);
		Invoke ("greenColor", 0.5f);
	}

	void greenColor()
	{
		mat.color = color2;
		mat.SetColor("_EmissionColor",color2);
		Invoke ("redColor", 0.5f);
	}
}
