// Stand-ins for the outside packages that PlayerMovement3 and the pick-ups call: Control Freak 2's input,
// Invector's third-person controller and camera, and the minimap item. The Standard Assets and GUI animator
// namespaces are named by the scripts and only need to exist.
using UnityEngine;

namespace ControlFreak2
{
    // The on-screen touch buttons press their keys, so a touch reads as a key press.
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
    }
}

namespace Invector.CharacterController
{
    // Moves the player with the joystick axes (faster while Run is held) and jumps on Space, setting the
    // animator's IsGrounded false while in the air.
    public class vThirdPersonController : MonoBehaviour
    {
        public float walkSpeed = 6f, runSpeed = 9f, jumpTime = 0.8f;
        float airTime;
        Animator animator;

        void Start()
        {
            animator = GetComponent<Animator>();
            animator?.SetBool("IsGrounded", true);
        }

        void Update()
        {
            Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
            if (move.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(move);
                transform.position = transform.position + move.normalized * (Input.GetKey(KeyCode.LeftShift) ? runSpeed : walkSpeed) * Time.deltaTime;
            }
            if (Input.GetKeyDown(KeyCode.Space) && airTime <= 0f) airTime = jumpTime;
            else if (airTime > 0f) airTime -= Time.deltaTime;
            animator?.SetBool("IsGrounded", airTime <= 0f);
        }
    }

    public class v3rdPersonCamera : MonoBehaviour
    {
        public float defaultDistance = 2.7f, height = 1.5f;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    class CrossPlatformInputNamespace { }
}

namespace GUIAnimator
{
    class GUIAnimatorNamespace { }
}

// A marker on the minimap, shown until HideItem.
public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem() => enabled = false;
}
