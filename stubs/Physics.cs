// Stand-in for Unity's physics and navigation: every collider is a sphere; each fixed step moves the
// non-kinematic bodies (no gravity) and sends the trigger and collision messages for pairs that start or
// stop touching. NavMeshAgent walks straight at its speed toward its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;
        internal Vector3 worldCenter => transform.position + transform.rotation * center;
        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal bool Touches(Vector3 point, float r) => (worldCenter - point).sqrMagnitude < (radius + r) * (radius + r);
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity = velocity + force * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f) / mass;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.components.OfType<Collider>().Where(c => c.live && c.Touches(position, radius)).ToArray();

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.components.OfType<Rigidbody>().Where(r => !r.isKinematic && r.gameObject.activeInHierarchy).ToArray())
                rb.transform.position = rb.transform.position + rb.velocity * dt;

            Collider[] live = Engine.components.OfType<Collider>().Where(c => c.live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if (live[i].transform.root != live[j].transform.root && live[i].Touches(live[j].worldCenter, live[j].radius))
                        now.Add(live[i].id < live[j].id ? (live[i], live[j]) : (live[j], live[i]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendMessage(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendMessage(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendMessage(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.SendMessage(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            // Only pairs with a trigger get an exit message; Unity also sends OnCollisionExit when
            // two solid colliders part.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray())
            {
                Engine.SendMessage(a.gameObject, "OnTriggerExit", b);
                Engine.SendMessage(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always reports success, unlike Unity, which returns false when the destination
            // cannot be set, such as off the navmesh.
            return hasDestination = true;
        }

        internal override void Tick()
        {
            if (!hasDestination) return;
            Vector3 goal = new Vector3(destination.x, transform.position.y, destination.z);
            // Full speed from the first frame and an exact stop on the goal, unlike Unity's agent,
            // which accelerates and brakes.
            transform.position = Vector3.MoveTowards(transform.position, goal, speed * Time.deltaTime);
        }
    }
}
