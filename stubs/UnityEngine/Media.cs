// Stand-in for Unity's engine API (UnityEngine): sprites, sound, animation and canvases. Nothing is drawn or
// played; each keeps the state the game sets and reads back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip shot) { }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The last trigger set, as the state the animator moved to.</summary>
        public string lastTrigger;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public bool HasBool(string name) => bools.ContainsKey(name);
        public void SetTrigger(string name) => lastTrigger = name;
        public void Play(string stateName) => lastTrigger = stateName;
    }

    /// <summary>The legacy animation component: holds the clips the scene gave it.</summary>
    public class Animation : Behaviour
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        public string playing;
        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
        }
        public AnimationClip GetClip(string clipName) => clips.FirstOrDefault(c => c.name == clipName);
        public bool Play(string clipName)
        {
            if (GetClip(clipName) == null) return false;
            playing = clipName;
            return true;
        }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Networking
{
    using System.IO;

    /// <summary>Reads a local file at once.</summary>
    public class WWW
    {
        public WWW(string url) { text = File.ReadAllText(url); }
        public bool isDone => true;
        public string text { get; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Unity's UI event system; the game imports the namespace and calls nothing in it.</summary>
    public class EventSystem { }
}
