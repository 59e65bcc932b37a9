/*
 * Makes an enemy chase the player with a NavMeshAgent and choose its Run or KickPunch animation by
 * squared distance. gotHit and BatStrike only raise flags, and the next Update applies them: one
 * health point per hit, or health forced to -100 by a bat strike. On death the enemy switches to a
 * ragdoll, pushes its bodies along the player's facing, spawns money and destroys itself 3.5
 * seconds later. Hit sounds are throttled by audiocheck, which an Invoke resets two seconds after
 * each call.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI3 : MonoBehaviour
{
    public Transform Player;
    public Animator EnemyAnimator;
    public NavMeshAgent agent;
    public Rigidbody EnemyRigdbody;
    public bool IsHit, once, Death, follow, IsBat;
    public int Health;
    public AudioClip HitSound;
    public AudioSource HitAudioSource;
    public bool audiocheck;
    public GameObject Money;
    public Rigidbody[] ChildernRb;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponentsInChildren also returns a Rigidbody on this object itself. All are made
        // kinematic so the ragdoll parts follow the animation until death releases them.
        ChildernRb = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in ChildernRb)
        {
            rb.isKinematic = true;
        }
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        EnemyAnimator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        EnemyRigdbody = GetComponent<Rigidbody>();
        IsBat = follow = IsHit = Death = false;
        audiocheck = true;
        HitAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // A bat strike pushes Health below zero, so the death branch further down runs in this
        // same frame.
        if (IsBat)
        {
            Health = -100;
            IsBat = false;
        }
        if (IsHit && !Death)
        {
            EnemyAnimator.SetTrigger("Hit");
            // gotHit sets once together with IsHit, so each accepted hit costs exactly one health
            // point.
            if (once)
            {
                Health--;
                once = false;
            }
            IsHit = false;
        }        
        if(Health > 0 && !Death)
        {
            transform.LookAt(Player.position);
            agent.SetDestination(Player.position);
            Vector3 dis = Player.position - transform.position;
            float mag = dis.sqrMagnitude;
            // mag is a squared distance, so 500 is about 22.4 units and 1.5 about 1.22 units. A
            // player 10 units away gives 100, so the enemy runs at speed 5.
            if (mag >= 500)
            {
                EnemyAnimator.SetBool("Run", false);
                EnemyAnimator.SetBool("KickPunch", false);
                agent.speed = 0;
            }
            else if (mag > 1.5 && mag < 500)
            {
                agent.speed = 5;
                if (!IsHit)
                {
                    EnemyAnimator.SetBool("Run", true);
                    EnemyAnimator.SetBool("KickPunch", false);
                }
                else
                {
                    EnemyAnimator.SetBool("Run", false);
                    EnemyAnimator.SetBool("KickPunch", false);
                }
            }
            else if (mag <= 1.5)
            {
                agent.speed = 0;
                if (!IsHit)
                {
                    EnemyAnimator.SetBool("Run", false);
                    EnemyAnimator.SetBool("KickPunch", true);
                }
                else
                {
                    EnemyAnimator.SetBool("Run", false);
                    EnemyAnimator.SetBool("KickPunch", false);
                }
            }
            
        }
        else if(Health <= 0 && !IsHit && !Death)
        {
            GetComponent<bl_MiniMapItem>().HideItem();
            EnemyAnimator.enabled = false;
            foreach (Rigidbody rb in ChildernRb)
            {
                rb.isKinematic = false;
            }
            Death = true;
            agent.enabled = false;
            GameManager.EnemyKillCount++;           
            GetComponent<CapsuleCollider>().enabled = false;
            gameObject.tag = "Dead";
            // The delay leaves the ragdoll visible for 3.5 seconds before removal.
            Destroy(gameObject, 3.5f);
            foreach (Rigidbody rb in ChildernRb)
            {
                // Each child body gets an impulse of 50 along the player's forward axis, so the
                // corpse is thrown the way the player faces.
                rb.AddForce(Player.forward * 50,ForceMode.Impulse);
            }
            // Money appears at the player's "MoneyLocation" child, and the shared
            // MoneyPick.MoneyValue is set to 50 for it.
            Instantiate(Money, Player.Find("MoneyLocation").position, Quaternion.identity);
            MoneyPick.MoneyValue = 50;
        }
    }
    public void gotHit()
    {                    
        // Once health is zero or below, further hits are ignored.
        if (Health > 0)
        {
            IsHit = true;
            once = true;
            // Every call schedules its own reset. With hits at 0 s and 1.5 s, the reset from the
            // first hit re-enables sound at 2 s.
            if (audiocheck)
            {
                HitAudioSource.PlayOneShot(HitSound);
                audiocheck = false; //sound audio per hit
            }
            // Invoke looks the method up by name, so renaming HitSoundPlay silently stops the
            // reset.
            Invoke("HitSoundPlay", 2.0f);
        }
        
    }

    public void BatStrike()
    {
        if (Health > 0)
        {
            IsBat = true;
            if (audiocheck)
            {
                HitAudioSource.PlayOneShot(HitSound);
                audiocheck = false; //sound audio per hit
            }
            Invoke("HitSoundPlay", 2.0f);
        }
    }
    public void HitSoundPlay()
    {
        audiocheck = true;
    }
}
