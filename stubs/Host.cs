// Stand-in for the Unity player's own part, which loads scenes and runs the player loop.
// Run advances a simulated clock frame by frame (Start of new components, due coroutines,
// invokes, tweens, delayed Destroy); Scene makes an object as a loaded scene would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Call> invokes = new List<Call>();
        static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static int frame;

        class Call
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        static double now { get { return frame * (double)frameTime; } }

        // Plays the given seconds of game time, one frame of frameTime at a time.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
            {
                frame++;
                foreach (MonoBehaviour m in behaviours.ToArray())
                {
                    if (!m.started && m.gameObject.live && !m.IsDestroyed)
                    {
                        m.started = true;
                        m.Call("Start");
                    }
                }
                Tween.UpdateAll(frameTime);
                foreach (Call c in invokes.ToArray())
                {
                    if (c.due > now + 1e-6 || !invokes.Contains(c)) continue;
                    if (c.rate < 0) invokes.Remove(c);
                    c.due += c.rate;
                    c.owner.Call(c.method);
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.due <= now + 1e-6 && coroutines.Contains(c)) Step(c);
                }
                foreach (var d in destroys.ToArray())
                {
                    if (d.Value > now + 1e-6) continue;
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        // Makes an object holding a T and fills T's unset scene references with fresh child objects
        // (arrays of the given length, or of the length given for their field name) before Awake and OnEnable.
        public static T Scene<T>(int length, string name = null, params (string field, int length)[] lengths) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            Fill(c, length, lengths);
            go.SetActive(true);
            return c;
        }

        static void Fill(Component c, int length, (string field, int length)[] lengths)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) != null) continue;
                if (t.IsArray && Fillable(t.GetElementType()))
                {
                    int n = length;
                    foreach (var l in lengths)
                    {
                        if (l.field == f.Name) n = l.length;
                    }
                    Array a = Array.CreateInstance(t.GetElementType(), n);
                    for (int i = 0; i < n; i++) a.SetValue(Make(t.GetElementType(), f.Name + i, c.transform, length, lengths), i);
                    f.SetValue(c, a);
                }
                else if (Fillable(t))
                {
                    f.SetValue(c, Make(t, f.Name, c.transform, length, lengths));
                }
            }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Sprite) || typeof(Component).IsAssignableFrom(t);
        }

        static object Make(Type t, string name, Transform parent, int length, (string, int)[] lengths)
        {
            if (t == typeof(Sprite)) return new Sprite(name, 100, 100);
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            if (t == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
            Component c = go.AddComponent(t);
            Fill(c, length, lengths);
            return c;
        }

        // Destroys every object and forgets all that is scheduled, as loading a new scene does.
        public static void Reset()
        {
            // Unlike a Unity scene load, this also destroys objects kept by DontDestroyOnLoad, and
            // it calls no OnDisable first.
            foreach (GameObject go in objects.ToArray()) go.destroyed = true;
            foreach (MonoBehaviour m in behaviours.ToArray()) if (m.awoken) m.Call("OnDestroy");
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            Tween.playing.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // On an inactive object this returns null without any message; Unity also logs an
            // error.
            if (!owner.gameObject.live) return null;
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, such as a
            // nested Coroutine, resumes it next frame, whereas Unity waits for the nested
            // coroutine to end.
            var wait = c.routine.Current as WaitForSeconds;
            c.due = now + (wait != null ? wait.seconds : frameTime / 2);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => ReferenceEquals(c.owner, owner));
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Call { owner = owner, method = method, due = now + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(c => ReferenceEquals(c.owner, owner) && (method == null || c.method == method));
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.IsDestroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                if (c is MonoBehaviour) Forget((MonoBehaviour)c);
                return;
            }
            go.SetActive(false);
            if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour) Forget((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform.children) Mark(child.gameObject);
        }

        static void Forget(MonoBehaviour m)
        {
            if (m.awoken) m.Call("OnDestroy");
            behaviours.Remove(m);
            StopCoroutines(m);
            CancelInvoke(m, null);
        }
    }
}
