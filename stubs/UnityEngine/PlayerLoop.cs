// Stand-in for Unity's player loop, the engine's part that examples/Play drives: the scene list and
// loads, the messages to each behaviour (Awake, OnEnable, Start, FixedUpdate, the trigger messages,
// Update), Invoke calls in scaled time, and Destroy. Frames are 1/60 s. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Build order: index to the method that builds that scene from code.
        public static Action[] scenes;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static double time;
        internal static bool building;
        internal static int loading = -1;
        internal static readonly List<(MonoBehaviour b, string method, double due, float repeat)> invokes = new();
        internal static readonly List<Object> destroying = new List<Object>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();

        public static void Frame()
        {
            time += Time.deltaTime;
            StartAll();
            // One FixedUpdate per frame, and each frame is 1/60 s times timeScale. Unity differs:
            // FixedUpdate runs on its own fixed step, none or several times a frame, and deltaTime
            // follows the real frame time.
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            foreach (var i in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.repeat > 0) invokes.Add((i.b, i.method, i.due + i.repeat, i.repeat));
                if (i.b && i.b.gameObject.activeSelf) Call(i.b, i.method);
            }
            keysDown.Clear();
            keysUp.Clear();
            foreach (var o in destroying)
            {
                o.destroyed = true;
                if (o is Component c) c.gameObject.components.Remove(c);
                else objects.Remove((GameObject)o);
            }
            destroying.Clear();
            if (loading >= 0) Load();
        }

        static void Load()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            contacts.Clear();
            Application.loadedLevel = loading;
            building = true;
            scenes[loading]();
            building = false;
            loading = -1;
            foreach (var o in objects.ToList()) Wake(o);
            StartAll();
        }

        internal static void Wake(GameObject go)
        {
            foreach (var b in go.GetComponents<MonoBehaviour>())
                if (go.activeSelf && !b.awoken) Enable(b);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        static void StartAll()
        {
            foreach (var go in objects.ToList())
                foreach (var b in go.GetComponents<MonoBehaviour>())
                    if (go.activeSelf && b.awoken && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
        }

        static void Each(string message)
        {
            foreach (var go in objects.ToList())
                foreach (var b in go.GetComponents<MonoBehaviour>())
                    if (go.activeSelf && b.started) Call(b, message);
        }

        static void Triggers()
        {
            // Any two active boxes that overlap get trigger messages, tested as unturned boxes,
            // with no Rigidbody or trigger flag needed. Unity sends them only when one of the pair
            // has a Rigidbody and a collider is marked as a trigger.
            var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now) Send(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in contacts.Where(p => !now.Contains(p))) Send(pair, "OnTriggerExit");
            contacts = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y
                && Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
        }

        static void Send((BoxCollider a, BoxCollider b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (self && self.gameObject.activeSelf)
                    foreach (var b in self.gameObject.GetComponents<MonoBehaviour>()) Call(b, message, other);
        }

        // Calls a method by name, private ones too, as Unity does; a script's exception is logged
        // and the frame goes on.
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            try
            {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
