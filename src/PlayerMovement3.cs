/*
 * Drives the player's combat, pickup-and-throw, landing impact, health and camera distance. Update
 * reads ControlFreak2 keys L, M, U and B to fire animator triggers, detects landings, applies
 * damage and clears the static attack flags once their animation states end. FixedUpdate finds a
 * nearby PickUpObject, stores it in tempenemy and moves or throws it according to the ObjectMove
 * and ObjectThrow flags. Public methods such as pickupobjectThrowFnc and Throwcomplete set those
 * flags. Other public methods re-arm the one-shot sound flags. gotHit, sent by Playerdetection,
 * queues the damage that Update applies.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Invector.CharacterController;

public class PlayerMovement3 : MonoBehaviour {
    [HideInInspector]
    public bool IsKick, IsPunch, PlayerHit, ObjectMove, ObjectThrow;
    [HideInInspector]
    public bool CameraPosition, IsHit, DeathCheck, audiocheck;
    [HideInInspector]
    public bool InAir, IsCrack, IsPunchSound, IsKickSound,IsJumpMark,IsBatSound;
    [HideInInspector]
    public bool  batcheck;
    public Animator PlayerAnimator;
    public int RunSpeed;
    public int RotateSpeed;
    public int WalkSpeed;
    public int jumpforceY;
    public int PlayerHealth;
    /// <summary>
    /// Static so other classes can read it; ParticleInisation only counts enemy hits while this is
    /// true.
    /// </summary>
    public static bool PlayerAttack;
    public static bool IsBatStrike;
    public GameObject PickUpPoint,PickUpLocation, tempenemy,CrackImage,Money;
    public GameObject CrackEffectLocation,Bat,PunchButton,BatButton;
    public float PickUpRange,Thrust,CrackRange;
    public float Jumpforce;
    public Rigidbody PlayeRigidbody;
    public Collider[] Enemies, CrackEffectThings;
    public v3rdPersonCamera Camerascript;
    public int ButtonClickCount;
    public AudioClip HitSound,AfterJumpSound,PunchSound,KickSound,PickSound,BatClip;
    public AudioSource HitAudioSource;
    public vThirdPersonController VThirdPersonController;
    /// <summary>
    /// Every input check needs this to be 0.
    /// </summary>
    int count = 0;
    bool HitCheck = true;
	// Use this for initialization
	void Start () {
        ButtonClickCount = count = 0;
        PlayerHealth = 100;
        PlayerHit = IsPunch = IsKick= false;
                batcheck   = 
                IsCrack    = 
                InAir      =
	                   IsHit =
                CameraPosition = 
              ObjectThrow = PlayerAttack = ObjectMove = false;
        // The sound flags start true so the first punch, kick and hit play audio, and DeathCheck so that death fires once.
        IsJumpMark = IsPunchSound = IsKickSound = audiocheck = DeathCheck = true;
        PlayerAnimator = GetComponent<Animator>();
        PlayeRigidbody = GetComponent<Rigidbody>();       
        // Needs an object tagged MainCamera that has a v3rdPersonCamera component.
        Camerascript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<v3rdPersonCamera>();
        HitAudioSource = GetComponent<AudioSource>();
        VThirdPersonController = GetComponent<vThirdPersonController>();
  
	}
	
	// Update is called once per frame
	void Update () {
        // The camera pulls back while an object is lifted. CameraPosition is set by
        // pickupobjectThrowFnc and cleared 1.5 s after a throw.
        if (CameraPosition == true)
        {
            Camerascript.defaultDistance = 5.52f;
            Camerascript.height = 3.32f;
        }
        else
        {
            Camerascript.defaultDistance = 2.7f;
            Camerascript.height = 1.5f;
        }
        // A landing is the first grounded frame after any airborne frame.
        if (!PlayerAnimator.GetBool("IsGrounded")) InAir = true;
        if (PlayerAnimator.GetBool("IsGrounded")== true && InAir == true)
        {
            // The decal and sound are limited to one per second through JumpCheckFnc, but the
            // crack push below runs on every landing.
            if(IsJumpMark)
            {
                // The 90-degree X rotation lays the decal flat on the ground.
                Instantiate(CrackImage,transform.position,Quaternion.Euler(90,0,0));
                HitAudioSource.PlayOneShot(AfterJumpSound);
                Invoke("JumpCheckFnc", 1f);
                IsJumpMark = false;
            }
            IsCrack = true;
            InAir = false;
        }
        if (IsCrack == true)
        {
            // Pushes every AvoidingObject within CrackRange forward by Jumpforce, adding a
            // Rigidbody first if the object has none. This happens in a single frame per landing.
            CrackEffectThings = Physics.OverlapSphere(CrackEffectLocation.transform.position, CrackRange);         
            foreach (Collider thing in CrackEffectThings)
            {               
                if(thing.gameObject.tag == "AvoidingObject")
                {
                     if(thing.gameObject.GetComponent<Rigidbody>() == null)
                    {
                        thing.gameObject.AddComponent<Rigidbody>().AddForce(transform.forward * Jumpforce);
                    }
                    else
                    {
                        thing.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * Jumpforce);
                    }                    
                }
            }
            IsCrack = false;
        }
        if (IsHit == true)
        {
            // Each hit costs 2 of the starting 100 health, so death takes 50 hits. Because gotHit
            // accepts at most one hit every 1.5 s, that is at least 75 s of hits.
            PlayerHealth -= 2;
            IsHit = false;
        }
        // Death fires only while DeathCheck is true, so once.
        if (PlayerHealth <= 0 && DeathCheck == true)
        {     
             // Making the body kinematic stops physics from moving the dead player.
             PlayerAnimator.SetBool("Death",true);
                PlayeRigidbody.isKinematic = true;
                DeathCheck = false;
        }
        // PlayerAttack stays true only while layer 0 is in the kick or punch state.
        if(!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("kick"))
        {
            if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("punch"))
            {
                PlayerAttack = false;
            }
        }

        // IsBatStrike is likewise cleared once neither bat-swing state is playing.
        if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("strik"))
        {
            if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("baseball_strike"))
            {
                IsBatStrike = false;
            }
        }
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.L) && count == 0) //for Buton Click Input Comands
        {
            PlayerAttack = true;

            PlayerAnimator.SetTrigger("Kick");
            // The kick sound plays once, then waits until KickComplete or SoundEffectOffFnc
            // re-arms it.
            if(IsKickSound)
            {
                HitAudioSource.PlayOneShot(KickSound);
                IsKickSound = false;
            }
        }
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.M) && count == 0) //for Buton Click Input Comands
        {
            PlayerAttack = true;
           
            PlayerAnimator.SetTrigger("Punch");
            if (IsPunchSound)
            {
                HitAudioSource.PlayOneShot(PunchSound);
                IsPunchSound = false;
            }
        }

        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.U)  && count == 0) //for Buton Click Input Commands
        {
            // Any bat in hand is hidden and remembered in batcheck, so the throw can give it back.
            // ActionButton stays false until the throw completes.
            PlayerAnimator.SetBool("PickUp", true);
            if (Bat.activeInHierarchy)
            {
                Bat.SetActive(false);
                batcheck = true;
            }
            GameManager.ActionButton = false;
        }
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.B) && count == 0) //for Buton Click Input Comands
        {
            // A new swing starts only when layer 0 is not in Hit, kick or either bat-swing state,
            // so a swing in progress cannot be restarted.
            if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Hit"))
            {
                if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("kick"))
                {
                    if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("baseball_strike"))
                    {
                        if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("strik"))
                        {

                            PlayerAnimator.SetTrigger("BatStrike");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the swing as active for other readers of the static flag. The bat clip plays only
    /// while IsBatSound is true, and batstrikecomplete sets it back to true.
    /// </summary>
    public void BatStrike()
    {
        IsBatStrike = true;
        if (IsBatSound)
        {
            HitAudioSource.PlayOneShot(BatClip);
            IsBatSound = false;
        }
    }
    public void batstrikecomplete()
    {
        IsBatStrike = false;
        IsBatSound = true;
    }

    void JumpCheckFnc()
    {
        IsJumpMark = true;
    }


    public void SoundEffectOffFnc()
    {
        IsKickSound = true;
        IsPunchSound = true;
    }

    public void HitSoundPlay(){
        audiocheck = true;
    }


    public void PunchComplete()
    {
        IsPunch = false;
        IsPunchSound = true;
    }

    public void KickComplete()
    {
        IsKick = false;
        IsKickSound = true;
    }

    public void Throwcomplete()
    {
        PlayerAnimator.SetBool("PickUp",false);
        ObjectThrow = true;

    }


    /// <summary>
    /// Relies on tempenemy having been set by the FixedUpdate scan. This method starts the lift
    /// toward PickUpLocation and pulls the camera back.
    /// </summary>
    public void pickupobjectThrowFnc()
    {
        ObjectMove = true;
        CameraPosition = true;
        if (tempenemy.GetComponent<CarStop>())
        {
            tempenemy.GetComponent<CarStop>().CarPick = true;
        }
    }
    public void PickUpObject()
    {
        PlayerAnimator.SetBool("PickUp", true);
    }
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(PickUpPoint.transform.position, PickUpRange);
        Gizmos.DrawWireSphere(CrackEffectLocation.transform.position, CrackRange);
    }

    /// <summary>
    /// Damage and the Hit trigger are accepted at most once every 1.5 s through HitCheck. The hit
    /// sound has its own gate, audiocheck, and each call schedules HitSoundPlay 2 s later to re-arm
    /// it.
    /// </summary>
    public void gotHit()
    {
        if (HitCheck)
        {
                PlayerAnimator.SetTrigger("Hit");
            IsHit = true;         
            HitCheck = false;
            Invoke("HitcheckFnc", 1.5f);
        }
        if (audiocheck == true)
        {         
                HitAudioSource.PlayOneShot(HitSound);
            audiocheck = false;
        }
        Invoke("HitSoundPlay", 2f);
    }
    public void HitcheckFnc()
    {
        HitCheck = true;
    }
    public void CameraPosFnc()
    {
        CameraPosition = false;
    }

    /// <summary>
    /// Swaps the bat's visibility and shows PunchButton when the bat is hidden and BatButton when
    /// it is shown.
    /// </summary>
    public void BatSwitchFnc()
    {
        if (Bat.activeInHierarchy)
        {
            Bat.SetActive(false);
            PunchButton.SetActive(true);
            BatButton.SetActive(false);
        }
        else
        {
            Bat.SetActive(true);
            PunchButton.SetActive(false);
            BatButton.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        Enemies = Physics.OverlapSphere(PickUpPoint.transform.position, PickUpRange);
        // The flag is cleared only when 1 or 2 colliders are found; with 0 or 3 or more and no
        // pickup among them, it keeps its last value.
        if (Enemies.Length == 1 || Enemies.Length == 2)
        {
            GameManager.PickUpButtonCheck = false;
        }
        foreach (Collider nearby in Enemies)
        {
           
            // If several pickups are in range, the last one in the array becomes tempenemy.
            if (nearby.gameObject.tag == "PickUpObject")
            {
                GameManager.PickUpButtonCheck = true;
                tempenemy = nearby.gameObject;
            }
        }
        if (ObjectMove == true)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so this moves the object 15
            // units per second. An object named Bus takes a second step and moves at 30.
            tempenemy.transform.position = Vector3.MoveTowards(tempenemy.transform.position, PickUpLocation.transform.position, 15 * Time.deltaTime);
            if (tempenemy.name == "Bus")
            {
                tempenemy.transform.position = Vector3.MoveTowards(tempenemy.transform.position, PickUpLocation.transform.position, 15 * Time.deltaTime);
            }

            float dist = Vector3.Distance(PickUpLocation.transform.position, tempenemy.transform.position);
            // Within 0.5 units, the object is parented to PickUpLocation so it follows the player.
            if (dist < 0.5f)
            {
                tempenemy.transform.parent = PickUpLocation.transform;
                ObjectMove = false;
            }
        }

        if (ObjectThrow == true)
        {
            tempenemy.transform.parent = null;
            // Only a newly added Rigidbody receives the Thrust impulse.
            if (tempenemy.GetComponent<Rigidbody>() == null)
            {
                tempenemy.AddComponent<Rigidbody>().AddForce(transform.forward * Thrust);
            }
            GameManager.ActionButton = true;
            // The Dead tag takes the object out of the PickUpObject scan, so it cannot be picked
            // again.
            tempenemy.transform.tag = "Dead";
            MoneyPick.MoneyValue = 100;
            // Needs a direct child named MoneyLocation. MoneyValue is set before the spawn, so the
            // new pickup sees 100.
            Instantiate(Money, transform.Find("MoneyLocation").position, transform.rotation);
            tempenemy.transform.parent = null;
           
            Invoke("CameraPosFnc", 1.5f);
            GameManager.PrpertyDemage++;
            tempenemy.GetComponent<bl_MiniMapItem>().HideItem();
            // The thrown object is hidden from the minimap right away and destroyed 20 s later.
            Destroy(tempenemy, 20f);
            if(batcheck)
            {
                Bat.SetActive(true);
                batcheck = false;
            }
            ObjectThrow = false;

        }

       
    }
}
