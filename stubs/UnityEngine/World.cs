// Stand-in for the Unity engine, not Unity: the running scene, the frame loop, Instantiate, Destroy and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(Object obj, double at)> timed = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static bool building;

        internal static void Add(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (!building && !c.gameObject.prefab && c is MonoBehaviour mb) Awake(mb);
        }

        // what the host builds as a prefab belongs to no scene and never runs
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
        }

        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.destroyed).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            // Only Awake is sent here; Unity also sends OnEnable right after Awake to an enabled
            // script, which nothing in this stub sends.
            Call(mb, "Awake");
        }

        internal static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            try
            {
                mb.Send(message, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the frame
                Debug.LogError(e.InnerException);
            }
        }

        // builds a scene: the builder's objects join it, then each is awoken
        internal static void Build(Action builder, bool fresh)
        {
            foreach (GameObject go in Live())
            {
                if (go.transform.parent is null && (fresh || !go.keptOnLoad)) DestroyNow(go);
            }
            if (fresh)
            {
                doomed.Clear();
                timed.Clear();
                routines.Clear();
                Time.Reset();
                Input.Reset();
            }
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.awoken) Awake(mb);
            }
        }

        public static void Frame()
        {
            Input.NextFrame();
            Time.Advance();
            bool starting = true;
            while (starting)
            {
                starting = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !mb.enabled || mb.destroyed) continue;
                    mb.started = true;
                    starting = true;
                    Call(mb, "Start");
                }
            }
            Physics.Simulate();
            // The loop sends no FixedUpdate, which Unity calls at fixed intervals before its
            // physics step.
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            EndFrame();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.enabled && !mb.destroyed) Call(mb, message);
            }
        }

        static void EndFrame()
        {
            foreach (var entry in timed.ToList())
            {
                if (Time.now + 1e-6 < entry.at) continue;
                timed.Remove(entry);
                doomed.Add(entry.obj);
            }
            foreach (Object obj in doomed.ToList())
            {
                // A Transform passed to Destroy is dropped silently, whereas Unity logs an error.
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !(c is Transform) && !(c.gameObject is null))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            SceneManager.LoadPending();
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0) timed.Add((obj, Time.now + t));
            else doomed.Add(obj);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            // Objects are marked destroyed without any OnDestroy call, which Unity sends to each
            // script of a destroyed object.
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Mark(child.gameObject);
        }

        // copies the whole hierarchy; references that point inside it point at the copies
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            if (!building)
            {
                foreach (var pair in map)
                {
                    if (pair.Value is MonoBehaviour mb) Awake(mb);
                }
            }
            return copy;
        }

        static GameObject Clone(GameObject from, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(from.name);
            go.tag = from.tag;
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.SetParentLocal(parent is null ? null : parent.transform);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in from.transform.children) Clone(child.gameObject, go, map);
            return go;
        }

        // a script's public fields, as Unity serialises them; every field of the engine's own components
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private script fields are never copied, even with SerializeField, which
                    // Unity copies along with public ones; public fields marked NonSerialized are
                    // copied, which Unity leaves at their defaults.
                    if (engine || f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain class, is shared with the
            // original, whereas Unity gives the clone its own copy of a serializable class.
            return value;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
            public double until;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine(() => r.done);
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                r.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.now + w.seconds;
            if (r.wait is WaitForSecondsRealtime rw) r.until = Time.unscaledNow + rw.seconds;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds) return Time.now + 1e-6 >= r.until;
            if (r.wait is WaitForSecondsRealtime) return Time.unscaledNow + 1e-6 >= r.until;
            if (r.wait is Coroutine c) return c.finished();
            // Any other yielded value waits exactly one frame, so a CustomYieldInstruction is not
            // polled the way Unity polls it while keepWaiting is true.
            return Time.frameCount > r.frame;
        }

        static void RunCoroutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.done) continue;
                if (r.owner.destroyed) r.done = true;
                else if (Ready(r)) Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }
    }

    public class Coroutine
    {
        internal readonly Func<bool> finished;

        internal Coroutine(Func<bool> finished)
        {
            this.finished = finished;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
