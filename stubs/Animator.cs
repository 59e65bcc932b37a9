// Stand-in for Unity's Animator. The controller, an asset in Unity, is plain data that the scene gives:
// states entered on a trigger or a bool, with a length, an optional loop, animation events (sent to the
// object as clips send them) and swing windows that hold a named child out in front, as a clip's bone
// motion does. When a state ends, the animator goes back to idle.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorState> states = new List<AnimatorState>();
    }

    public class AnimatorState
    {
        public string name, trigger, condition;
        public float length = 1f;
        public bool loop, fromAnyState;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public List<Swing> swings = new List<Swing>();
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    // Between the times from and to, the child at path stands at localPosition.
    public class Swing
    {
        public string path;
        public float from, to;
        public Vector3 localPosition;
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public bool IsName(string name) => this.name == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        HashSet<string> triggers = new HashSet<string>();
        Dictionary<Transform, Vector3> rest = new Dictionary<Transform, Vector3>();
        AnimatorState current;
        float stateTime;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => triggers.Add(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = current?.name ?? "Idle" };

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>();
            triggers = new HashSet<string>();
            rest = new Dictionary<Transform, Vector3>();
            current = null;
        }

        internal override void Tick()
        {
            if (runtimeAnimatorController == null) return;
            if (current?.condition != null && !GetBool(current.condition)) Leave();
            foreach (AnimatorState s in runtimeAnimatorController.states)
            {
                if (current != null && (!s.fromAnyState || s == current)) continue;
                if (s.trigger != null ? triggers.Remove(s.trigger) : GetBool(s.condition))
                {
                    Leave();
                    current = s;
                    stateTime = -1f;
                    break;
                }
            }
            if (current == null) return;
            AnimatorState state = current;
            float before = stateTime;
            stateTime = before < 0f ? 0f : stateTime + Time.deltaTime;
            foreach (AnimationEvent e in state.events.Where(e => e.time > before && e.time <= stateTime).ToArray())
                Engine.SendMessage(gameObject, e.functionName, null);
            if (current != state) return;
            foreach (Swing s in state.swings)
            {
                Transform t = transform.Find(s.path);
                if (!rest.ContainsKey(t)) rest[t] = t.localPosition;
                t.localPosition = stateTime >= s.from && stateTime <= s.to ? s.localPosition : rest[t];
            }
            if (stateTime >= state.length)
            {
                if (state.loop) stateTime = -1f; else Leave();
            }
        }

        void Leave()
        {
            if (current != null)
                foreach (Swing s in current.swings)
                {
                    Transform t = transform.Find(s.path);
                    if (rest.TryGetValue(t, out Vector3 p)) t.localPosition = p;
                }
            current = null;
        }
    }
}
