using UnityEngine;

/// <summary>
/// An enemy's attack trigger. It damages the player only while the parent enemy is alive.
/// </summary>
public class Playerdetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && GetComponentInParent<EnemyAI3>().Death == false)
        {
            // gotHit is found on the player or its parents without requiring a receiver.
            other.gameObject.SendMessageUpwards("gotHit", SendMessageOptions.DontRequireReceiver);
        }
    }
}
