using UnityEngine;

public class BatScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		// A hit only counts while PlayerMovement3.IsBatStrike is set, so touching an enemy during
		// an idle swing does nothing.
		if (other.gameObject.tag == "Enemy" && PlayerMovement3.IsBatStrike) 
		{
			other.gameObject.GetComponentInParent<EnemyAI3> ().BatStrike ();
		}
	}
}
