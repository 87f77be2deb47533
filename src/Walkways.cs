using UnityEngine;
using System.Collections.Generic;

public class Walkways : MonoBehaviour {

	public List<string> ConnectedWalkways = new List<string>(); //used for hard list of connecting walkways for faster performance
	public List<string> ConnectedWalkwaysByBorder = new List<string>(); //OBSOLETE
	public float ScaleFactorMin;
	public float ScaleFactorMax;

	public bool stepSoundSand = false;
	public bool stepSoundIce = false;

	void Start () {
		// Keeps min no greater than max by swapping values entered in reverse.
		if (ScaleFactorMax < ScaleFactorMin){
			float temp = ScaleFactorMin;
			ScaleFactorMin = ScaleFactorMax;
			ScaleFactorMax = temp;
		}
	}
}
