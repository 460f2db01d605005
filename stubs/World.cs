// Stand-in for the Unity engine's player loop: the one world of game objects, the frame loop
// (Awake, Start, Update, Invoke, 2D physics, visibility, Destroy at the end of the frame), scene
// loading, prefab copying, messages called by name, taps and clicks. The start program drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StubEngine
{
    public static class World
    {
        internal class Call { public MonoBehaviour target; public string method; public float time; public long order; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        /// <summary>Exceptions that scripts threw; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>While a scene is being built, Awake waits until the whole scene stands.</summary>
        public static bool Loading;
        static string pendingScene;
        static Action pendingClick;
        static long frame, order;

        /// <summary>Makes a built object a prefab: outside the scene, never updated or unloaded.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.isAsset = true;
            roots.Remove(go);
            return go;
        }
        public static void RegisterPrefab(string path, GameObject go) { Resources.prefabs[path] = Asset(go); }

        /// <summary>Active (or all) scene objects, depth first in creation order.</summary>
        public static List<GameObject> SceneObjects(bool activeOnly)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, activeOnly, all);
            return all;
        }
        /// <summary>The Nth active object (from 1, in scene order) with that name or "parent/child" path.</summary>
        public static GameObject Find(string path, int n)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in SceneObjects(true))
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && --n == 0) return go;
            }
            return null;
        }
        static void Walk(GameObject go, bool activeOnly, List<GameObject> all)
        {
            if (go.destroyed || (activeOnly && !go.activeSelf)) return;
            all.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, activeOnly, all);
        }

        /// <summary>Forgets every object, preference, timer and report: a new process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects(false))
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            roots.Clear(); behaviours.Clear(); invokes.Clear(); toDestroy.Clear(); touching.Clear(); Errors.Clear();
            PlayerPrefs.ints.Clear();
            SdkLog.Calls.Clear();
            pendingScene = null; pendingClick = null; Loading = false;
            frame = 0; Time.time = 0; Input.tapped = false;
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.started && Alive(b)) { b.started = true; CallMethod(b, "Start", null, false); }
            }
            if (pendingClick != null) { Action click = pendingClick; pendingClick = null; Run(click); }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Alive(b)) CallMethod(b, "Update", null, false);
            }
            RunInvokes();
            // Physics runs once per frame after Update and the invokes; Unity steps 2D physics at
            // its fixed timestep before Update.
            Physics();
            Visibility();
            EndOfFrame();
            Input.tapped = false;
        }
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Step();
        }
        /// <summary>A touch on the screen for one frame.</summary>
        public static void Tap()
        {
            Input.tapped = true;
            Step();
        }
        /// <summary>A click in the next frame: a Button's onClick, else the NGUI OnClick message.</summary>
        public static void Click(GameObject go)
        {
            pendingClick = () =>
            {
                Collider collider = go.GetComponent<Collider>();
                if (collider != null && !collider.enabled) return;
                Button button = go.GetComponent<Button>();
                if (button != null) button.onClick.Invoke();
                else SendMessage(go, "OnClick", null, false);
            };
            Step();
        }

        static bool Alive(MonoBehaviour b)
        {
            return !b.destroyed && !b.pendingDestroy && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset;
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            CallMethod(b, "Awake", null, false);
        }
        internal static void AwakeTree(GameObject go)
        {
            if (Loading || go.IsAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed) Awake(b);
            }
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new Call { target = target, method = method, time = Time.time + delay, order = order++ });
        }
        static void RunInvokes()
        {
            while (true)
            {
                Call due = invokes.Where(c => c.time <= Time.time + 0.0001f).OrderBy(c => c.time).ThenBy(c => c.order).FirstOrDefault();
                if (due == null) return;
                invokes.Remove(due);
                if (!due.target.destroyed) CallMethod(due.target, due.method, null, false);
            }
        }

        internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
        {
            // Inactive objects and disabled scripts still get the message here; Unity sends no
            // messages to inactive objects.
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed) CallMethod(b, method, value, hasValue);
            }
        }
        static void CallMethod(object target, string name, object value, bool hasValue)
        {
            MethodInfo m;
            var key = (target.GetType(), name, hasValue);
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == name && x.GetParameters().Length <= (hasValue ? 1 : 0))
                         .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                }
                methods[key] = m;
            }
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            Run(() => m.Invoke(target, args));
        }
        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Console.WriteLine("Exception: " + inner);
            }
        }

        static void Physics()
        {
            List<GameObject> active = SceneObjects(true);
            foreach (GameObject go in active)
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                body.velocity.y += -9.81f * body.gravityScale * Time.deltaTime;
                // No collision response follows: overlapping bodies only get OnCollisionEnter2D
                // and pass through each other, and no Stay or Exit message is sent, unlike Unity's
                // solver.
                body.position += body.velocity * Time.deltaTime;
            }
            List<CircleCollider2D> colliders = active.Select(go => go.GetComponent<CircleCollider2D>()).Where(c => c != null && c.enabled).ToList();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2) || !Overlap(pair.Item1, pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (touching.Contains((a, b)) || !Overlap(a, b)) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    touching.Add((a, b));
                    SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }, true);
                    SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject }, true);
                }
            }
        }
        static bool Overlap(CircleCollider2D a, CircleCollider2D b)
        {
            // Scale is read from localScale.x alone; Unity sizes a circle collider by the larger
            // of its x and y scale across the whole hierarchy.
            float reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
            return Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) < reach;
        }

        static void Visibility()
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            foreach (GameObject go in SceneObjects(true))
            {
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                if (renderer == null) continue;
                Vector3 p = camera.WorldToViewportPoint(go.transform.position);
                // Visibility is judged from the object's pivot point against the main camera
                // alone, not from its sprite bounds; OnBecameVisible is never sent, only
                // OnBecameInvisible.
                bool visible = p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
                bool wasVisible = renderer.visible == true;
                renderer.visible = visible;
                if (wasVisible && !visible) SendMessage(go, "OnBecameInvisible", null, false);
            }
        }

        internal static void Destroy(Object obj)
        {
            // A Transform is skipped without a word; Unity logs an error when asked to destroy
            // one.
            if (obj is null || obj.destroyed || obj.pendingDestroy || obj is Transform) return;
            obj.pendingDestroy = true;
            toDestroy.Add(obj);
        }
        static void EndOfFrame()
        {
            FlushDestroyed();
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.persistent) DestroyNow(root);
            }
            FlushDestroyed();
            Loading = true;
            try { SceneManager.Loaded(scene); }
            finally { Loading = false; }
            // Awake runs only after sceneLoaded has built the scene, while Unity calls Awake on
            // the scene's objects before sceneLoaded fires.
            foreach (GameObject root in roots.ToArray()) AwakeTree(root);
        }
        static void FlushDestroyed()
        {
            while (toDestroy.Count > 0)
            {
                Object next = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(next);
            }
        }
        internal static void LoadScene(string name) { pendingScene = name; }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                MarkPending(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else
            {
                DestroyComponent((Component)obj);
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }
        static void MarkPending(GameObject go)
        {
            go.pendingDestroy = true;
            foreach (Transform child in go.transform.children) MarkPending(child.gameObject);
        }
        static void DestroyComponent(Component c)
        {
            c.pendingDestroy = true;
            if (c is MonoBehaviour b)
            {
                invokes.RemoveAll(call => call.target == b);
                // No OnDisable is called before OnDestroy, unlike Unity for an enabled script.
                if (b.awoken) CallMethod(b, "OnDestroy", null, false);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasLoading = Loading;
            Loading = true;
            GameObject copy = CloneTree(source, copies);
            Loading = wasLoading;
            foreach (KeyValuePair<Object, Object> pair in copies) CopyState(pair.Key, pair.Value, copies);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            AwakeTree(copy);
            return (T)copies[original];
        }
        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.selfActive = source.selfActive;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform)) copies[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
            return copy;
        }
        /// <summary>
        /// Copies what Unity serializes: every field of the engine's own components, the public ones
        /// of the game's scripts; references into the copied tree point at the copies.
        /// </summary>
        static void CopyState(Object from, Object to, Dictionary<Object, Object> copies)
        {
            if (from is Transform t)
            {
                Transform target = (Transform)to;
                target.localPosition = t.localPosition;
                target.localScale = t.localScale;
                target.rotation = t.rotation;
                if (t is RectTransform r) { RectTransform rt = (RectTransform)target; rt.sizeDelta = r.sizeDelta; rt.offsetMin = r.offsetMin; rt.offsetMax = r.offsetMax; }
                return;
            }
            if (from is GameObject) return;
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(World).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of game scripts are never copied, even those Unity serializes
                    // through SerializeField.
                    if (f.IsInitOnly || (!engineType && !f.IsPublic)) continue;
                    object value = f.GetValue(from);
                    // Lists and other collections, and UnityEvents with their persistent
                    // listeners, are left at their fresh values; Unity copies serialized lists and
                    // events.
                    if (value is Delegate || value is UnityEngine.Events.UnityEvent || (value is System.Collections.IEnumerable && !(value is string) && !(value is Array))) continue;
                    // The array is copied shallowly: objects inside it still point at the
                    // originals, where Unity would remap those within the copied tree.
                    if (value is Array array) value = array.Clone();
                    Object copied;
                    if (value is Object o && copies.TryGetValue(o, out copied)) value = copied;
                    f.SetValue(to, value);
                }
            }
        }
    }
}
