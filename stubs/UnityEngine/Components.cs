// A stand-in for the Unity engine: physics, rendering, animation and audio components. Physics is
// not simulated, nothing is drawn or played: each keeps the values it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1f;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Contains(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Contains(Vector2 p)
        {
            Vector3 c = transform.position;
            return Mathf.Abs(p.x - c.x) <= size.x / 2 && Mathf.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Contains(Vector2 p) { return Vector2.Distance(p, transform.position) <= radius; }
    }

    public class CapsuleCollider2D : Collider2D { }

    /// <summary>A contact the physics would report; the host builds it for the object touched.</summary>
    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
        /// <summary>Host side: the strain the physics would report.</summary>
        public Vector2 reactionForce;
        public float reactionTorque;
    }

    public class DistanceJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
    }

    public class FixedJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        /// <summary>Host side: whether a camera would see it.</summary>
        public bool isVisible = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>Host side: the states asked to play, in order.</summary>
        public List<string> played = new List<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void Play(string stateName, int layer, float normalizedTime) { played.Add(stateName); }

        internal override void OnCloned() { played = new List<string>(); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool mute;
        /// <summary>Host side: the clips played, in order (Play records clip).</summary>
        public List<AudioClip> plays = new List<AudioClip>();

        public void Play() { plays.Add(clip); }
        public void PlayOneShot(AudioClip oneShot) { plays.Add(oneShot); }

        internal override void OnCloned() { plays = new List<AudioClip>(); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>Host side: the exposed parameters as set.</summary>
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
    }
}
