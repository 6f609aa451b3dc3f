// Stand-in for the Unity engine: renderers, camera, audio, colliders and hit tests, input, GUI and
// Resources. Nothing is drawn or heard: each component keeps the values that a screen would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, unlike Unity, where length is the clip's real
        /// duration.
        /// </summary>
        public float length = 1f;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public MinMaxCurve rate = new MinMaxCurve(10f);
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public struct MinMaxCurve
        {
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) { constantMax = constant; }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class GUIStyle { }

    /// <summary>Keeps the labels drawn in this frame's OnGUI calls.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        internal static void BeginFrame() { labels.Clear(); }
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    /// <summary>An orthographic camera: pixelsPerUnit screen pixels to a world unit, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public float pixelsPerUnit = 100f;

        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>();
                // With no camera tagged MainCamera this falls back to any camera, where Unity
                // gives null.
                return cameras.FirstOrDefault(c => c.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The point's z is ignored and the camera's z returned; Unity places the result that
            // far in front of the camera.
            return new Vector3(transform.position.x + (p.x - Screen.width / 2f) / pixelsPerUnit,
                transform.position.y + (p.y - Screen.height / 2f) / pixelsPerUnit, transform.position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(Screen.width / 2f + (p.x - transform.position.x) * pixelsPerUnit,
                Screen.height / 2f + (p.y - transform.position.y) * pixelsPerUnit, 0f);
        }

        /// <summary>
        /// The ray always points along world +z whatever the camera's rotation, unlike Unity.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        private bool playing;
        private float startTime;

        public bool isPlaying { get { return playing && clip != null && (loop || Time.time < startTime + clip.length); } }
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>Hits the enabled box collider under the ray's x and y that lies nearest the camera.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.MaxValue;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 c = box.transform.position + Vector3.Scale(box.center, box.transform.lossyScale);
                Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) / 2f;
                // Only box colliders count, rotation is ignored and neither the ray's direction
                // nor its z is checked, so a box behind the ray's origin can be hit, which Unity's
                // cast never does.
                if (Math.Abs(ray.origin.x - c.x) <= half.x && Math.Abs(ray.origin.y - c.y) <= half.y && c.z < nearest)
                {
                    nearest = c.z;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>One pointer (mouse button 0). SetPointer is the stand-in's way for the host to move and press it.</summary>
    public static class Input
    {
        private static bool held, heldBefore, down, up;
        public static Vector3 mousePosition { get; private set; }

        public static void SetPointer(Vector3 screenPosition, bool pressed) { mousePosition = screenPosition; held = pressed; }
        internal static void BeginFrame() { down = held && !heldBefore; up = !held && heldBefore; }
        internal static void EndFrame() { heldBefore = held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    /// <summary>Assets by path. Prefabs are registered by the host (Register); a sprite, sound or prefab
    /// that nobody registered loads as a blank one of that name; text assets are read from the files
    /// under the Resources folder beside the program.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Func<GameObject> build) { factories[path] = build; loaded.Remove(typeof(GameObject).Name + ":" + path); }

        internal static void Clear() { loaded.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var asset))
            {
                asset = Create(typeof(T), path);
                loaded[key] = asset;
            }
            return asset as T;
        }

        private static Object Create(Type type, string path)
        {
            string name = path.Split('/').Last();
            if (type == typeof(TextAsset))
            {
                string file = new[] { ".txt", ".json", "" }.Select(e => Path.Combine(root, path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset { name = name, text = File.ReadAllText(file) };
            }
            // A GameObject, sprite or clip that nobody provided still loads here, where Unity
            // gives null for a path holding no asset.
            if (type == typeof(GameObject))
            {
                Engine.buildingPrefab++;
                try { return factories.TryGetValue(path, out var build) ? build() : new GameObject(name); }
                finally { Engine.buildingPrefab--; }
            }
            if (type != typeof(Sprite) && type != typeof(AudioClip)) return null;
            var blank = (Object)Activator.CreateInstance(type);
            blank.name = name;
            return blank;
        }
    }
}
