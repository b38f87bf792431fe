// A stand-in for the Unity engine: the host side, which is not a Unity API. A host (a test, the
// example) steps frames, registers assets by path, seeds Random and resets the engine's state here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static string pendingScene;

        /// <summary>
        /// Steps one frame: pending Starts (none for a behaviour destroyed before it), FixedUpdate
        /// unless time is stopped, Update, then destroys and a scene load.
        /// </summary>
        public static void Step(float delta)
        {
            Time.Advance(delta);
            MonoBehaviour[] live = Behaviours().ToArray();
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b) && !b.started && !pendingDestroys.Contains(b) && !pendingDestroys.Contains(b.gameObject))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            if (Time.timeScale > 0) foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "FixedUpdate", null);
            foreach (MonoBehaviour b in live) if (Runs(b) && b.started) Call(b, "Update", null);
            EndFrame();
        }

        /// <summary>Steps frames of the given delta until the given time has passed.</summary>
        public static void Run(float seconds, float delta = 0.1f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += delta) Step(delta);
        }

        /// <summary>
        /// Makes Resources.Load(path) return this object, a prefab the project's assets would hold. A
        /// GameObject leaves the scene, as an asset is in none, and is active, as prefabs are: build it
        /// inactive so that its scripts do not wake before it is registered.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go) MakeAsset(go);
        }

        /// <summary>Takes a GameObject out of the scene and activates it, as a prefab a scene field points at.</summary>
        public static void MakeAsset(GameObject go)
        {
            LeaveScene(go);
            go.active = true;
        }

        static void LeaveScene(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) LeaveScene(child.gameObject);
        }

        public static void Seed(int seed) { Random.generator = new System.Random(seed); }

        /// <summary>Forgets every object, asset, input and time value, as a fresh start of the engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            pendingDestroys.Clear();
            assets.Clear();
            pendingScene = null;
            SceneManagement.SceneManager.activeName = "";
            Time.Reset();
            Input.Reset();
            Application.Reset();
            EventSystems.EventSystem.current = null;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b) yield return b;
                }
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void EndFrame()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in batch)
                {
                    if (o is GameObject go) Kill(go);
                    else if (o is Component c && !c.destroyed)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !go.keptOnLoad) Kill(go);
                }
                SceneManagement.SceneManager.activeName = scene;
                Time.timeSinceLevelLoad = 0;
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) AwakeOne(c);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
            }
        }

        internal static void AwakeOne(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        /// <summary>Calls the named method of a script, private ones included, as the engine's messages do.</summary>
        internal static void Call(Component c, string methodName, object value)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { Invoke(m, c, new object[0]); return; }
                    if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        Invoke(m, c, new[] { value });
                        return;
                    }
                }
            }
        }

        static void Invoke(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Clone(original);
            Transform t = clone is GameObject go ? go.transform : (clone as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Component c) Remap(c, map);
            }
            if (copy.activeInHierarchy) AwakeTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag };
            copy.active = source.activeSelf;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c.GetType().Assembly == typeof(Object).Assembly ? (Component)MemberwiseCloneOf(c) : CloneScript(c);
                cc.OnCloned();
                copy.Attach(cc);
                if (cc is Transform t) copy.SetTransform(t);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // A script's clone is a new instance with its serialized fields copied (public or
        // [SerializeField], lists and arrays as copies), as Unity does; other fields start anew.
        static Component CloneScript(Component c)
        {
            var copy = (Behaviour)Activator.CreateInstance(c.GetType(), true);
            copy.enabled = ((Behaviour)c).enabled;
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(c);
                    if (v is Array a) v = a.Clone();
                    else if (v is System.Collections.IList list && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), list);
                    f.SetValue(copy, v);
                }
            }
            return copy;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCloneOf(object o) { return memberwiseClone.Invoke(o, null); }

        // Points the clone's references to objects of the copied hierarchy at their copies, as Unity
        // does. The clone's arrays and lists are its own copies, so they are changed in place.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is System.Collections.IList list && !(v is string))
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] is Object item && map.TryGetValue(item, out Object m)) list[i] = m;
                        }
                    }
                }
            }
        }
    }
}
