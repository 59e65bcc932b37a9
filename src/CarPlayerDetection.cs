using UnityEngine;

public class CarPlayerDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// While the player is inside this trigger, the parent's train2 is turned off, and it is turned
	/// back on when the player leaves.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player") 
		{
			GetComponentInParent<train2> ().enabled = false;
		}
	}
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player") 
		{
			GetComponentInParent<train2> ().enabled = true;
		}
	}
}
