// Stand-in for the Unity engine: time, input, camera, physics, sound, animation and debug output,
// with only the members the game's scripts and the console host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    /// <summary>The host sets the pointer and the button; Down and Up last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, down, up;

        public static void Press() { held = down = true; }

        public static void Release() { held = false; up = true; }

        /// <summary>
        /// The button number is ignored, so every button reads the one the host presses, unlike
        /// Unity, which tracks each button.
        /// </summary>
        public static bool GetMouseButton(int button) { return held; }

        public static bool GetMouseButtonDown(int button) { return down; }

        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction / direction.magnitude; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    /// <summary>A pinhole camera at its transform's position and rotation, looking along its z.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        // Camera-space direction of a screen point, at depth 1.
        Vector3 Direction(Vector3 screen)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = Screen.width / (float)Screen.height;
            return new Vector3((screen.x / Screen.width * 2f - 1f) * tan * aspect, (screen.y / Screen.height * 2f - 1f) * tan, 1f);
        }

        /// <summary>screen.z is the depth in front of the camera; 0 gives the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return transform.position + transform.rotation * (Direction(screen) * screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            return new Ray(transform.position, transform.rotation * Direction(screen));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = Screen.width / (float)Screen.height;
            return new Vector3((local.x / local.z / (tan * aspect) + 1f) / 2f * Screen.width, (local.y / local.z / tan + 1f) / 2f * Screen.height, local.z);
        }
    }

    /// <summary>An axis-aligned box of size around its object's position.</summary>
    public class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject go in Engine.Objects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (go == null || box == null || !box.enabled || !go.activeInHierarchy) continue;
                // The box follows only the object's position and the size field, ignoring the
                // rotation and scale that Unity's BoxCollider applies.
                Vector3 min = go.transform.position - box.size / 2f, max = go.transform.position + box.size / 2f;
                // enter starts at 0, so a ray starting inside a box hits it at its own origin;
                // Unity's Raycast does not detect colliders that contain the ray's origin.
                float enter = 0f, exit = float.MaxValue;
                if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref enter, ref exit)
                    || !Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref enter, ref exit)
                    || !Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref enter, ref exit)
                    || enter >= nearest) continue;
                nearest = enter;
                hitInfo.point = ray.origin + ray.direction * enter;
                hitInfo.transform = go.transform;
            }
            return hitInfo.transform != null;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-9f) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>
        /// Nothing sounds and isPlaying stays true for good; in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    /// <summary>
    /// Bools only. For the host, an event sends a message to its object a set time after a bool
    /// turns true, as a clip's animation event would; turning the bool false cancels it.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(string parameter, float delay, string message)> events = new List<(string, float, string)>();
        List<(string parameter, float due, string message)> pending = new List<(string, float, string)>();

        public void AddEvent(string parameter, float delay, string message) { events.Add((parameter, delay, message)); }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (!value) pending.RemoveAll(p => p.parameter == name);
            else if (!was)
                foreach (var e in events)
                    if (e.parameter == name) pending.Add((name, Time.time + e.delay, e.message));
        }

        internal void Advance()
        {
            foreach (var p in pending.ToArray())
                if (p.due <= Time.time && pending.Remove(p)) gameObject.SendMessage(p.message);
        }

        internal override Component CloneFor(GameObject owner)
        {
            Animator a = (Animator)base.CloneFor(owner);
            a.bools = new Dictionary<string, bool>(bools);
            a.events = new List<(string, float, string)>(events);
            a.pending = new List<(string, float, string)>();
            return a;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
