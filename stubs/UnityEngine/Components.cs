// Stand-in for Unity's renderers, animator, audio, camera and Social: they hold their state and draw or
// play nothing.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(string name) { this.name = name; }
    }
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(string name) : base(name) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
        public bool HasProperty(string property) { return colors.ContainsKey(property); }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color GetColor(string property) { return colors[property]; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
        [NonSerialized] Material own;
        public Material material
        {
            get { return own ?? (own = new Material()); }
        }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] public string lastTrigger;
        /// <summary>
        /// Only records the name, unlike Unity, which sets the trigger parameter of the animator's
        /// controller.
        /// </summary>
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        [NonSerialized] public bool isPlaying;
        [NonSerialized] public AudioClip lastOneShot;
        /// <summary>
        /// isPlaying stays true here until Stop is called, whereas in Unity it turns false on its
        /// own when the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public static class Social
    {
        /// <summary>The active platform; a platform plug-in replaces it when it activates itself.</summary>
        public static ISocialPlatform Active = new LocalPlatform();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        /// <summary>The platform with no sign-in service behind it: nobody signs in.</summary>
        sealed class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
            public void ShowLeaderboardUI() { }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
            public string id { get { return "0"; } }
            public string userName { get { return string.Empty; } }
            public bool authenticated { get { return false; } }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        string id { get; }
        string userName { get; }
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loading by build index, the newer name of Application.LoadLevel.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Analytics events go nowhere here.</summary>
    public static class Analytics
    {
        /// <summary>
        /// Sends nothing, unlike Unity, which passes the event to its analytics service.
        /// </summary>
        public static void CustomEvent(string name) { }
    }
}
