// A stand-in for the Unity engine: the UI components, written from the game's calls. Nothing is
// drawn: each keeps the values it is given; a button's click is its onClick.Invoke().
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }

        internal UnityEvent Copy() { return new UnityEvent { listeners = new List<UnityAction>(listeners) }; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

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
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        internal override void OnCloned() { onClick = onClick.Copy(); }
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public int characterLimit;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
