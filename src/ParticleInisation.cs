using UnityEngine;

/// <summary>
/// A hit volume on the player's limb. It registers a hit only while the player's attack flag is up.
/// </summary>
public class ParticleInisation : MonoBehaviour {

    public GameObject Particle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // PlayerAttack is cleared outside the kick and punch states, so contact while idle does no
        // damage.
        if (other.gameObject.tag == "Enemy" && PlayerMovement3.PlayerAttack == true)
        {
            Instantiate(Particle, transform.position, transform.rotation);
            // The enemy collider may be a child, so the lookup searches up the hierarchy.
            other.gameObject.GetComponentInParent<EnemyAI3>().gotHit();
        }
    }
}
