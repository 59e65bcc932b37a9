/*
 * Spawns the Explosion prefab at this object's position on every collision with an object on layer
 * 11. It plays the hit sound only on the first such collision.
 */
using UnityEngine;

public class CarDestroy : MonoBehaviour
{
    public GameObject Explosion;
    public AudioClip HitSound;
    public AudioSource HitAudioSource;
    public bool oncesound;
    // Start is called before the first frame update
    void Start()
    {
        HitAudioSource = GetComponent<AudioSource>();
        oncesound = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == 11)
        {
            Instantiate(Explosion, transform.position, Quaternion.identity);
            // Start sets oncesound to true and nothing in this class sets it back, so later
            // layer-11 hits still explode but stay silent.
            if (oncesound)
            {
                HitAudioSource.PlayOneShot(HitSound);
                oncesound = false;
            }
        }
    }
}
