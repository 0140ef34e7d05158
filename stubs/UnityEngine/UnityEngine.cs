// Stand-in for the Unity engine (UnityEngine), the host that no registry serves: only the members
// that src/ and examples/Play call, under Unity's names, each doing the plain thing that Unity does.
// It is not Unity's code. The frames that drive these objects are in PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) =>
            o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, and each component is copied field by field,
            // so its references still point at the original's objects. Unity clones any Object and
            // points references within the copy at the copy.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.components.Clear();
            foreach (var c in source.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // The example keeps a prefab as an inactive object; its clone appears active, as a
            // prefab asset's clone does.
            clone.activeSelf = true;
            PlayerLoop.Wake(clone);
            return clone;
        }

        public static void Destroy(Object obj) => PlayerLoop.destroying.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating calls nothing here, unlike Unity, which sends OnDisable.
            if (value && !PlayerLoop.building)
                foreach (var b in GetComponents<MonoBehaviour>()) PlayerLoop.Enable(b);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour && !PlayerLoop.building) PlayerLoop.Wake(this);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>()) PlayerLoop.Call(b, methodName, value);
        }

        /// <summary>
        /// A tag that no active object carries gives null. Unity also throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time, repeatRate));

        // Unity's log is not the player's screen, so it goes to standard error.
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(position.x, position.y);
            set => position = new Vector3(value.x, value.y, position.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(new N.Vector3(a.x, a.y, a.z), new N.Vector3(b.x, b.y, b.z));
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        N.Quaternion Numerics => new N.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(N.Quaternion.Slerp(a.Numerics, b.Numerics, Mathf.Clamp(t, 0, 1)));

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Numerics);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => PlayerLoop.keysUp.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        /// <summary>
        /// Values live in memory only and are lost when the program ends, unlike Unity's, which are
        /// saved.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static event Action quitting;
        public static void LoadLevel(int index) => PlayerLoop.loading = index;

        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the game quits");
            quitting?.Invoke();
        }

        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        // What this source played, oldest first; not Unity's, kept so that a sound can be seen.
        public ImmutableList<AudioClip> played = ImmutableList<AudioClip>.Empty;

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false when the clip
            // ends.
            isPlaying = true;
            played = played.Add(clip);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played = played.Add(clip);
    }

    public class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 16f / 9;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider : Component { }

    // A trigger box of this size, centred on its object and not turned with it.
    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

// Imported by Shift.cs and MainMenu.cs, which use nothing from them.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Advertisements { }
