// Stand-in for the Unity engine's player loop: lifecycle messages by reflection, Instantiate
// cloning, deferred Destroy, Invoke, coroutines and plain 2D contact physics. The host calls
// Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float left;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Scene objects in hierarchy order (assets registered in Resources are left out).</summary>
        public static IEnumerable<GameObject> Walk(bool activeOnly)
        {
            foreach (var root in roots.ToList())
            {
                if (root.gameObject.asset) continue;
                foreach (var go in Walk(root, activeOnly)) yield return go;
            }
        }

        static IEnumerable<GameObject> Walk(Transform t, bool activeOnly)
        {
            if (t.destroyed || (activeOnly && !t.gameObject.active)) yield break;
            yield return t.gameObject;
            foreach (var c in t.children.ToList())
            {
                foreach (var go in Walk(c, activeOnly)) yield return go;
            }
        }

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.asset && !go.destroyed;
        }

        /// <summary>Calls a message on a component by name, logging what it throws, as Unity does.</summary>
        public static void Send(Component c, string method, params object[] args)
        {
            var m = c.GetType().GetMethod(method, All, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Awaken(GameObject go)
        {
            if (!InScene(go) || !go.activeInHierarchy) return;
            foreach (var g in Walk(go.transform, true).ToList())
            {
                foreach (var c in g.components.ToList())
                {
                    if (c.awoken) continue;
                    c.awoken = true;
                    // Only Awake is sent here, never OnEnable, while Unity calls OnEnable right
                    // after Awake and again each time a script or object is re-enabled.
                    Send(c, "Awake");
                    Send(c, "OnApplicationPause", false);
                }
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else copy.transform.localPosition = source.transform.position;
            Awaken(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.active = source.active;
            Engine.roots.Remove(copy.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1))
            {
                map[c] = copy.AddComponentOf(c.GetType());
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            if (source.transform.parent == null || !map.ContainsKey(source.transform.parent)) roots.Add(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Lists and [Serializable] classes count as unserialized here, so a clone
                    // keeps its own initial values for them; Unity deep-copies both into the
                    // clone.
                    if (!Serialized(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            return t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string)
                || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t);
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is UnityEventBase e) return e.CloneFor(map);
            return value;
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        static void Kill(Transform t)
        {
            foreach (var c in t.children) Kill(c);
            foreach (var c in t.gameObject.components) c.destroyed = true;
            t.gameObject.destroyed = true;
        }

        /// <summary>Ends the frame's Destroy calls.</summary>
        public static void FlushDestroyed()
        {
            foreach (var obj in doomed.ToList())
            {
                if (obj.destroyed) continue;
                if (obj is GameObject go)
                {
                    var t = go.transform;
                    if (t.parent == null) roots.Remove(t);
                    else t.parent.children.Remove(t);
                    // No OnDisable or OnDestroy is sent to the removed scripts, unlike Unity,
                    // which calls both when an object or component is destroyed.
                    Kill(t);
                }
                else if (obj is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            doomed.Clear();
        }

        static List<MonoBehaviour> Live()
        {
            return Walk(true).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && !m.destroyed).ToList();
        }

        /// <summary>One frame: pending Starts, physics, Updates, Invokes and coroutines, then the frame's Destroys.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            Physics();
            // Only Update is sent each frame; FixedUpdate and LateUpdate never run, unlike Unity's
            // player loop.
            foreach (var m in Live())
            {
                if (m.started && !m.destroyed) Send(m, "Update");
            }
            foreach (var t in invokes.ToList())
            {
                t.left -= Time.deltaTime;
                if (t.left > 0) continue;
                invokes.Remove(t);
                if (t.owner != null && t.owner.gameObject.activeInHierarchy) Send(t.owner, t.method);
            }
            foreach (var co in coroutines.ToList())
            {
                co.wait -= Time.deltaTime;
                if (co.wait <= 0) Step(co);
            }
            FlushDestroyed();
        }

        static void RunStarts()
        {
            for (var pending = Live().Where(m => !m.started).ToList(); pending.Count > 0; pending = Live().Where(m => !m.started).ToList())
            {
                foreach (var m in pending)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            bool going = false;
            if (co.owner != null && co.owner.gameObject.activeInHierarchy)
            {
                try
                {
                    going = co.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }
            if (!going)
            {
                coroutines.Remove(co);
                return;
            }
            // Any yielded value other than WaitForSeconds resumes on the next frame, so a yielded
            // nested IEnumerator or Coroutine is not awaited as Unity would await it.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
        }

        static void Physics()
        {
            var live = Walk(true).ToList();
            var bodies = live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var b in bodies)
            {
                // Bodies move by velocity alone, with no gravity or solver: a new overlap only
                // zeroes the moving body's velocity and sends OnCollisionEnter2D, whereas Unity's
                // dynamic bodies fall and are pushed apart, and it sends Stay and Exit as well.
                b.transform.localPosition += (Vector3)(b.velocity * Time.deltaTime);
            }
            var boxes = live.Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null && b.enabled).ToList();
            foreach (var a in boxes)
            {
                var body = a.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                foreach (var b in boxes)
                {
                    if (a == b) continue;
                    var pair = (a, b);
                    if (!Overlap(a, b))
                    {
                        touching.Remove(pair);
                        continue;
                    }
                    if (!touching.Add(pair)) continue;
                    body.velocity = Vector2.zero;
                    foreach (var c in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(c, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    foreach (var c in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(c, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
            touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed || !p.Item2.enabled);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            var pa = a.transform.position;
            var pb = b.transform.position;
            // Box sizes are taken as given, ignoring the transform's scale and rotation, which
            // Unity applies to a BoxCollider2D.
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
        }

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationQuit) to every live script.</summary>
        public static void Broadcast(string method, params object[] args)
        {
            foreach (var m in Live()) Send(m, method, args);
        }
    }
}
