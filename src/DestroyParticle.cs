using UnityEngine;

public class DestroyParticle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This is called every frame, but only the first call sets the timer, so the object goes
		// 1.5 seconds after the first Update.
		Destroy (this.gameObject, 1.5f);
	}
}
