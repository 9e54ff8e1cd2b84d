// Stand-in for the Unity engine (UnityEngine), which is not to be had here and is not rebuilt: only
// the members that the game's scripts, the example host and the tests call, with Unity's names, and
// just enough behaviour for the game to run. Engine is the stand-in's own: the scene's objects, the
// frame loop and the input that the host hands in.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public enum KeyCode { Escape }

    public enum FilterMode { Point }

    public class Object
    {
        public string name;

        /// <summary>
        /// Removal here is immediate, while Unity delays actual destruction until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// Only this object is marked, so a scene load still removes its children, while Unity
        /// keeps the whole hierarchy. A component passed here throws an invalid cast, whereas Unity
        /// applies the call to the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // Copies the object and its children into the scene; fields that point inside the copy point to the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, null, copies);
            foreach (Object copied in copies.Values)
            {
                if (!(copied is Component component)) continue;
                for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object[] array)
                        {
                            array = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                if (array[i] != null && copies.ContainsKey(array[i])) array[i] = copies[array[i]];
                            }
                            field.SetValue(component, array);
                        }
                        else if (value is Object target && copies.ContainsKey(target))
                        {
                            field.SetValue(component, copies[target]);
                        }
                    }
                }
            }
            // The rotation argument is ignored in this stub, unlike Unity, which gives the copy
            // that rotation.
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        public bool inScene = true;
        public bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity, which calls them on the
            // object's behaviours when it is activated or deactivated.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and OnEnable are never called in this stub, while Unity calls them as a
            // component is added to an active object.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.Find(c => c is T) as T;
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type || c.GetType().BaseType.Name == type);
        }

        public static GameObject Find(string name)
        {
            // The whole name must match here, while Unity also accepts a path of names separated
            // by slashes.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                // A null parent throws here, while Unity accepts null to detach the transform. The
                // old parent's children list also keeps this transform, whereas Unity removes it
                // from there.
                value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Parent rotation and localScale are not applied, so a child of a scaled or rotated
            // parent sits elsewhere than in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, routine = Call(methodName), at = Time.time + time });
        }

        IEnumerator Call(string methodName)
        {
            Engine.Send(this, methodName);
            yield break;
        }

        public void StartCoroutine(string methodName)
        {
            Engine.Routine routine = new Engine.Routine { owner = this, routine = (IEnumerator)Engine.Send(this, methodName) };
            Engine.routines.Add(routine);
            Engine.Step(routine);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        float unit { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The collider whose box holds the point, the last made on top.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject o in Engine.objects)
            {
                Collider2D collider = o.GetComponent<Collider2D>();
                if (collider == null || !o.activeInHierarchy) continue;
                Vector3 p = o.transform.position;
                // Each collider is a box of its size centred on the object's position. The
                // transform's scale, the direction and the collider's enabled flag are ignored,
                // whereas Unity scales the box and skips disabled colliders.
                if (System.Math.Abs(origin.x - p.x) <= collider.size.x / 2f && System.Math.Abs(origin.y - p.y) <= collider.size.y / 2f)
                {
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.ContainsKey(name) && parameters[name]; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        /// <summary>
        /// No sound is played, and the clip name is printed even when mute is set.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { System.Console.WriteLine("Sound: " + clip.name); }
    }

    public class Texture2D : Object
    {
        public FilterMode filterMode;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Bounds bounds;
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed in this stub, while Unity reports the actual screen.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(string name) { Engine.loading = name; }

        public static void LoadLevelAsync(string name) { Engine.loading = name; }

        public static void Quit() { Engine.quit = true; }

        /// <summary>
        /// The address is printed instead of opened.
        /// </summary>
        public static void OpenURL(string url) { System.Console.WriteLine("Open URL: " + url); }
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run, unlike Unity, which writes them to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) { return ints.ContainsKey(key) ? ints[key] : defaultValue; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Engine
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float at;
            public bool done;
        }

        // The scenes in build order, each with what builds it.
        public static (string name, System.Action build)[] scenes;
        public static List<GameObject> objects = new List<GameObject>();
        public static string loading;
        public static bool quit;
        internal static List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        // The key is down in the next frame.
        public static void Press(KeyCode key) { keys.Add(key); }

        // Takes an object the host makes out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(GameObject gameObject)
        {
            Remove(gameObject);
            return gameObject;
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.inScene = false;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static object Send(Component target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(target, null);
        }

        internal static void Step(Routine routine)
        {
            if (!routine.routine.MoveNext())
            {
                routine.done = true;
                return;
            }
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            // A yield of anything but WaitForSeconds makes the routine due at once. A routine
            // started in a Start or an Update is then stepped again later in the same frame, while
            // Unity resumes it on the next frame.
            routine.at = Time.time + (wait == null ? 0f : wait.seconds);
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour b && b.enabled) live.Add(b);
                }
            }
            return live;
        }

        // A scene asked for in a frame is loaded before the next frame's Start calls.
        public static void Frame(float deltaTime)
        {
            if (loading != null)
            {
                int level = System.Array.FindIndex(scenes, s => s.name == loading);
                loading = null;
                foreach (GameObject o in objects.ToArray())
                {
                    if (!o.kept) Remove(o);
                }
                Application.loadedLevel = level;
                scenes[level].build();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Live();
            // What a Start makes is started in the same frame.
            while (live.Exists(b => !b.started))
            {
                foreach (MonoBehaviour b in live)
                {
                    if (!b.started && b.gameObject.inScene)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
                live = Live();
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.gameObject.inScene) Send(b, "Update");
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.done && r.owner.gameObject.inScene && Time.time >= r.at) Step(r);
            }
            routines.RemoveAll(r => r.done || !r.owner.gameObject.inScene);
            keys.Clear();
        }

        // A touch at a screen pixel: OnMouseDown, then OnMouseUp, on the object whose collider is under it.
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Collider2D collider = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero).collider;
            if (collider == null) return;
            foreach (Component c in collider.gameObject.components.ToArray())
            {
                Send(c, "OnMouseDown");
            }
            foreach (Component c in collider.gameObject.components.ToArray())
            {
                Send(c, "OnMouseUp");
            }
        }
    }
}
