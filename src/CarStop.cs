using UnityEngine;

public class CarStop : MonoBehaviour {
	public bool CarPick;
	// Use this for initialization
	void Start () {
		CarPick = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Once CarPick is set, train2 is turned off again on every frame, so it cannot turn itself
		// back on.
		if (CarPick) {
			GetComponent<train2> ().enabled = false;
		} 
		
	}
}
