// Stand-in for Unity's UI: Text, Image, Slider, Scrollbar and Button. A Button's click runs its wired
// handlers in order, as the inspector's OnClick list does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) Engine.Run("Button", () => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Scrollbar : Behaviour
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts name this namespace; nothing in it is called.
    class EventSystemNamespace { }
}
