// Stands in for the Unity engine: only what the game's scripts and example/ call, and the engine's
// loop. Nothing is drawn; rotation is not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class Sprite { }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Both fields can be written here, and deltaTime is a fixed step; in Unity they are read-only
    /// and deltaTime varies by frame.
    /// </summary>
    public static class Time { public static float deltaTime = 0.02f, time; }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Kept in memory for as long as the program runs.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public class GameObject
    {
        /// <summary>
        /// Any tag string is accepted here; Unity throws when a tag not defined in the project is
        /// assigned.
        /// </summary>
        public string name, tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new();
        public bool activeSelf { get; private set; } = true;
        internal bool live => activeSelf && (transform.parent == null || transform.parent.gameObject.live);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag in this stub; Unity also runs OnEnable on activation, and Awake when
        /// an object first becomes active.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            components.Add(new T { gameObject = this });
            return (T)components[^1];
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        internal Component copy(GameObject to) { Component component = (Component)MemberwiseClone(); component.gameObject = to; return component; }
    }

    // A child keeps its position relative to its parent.
    public class Transform : Component
    {
        /// <summary>
        /// A plain field here, so assigning it keeps localPosition and moves the world position;
        /// Unity's setter keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        Transform[] children => SceneManager.objects.Select(o => o.transform).Where(t => t.parent == this).ToArray();
        public int childCount => children.Length;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;
        public void LookAt(Transform target) { }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
        public static T FindObjectOfType<T>() => SceneManager.live<T>().FirstOrDefault();
        public static void Destroy(GameObject target) => SceneManager.destroyed.Add(target);
        public void StartCoroutine(IEnumerator routine) => SceneManager.resume(routine);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The copy keeps the original's name here, where Unity appends (Clone), and children
            // are not copied, unlike Unity.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => c.copy(copy)));
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            return copy;
        }
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    // The speaker's stand-in: prints the name of the sound it plays.
    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Console.WriteLine("♪ " + name); }
    }

    // Every collider is a ball of radius 0.5.
    public class Collider : Component { public bool isTrigger; }
    public class Collision { public GameObject gameObject; }
}

namespace UnityEngine.UI
{
    public class Image : Component { public float fillAmount = 1; }
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        // The host's builders of each scene, by build index.
        public static List<Action> scenes = new();
        internal static List<GameObject> objects = new(), destroyed = new();
        static List<(IEnumerator routine, float at)> routines = new();
        static HashSet<(Collider, Collider)> touching = new();
        static int active, next = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
        internal static T[] live<T>() => objects.Where(o => o.live).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void resume(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // Runs one frame: Start, Update, the coroutines that are due, the colliders that start to
        // touch, then the destroys and the scene load asked for during the frame.
        public static void frame()
        {
            Time.time += Time.deltaTime;
            MonoBehaviour[] scripts = live<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts) call(script, "Update");
            foreach (var due in routines.Where(r => r.at <= Time.time).ToArray())
            {
                routines.Remove(due);
                resume(due.routine);
            }
            collide();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (next >= 0) load();
        }

        static void load()
        {
            active = next;
            next = -1;
            objects = new();
            routines.Clear();
            scenes[active]();
            foreach (MonoBehaviour script in live<MonoBehaviour>()) call(script, "Awake");
        }

        static void collide()
        {
            Collider[] colliders = live<Collider>();
            HashSet<(Collider, Collider)> now = new();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) > 1) continue;
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    enter(colliders[i], colliders[j]);
                    enter(colliders[j], colliders[i]);
                }
            }
            touching = now;
        }

        static void enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>())
            {
                // Unity sends these messages only when one of the two objects has a Rigidbody;
                // this stub needs none.
                if (self.isTrigger || other.isTrigger) call(script, "OnTriggerEnter", other);
                else call(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
            }
        }

        static void call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}
