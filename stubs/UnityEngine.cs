// Stand-in for the Unity engine's scripting API (UnityEngine): objects, components, transforms,
// math, time, input, prefs, resources, camera, renderers, 2D physics, audio and animator. It keeps
// the state that the game's scripts set so that it can be read back; it renders nothing. The
// frame loop, scene loading and object copying that the engine itself runs are in World.cs.
// Simplified: a transform's world position is its parent's plus its local one (a parent's rotation
// and scale are not applied), and only circle colliders collide.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StubEngine;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, pendingDestroy;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { World.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.persistent = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return World.Instantiate(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return World.Instantiate(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return World.Instantiate(original, parent, null, null); }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in World.SceneObjects(true))
            {
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, isAsset, persistent;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            World.roots.Add(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool IsAsset { get { return transform.parent == null ? isAsset : transform.parent.gameObject.IsAsset; } }

        public void SetActive(bool value)
        {
            selfActive = value;
            // Turning an object on only runs Awake for scripts not yet awoken, and turning it off
            // runs nothing; Unity also calls OnEnable and OnDisable on its enabled scripts.
            if (value) World.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                World.behaviours.Add(behaviour);
                if (!World.Loading && activeInHierarchy && !IsAsset) World.Awake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }
        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) found.Add(t);
            }
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }

        /// <summary>
        /// When no script has the method, nothing happens here; Unity's default SendMessage logs an
        /// error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName) { World.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { World.SendMessage(this, methodName, value, true); }

        /// <summary>An active object by name, or by a "parent/child" path matched from the end.</summary>
        public static GameObject Find(string name) { return World.Find(name, 1); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return World.SceneObjects(true).FindAll(go => go.tag == tag).ToArray();
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }
        public void CancelInvoke() { World.invokes.RemoveAll(call => call.target == this); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else World.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else World.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        /// <summary>A child by name or "child/grandchild" path, active or not.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.children.Find(c => c.name == part && !c.destroyed);
                if (current == null) return null;
            }
            return current;
        }

        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta, offsetMin, offsetMax;
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The size is stored as sizeDelta unchanged; in Unity sizeDelta is the size minus the
            // span between the anchors, so the two agree only when the anchors meet.
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + toTarget / distance * maxDistanceDelta;
        }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis / axis.magnitude;
            float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float InverseLerp(float a, float b, float value)
        {
            if (a == b) return 0;
            return Math.Clamp((value - a) / (b - a), 0, 1);
        }
    }

    public static class Time
    {
        public static float time, deltaTime = 1f / 60;
    }

    public static class Input
    {
        internal static bool tapped;
        /// <summary>
        /// Only the primary button can ever read as pressed here; any other button number always
        /// gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxEditor, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Preferences kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public class HideInInspector : Attribute { }
    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader in this stub; Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }
    public class Texture : Object
    {
        public int width = 2, height = 2;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }
        /// <summary>
        /// Leaves the texture unchanged; Unity copies the pixels of the active render target into
        /// it.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
    }
    public class AudioClip : Object
    {
        public int samples;
    }

    /// <summary>
    /// Prefabs that the start program registers, data assets read from the game's Resources folder
    /// (JSON with the asset's field names), and blank placeholders for art named after the path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (prefabs.TryGetValue(path, out asset)) return type.IsInstanceOfType(asset) ? asset : null;
            string key = type.FullName + ":" + path;
            if (loaded.TryGetValue(key, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file))
            {
                asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, new JsonSerializerOptions { IncludeFields = true });
            }
            else if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(AudioClip))
            {
                // Any path gives a blank asset of these types, while Unity returns null when
                // nothing is stored at the path.
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }
            asset.name = path;
            loaded[key] = asset;
            return asset;
        }
    }

    /// <summary>Compiles the Android branches; there is no Java runtime here.</summary>
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException("no Android runtime"); }
        public void Call(string methodName, params object[] args) { throw new NotSupportedException("no Android runtime"); }
        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("no Android runtime"); }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                // The camera's enabled flag is not checked here; Unity's Camera.main only returns
                // an enabled camera tagged MainCamera.
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Treats every camera as orthographic and ignores its rotation; Unity also handles
            // perspective cameras and rotated views.
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }
    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        internal bool? visible;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        Vector3[] positions = new Vector3[0];
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetPositions(Vector3[] newPositions) { Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length)); }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string playing;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { playing = stateName; }
        /// <summary>
        /// Any name is accepted and kept; Unity only holds parameters defined in the animator
        /// controller and warns about others.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public int timeSamples;
        public bool isPlaying { get; private set; }
        bool paused;
        /// <summary>
        /// Playing is only a flag: timeSamples never advances and isPlaying stays true after a clip
        /// would have ended, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; timeSamples = 0; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void Stop() { isPlaying = false; paused = false; timeSamples = 0; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>Its position is the transform's; velocity and gravity move it each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
        /// <summary>
        /// The body jumps to the target at once; Unity moves it there during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 target) { position = target; }
    }
}
