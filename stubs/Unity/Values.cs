// Stand-in for the Unity engine's value types, physics, camera, audio, application, Android bridge,
// attributes and logging: the members the game's scripts call. What this machine has no device or
// store for (opening a URL, playing a sound, calling Java) is printed, one line each.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public float magnitude
        {
            get { return (float)Math.Sqrt(Dot(this, this)); }
        }

        public Vector3 normalized
        {
            // A zero vector gives NaN components here, while Unity's normalized returns the zero
            // vector for a vector too short to scale.
            get { return this * (1f / magnitude); }
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static readonly Color red = new Color(1, 0, 0);
        public static readonly Color white = new Color(1, 1, 1);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
        public bool enabled = true;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled sphere collider on an active object that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            // Only SphereCollider counts as a hit, unlike Unity's Physics.Raycast, which tests
            // every collider type and layer.
            foreach (SphereCollider c in Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled))
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d);
                float disc = along * along - Vector3.Dot(toCentre, toCentre) + c.radius * c.radius;
                float distance = along - (float)Math.Sqrt(Math.Max(disc, 0f));
                if (disc >= 0 && distance >= 0 && distance <= maxDistance && (hitInfo.transform is null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { transform = c.transform, distance = distance };
            }
            return !(hitInfo.transform is null);
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public static class Application
    {
        /// <summary>Player settings; the example sets them at start.</summary>
        public static string companyName = "";
        public static string bundleIdentifier = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            Console.WriteLine($"Audio: {(clip is null ? "no clip" : clip.name)} at volume {volume}");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AndroidJavaClass
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine($"Java: {className}.{methodName}({string.Join(", ", args)})");
        }
    }
}
