// Stand-in for the Unity engine (UnityEngine), which is not on these machines: objects, components,
// transforms, Instantiate and Destroy, and the small services the scripts call. Engine.cs holds the
// frame loop and the host's side.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only the bool conversion treats a destroyed object as none: no == operator is declared here,
    /// so comparing to null tests the reference alone, unlike Unity, where a destroyed object also
    /// equals null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object is false, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Clones the original's whole object tree, names the copy "X(Clone)" and places it at the root.
        // References inside the tree point at the copies, as Unity's clone does.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<Component> clones = map.Values.OfType<Component>().Where(c => c is not Transform).ToList();
            foreach (Component clone in clones)
                for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out Object mapped))
                            field.SetValue(clone, mapped);
            clones.ForEach(Engine.Wake);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                // A memberwise copy shares any array or list field with the original, whereas
                // Unity's clone gets its own copy of serialized collections.
                var clone = (Component)component.MemberwiseClone();
                clone.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // Removes a component alone, or a whole object, at the end of the frame t seconds from now.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
                Engine.destroys.Add((Engine.time + t, obj));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no Awake, OnEnable or OnDisable is sent, as Unity would send on
        /// activation or deactivation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() where T : class => transform.GetComponent<T>();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : class => transform.GetComponentInChildren<T>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        // A subclass matches, as in Unity.
        public T GetComponent<T>() where T : class => gameObject.components.OfType<T>().FirstOrDefault();

        // This object first, then its children depth first; objects under an inactive parent (the
        // prefabs) are searched too.
        public T GetComponentInChildren<T>() where T : class
        {
            // Unity's one-argument form skips inactive objects, unlike this search.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                found ??= child.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it sends no OnEnable or OnDisable, as Unity's property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            // Positions ignore scale, which this Transform does not have.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;

        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, and puts this last among the new parent's children.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }

    public enum KeyCode { C, I, O, P, V, X, Z }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.Down("<Keyboard>/" + key.ToString().ToLower());
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // Draws nothing: there is no renderer here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color black => new Color(0, 0, 0);
    }

    /// <summary>
    /// Made here with no arguments; Unity's Material constructors need a shader or another
    /// material.
    /// </summary>
    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class TrailRenderer : Renderer
    {
        // The trail is not drawn here: there is no renderer.
        public void AddPosition(Vector3 position) { }
    }

    public class Animator : Behaviour
    {
        // No animation runs here; the trigger is printed instead.
        public void SetTrigger(string name) => Console.WriteLine("Animator " + gameObject.name + ": " + name);
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
    }
}
