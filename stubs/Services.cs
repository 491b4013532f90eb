// Stand-in for the game engine's services and built-in components (UnityEngine): time, logging,
// screen, input and application state that the host sets, level loading, resources read from the
// game's Resources folder, render settings, and the animator, camera, particle, audio and collider
// components. Nothing is drawn or heard: a sound that plays prints its clip's name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.UI
{
    internal static class Namespace { }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Debug
    {
        /// <summary>Host side: how many errors were logged.</summary>
        public static int errorCount;


        public static void LogError(object message)
        {
            errorCount++;
            Console.WriteLine("ERROR: " + message);
        }

        public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input as the host feeds it: the touches on screen, and keys pressed during this frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>Host side: the key goes down during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = Path.GetTempPath();
        public static string loadedLevelName = string.Empty;

        public static bool isLoadingLevel { get { return PlayerLoop.pendingLevel != null; } }

        /// <summary>Loads the level at the start of the next frame.</summary>
        public static void LoadLevel(string name) { PlayerLoop.RequestLevel(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation();
            PlayerLoop.RequestLevel(name, operation);
            return operation;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    /// <summary>
    /// Assets under the game's Resources folder (copied beside the program). A text file loads as a
    /// TextAsset. Art is not shipped: a path under Sounds/ loads a blank AudioClip, and one under
    /// Fonts/ a blank font prefab (a GameObject asset carrying a UIFont).
    /// </summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string file = Path.Combine(root, path + ".txt");
            string leaf = Path.GetFileName(path);
            if (File.Exists(file)) return new TextAsset { name = leaf, text = File.ReadAllText(file) };
            if (path.StartsWith("Sounds/")) return new AudioClip { name = leaf };
            if (!path.StartsWith("Fonts/")) return null;
            GameObject font = GameObject.Asset(leaf);
            font.AddComponent<UIFont>();
            return font;
        }

        public static TextAsset[] LoadAll(string folder)
        {
            var assets = new List<TextAsset>();
            string dir = Path.Combine(root, folder);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*.txt");
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                    assets.Add((TextAsset)Load(folder + "/" + Path.GetFileNameWithoutExtension(file)));
            }
            return assets.ToArray();
        }

        public static void UnloadAsset(Object asset) { }

        public static void UnloadUnusedAssets() { }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity, fogStartDistance, fogEndDistance, haloStrength, flareStrength;
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string lastTrigger = string.Empty;
        int stateHash;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            stateHash = name.GetHashCode();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = stateHash }; }

        public void Play(int stateNameHash, int layer, float normalizedTime) { stateHash = stateNameHash; }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Perspective projection along the camera's forward axis: (0,0) bottom left, (1,1) top right, z the depth.</summary>
        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            float height = 2f * local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f + local.x / (height * aspect), 0.5f + local.y / height, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 v = WorldToViewportPoint(point);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool enableEmission = true;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class Collider : Behaviour { }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, bypassEffects;
        public float volume = 1f;
        float endTime = -1f;

        /// <summary>Playing from Play until Stop; a clip that does not loop ends after its length.</summary>
        public bool isPlaying { get { return endTime >= 0f && (loop || Time.time < endTime); } }

        public void Play()
        {
            endTime = Time.time + (clip ? clip.length : 0f);
            Console.WriteLine("[sound] " + (clip ? clip.name : "(no clip)") + (loop ? " (loop)" : string.Empty));
        }

        public void Stop() { endTime = -1f; }
    }
}
