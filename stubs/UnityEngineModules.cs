// Stand-ins for Unity's UI, Events, EventSystems, SceneManagement and Video modules: they keep what
// the scripts set (sprites, texts, listeners, fades) so that it can be read back; nothing is drawn.
using System;
using System.Collections.Generic;
using StubEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>The alpha that the last CrossFadeAlpha fades to.</summary>
        public float fadeAlpha = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { fadeAlpha = alpha; }
    }
    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame; sceneLoaded lets the start program build it.</summary>
    public static class SceneManager
    {
        static Scene active;
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) { World.LoadScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { World.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return active; }
        internal static void Loaded(string sceneName)
        {
            active = new Scene { name = sceneName };
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public event FrameReadyEventHandler frameReady;
        public bool sendFrameReadyEvents;
        public bool isPlaying { get; private set; }
        public Texture texture;
        public void Play() { isPlaying = true; }
    }
}
