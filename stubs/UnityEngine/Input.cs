// A stand-in for the Unity engine: pointer input, cameras, 2D ray casts and the UI event system,
// written from the game's calls. The host sets the pointer and what UI lies under it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        /// <summary>Host side: the pointer in screen pixels, whether button 0 is held, and whether it was released this frame.</summary>
        public static Vector3 mousePosition;
        public static bool buttonHeld;
        public static bool buttonReleased;

        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonReleased; }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            buttonHeld = buttonReleased = false;
        }
    }

    public struct Touch
    {
        public int fingerId;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public class Camera : Behaviour
    {
        // The screen is 1080 x 1920 pixels; the camera maps it orthographically onto the world.
        public const float screenWidth = 1080, screenHeight = 1920;

        public Color backgroundColor;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && c != null && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / screenHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - screenWidth / 2) * unit, c.y + (p.y - screenHeight / 2) * unit, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>Tests the ray's origin against the active box and circle colliders.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled && col.Contains(origin)) return new RaycastHit2D { collider = col };
                }
            }
            return new RaycastHit2D();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        /// <summary>Host side: the UI objects under the pointer.</summary>
        public readonly List<GameObject> underPointer = new List<GameObject>();

        public bool IsPointerOverGameObject() { return underPointer.Count > 0; }
        public bool IsPointerOverGameObject(int pointerId) { return underPointer.Count > 0; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in underPointer) raycastResults.Add(new RaycastResult { gameObject = go });
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventTrigger : Behaviour { }
}
