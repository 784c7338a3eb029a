// A stand-in for the Unity engine, written from the calls in src/: objects, a scene, input,
// a plain 2D physics step and one frame loop. Text goes to standard output in place of a screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion { }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode { A, D, Space, Return }
    public enum ForceMode2D { Impulse }

    public static class Mathf {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time {
        /// <summary>
        /// Every frame lasts a fixed 0.02 s in this stub, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Screen {
        public const int width = 800, height = 600;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Destroy casts to GameObject, so destroying a component fails in this stub, whereas Unity
    /// removes just that component.
    /// </summary>
    public class Object {
        public virtual string name { get; set; }
        /// <summary>
        /// Only a null reference tests false here; in Unity a destroyed object also tests false,
        /// but a destroyed GameObject in this stub stays true.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object o) => GameObject.doomed.Add((GameObject)o);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = rotation;
            // Components are copied field by field, so their references still point at the
            // original's objects, whereas Unity redirects references within the copied object to
            // the copy.
            foreach (var c in source.components) copy.components.Add(c.CopyFor(copy));
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.scene.SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
    }

    public class GameObject : Object {
        // The live objects of the loaded scene, and those that go at the end of this frame.
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform = new Transform();

        // A prefab is made outside the scene and only copied into it.
        public GameObject(string name, bool prefab = false) {
            this.name = name;
            if (!prefab) scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

        internal void Send(string message, params object[] args) {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) script.Send(message, args);
        }
    }

    public class Transform {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        // A child follows its parent, its offset mirrored by the parent's x scale.
        public Vector3 position {
            get => parent == null ? localPosition
                : parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y, localPosition.z);
            set => localPosition = value;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyFor(GameObject owner) {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        // Messages reach private methods by name, as the engine's do.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Animator : Component {
        // Nothing is drawn here, so animation parameters have no effect.
        public void SetFloat(string name, float value) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public AudioClip clip;
        /// <summary>
        /// Nothing is heard; the clip's name is written to standard output instead.
        /// </summary>
        public void Play() => Debug.Log("Playing " + clip.name);
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>
        /// The force goes straight into velocity, ignoring mass and the mode, whereas Unity divides
        /// an impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Touches(Collider2D other) {
            Vector2 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public static class Physics2D {
        const float gravity = 9.81f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) {
            foreach (var g in GameObject.scene) {
                var c = g.GetComponent<Collider2D>();
                if (c == null || (layerMask.value & 1 << g.layer) == 0) continue;
                Vector2 centre = g.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - c.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - c.size.y / 2, 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        // Bodies move by their velocity and gravity; a falling body stops on a solid collider
        // that has no body. Each new overlap then sends its message to both objects.
        internal static void Step() {
            var colliders = GameObject.scene.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
            foreach (var g in GameObject.scene) {
                var body = g.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                body.velocity.y -= gravity * body.gravityScale * Time.deltaTime;
                g.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
                var own = g.GetComponent<Collider2D>();
                if (own == null || own.isTrigger || body.velocity.y > 0) continue;
                foreach (var floor in colliders)
                    if (!floor.isTrigger && floor.GetComponent<Rigidbody2D>() == null && own.Touches(floor)) {
                        var p = g.transform.position;
                        g.transform.position = new Vector3(p.x, floor.transform.position.y + (floor.size.y + own.size.y) / 2, p.z);
                        body.velocity.y = 0;
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++) {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!a.Touches(b)) continue;
                    now.Add((a, b));
                    // Pairs are reported even when neither side has a Rigidbody2D, and no exit
                    // messages follow, whereas Unity needs a body on at least one side and sends
                    // exit messages when they part.
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    } else {
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }
    }

    public static class Input {
        // Set by the start for each frame: the keys held, and where a click lands (GUI pixels).
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector2? click;
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !before.Contains(key);
        /// <summary>
        /// The axis name is ignored and the value snaps to -1, 0 or 1 from A and D alone, unlike
        /// Unity, whose named axes come from input settings and ease toward their target.
        /// </summary>
        public static float GetAxis(string axis) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);

        internal static void EndFrame() {
            before = new HashSet<KeyCode>(keys);
            click = null;
        }
    }

    public static class GUI {
        public static bool Button(Rect position, string text) => Input.click is Vector2 p && position.Contains(p);
    }

    public static class Application {
        // Handed in by the start: the scene list, and what lays out a scene by its name.
        public static string[] scenes;
        public static Action<string> builder;
        public static string loadedLevelName;
        public static int loadedLevel;
        static string pending;

        public static void LoadLevel(string name) => pending = name;
        public static void LoadLevel(int index) => pending = scenes[index];

        public static void Frame() {
            if (pending != null) {
                GameObject.scene.Clear();
                loadedLevelName = pending;
                loadedLevel = Array.IndexOf(scenes, pending);
                pending = null;
                builder(loadedLevelName);
            }
            var objects = GameObject.scene.ToArray();
            foreach (var script in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => !s.started).ToArray()) {
                script.started = true;
                script.Send("Start");
            }
            foreach (var g in objects) g.Send("Update");
            Physics2D.Step();
            foreach (var g in objects) g.Send("OnGUI");
            foreach (var g in GameObject.doomed) GameObject.scene.Remove(g);
            GameObject.doomed.Clear();
            Input.EndFrame();
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        string shown;

        // Writes the text when it changes, in place of drawing it.
        public string text {
            get => shown;
            set {
                if (value != shown) Debug.Log(name + ": " + value);
                shown = value;
            }
        }
    }
}
