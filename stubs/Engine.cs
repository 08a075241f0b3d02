// Stand-in for the Unity engine's player loop, and the host's side of it: the objects in the scene,
// the frame loop at a fixed 0.02 s, and the one keyboard and mouse state that the host sets.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double due, Object obj)> destroys = new List<(double, Object)>();
        internal static readonly List<InputAction> actions = new List<InputAction>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<(double due, MonoBehaviour owner, IEnumerator routine)> routines = new List<(double, MonoBehaviour, IEnumerator)>();
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();
        static Vector2 nextDelta;
        static int frame;

        internal static double time => frame * (double)FrameTime;
        internal static Vector2 mouseDelta { get; private set; }

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null);

        // Empties the scene and the input state, for a new start.
        public static void Reset()
        {
            objects.Clear(); destroys.Clear(); actions.Clear(); components.Clear(); routines.Clear();
            held.Clear(); now.Clear(); before.Clear();
            nextDelta = default;
            frame = 0;
        }

        public static void Press(string path) => held.Add(path);
        public static void Release(string path) => held.Remove(path);

        // Mouse movement during the next frame.
        public static void Look(float dx, float dy) => nextDelta = new Vector2(dx, dy);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        internal static bool Down(string path) => now.Contains(path) && !before.Contains(path);
        internal static bool Up(string path) => before.Contains(path) && !now.Contains(path);
        internal static bool Held(string path) => now.Contains(path);

        internal static IEnumerable<BoxCollider> Colliders() =>
            components.OfType<BoxCollider>().Where(box => box.gameObject.activeInHierarchy);

        // Awake and OnEnable when a component comes into an active object.
        internal static void Wake(Component component)
        {
            components.Add(component);
            if (component.gameObject.activeInHierarchy)
            {
                Send(component, "Awake");
                if (Enabled(component))
                    Send(component, "OnEnable");
            }
        }

        // Runs a coroutine to its next yield, and has it resumed after the wait it yields.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Call(() => more = routine.MoveNext());
            if (more)
                routines.Add((time + (routine.Current is WaitForSeconds wait ? wait.seconds : FrameTime / 2), owner, routine));
        }

        static void Frame()
        {
            frame++;
            before = now;
            now = new HashSet<string>(held);
            mouseDelta = nextDelta;
            nextDelta = default;
            foreach (Component component in Live().Where(c => !c.started))
            {
                component.started = true;
                Send(component, "Start");
            }
            foreach (InputAction action in actions.ToList())
                action.Poll();
            // FixedUpdate runs once per frame here, just before Update, always with a 0.02 s step;
            // in Unity it runs on its own fixed timestep, zero or more times per frame.
            Each("FixedUpdate");
            Each("Update");
            // A coroutine stops here only when its owner is destroyed; Unity also stops it when
            // the owner's object is deactivated.
            foreach (var routine in Due(routines))
                if (routine.owner)
                    Resume(routine.owner, routine.routine);
            Each("LateUpdate");
            foreach (var destroy in Due(destroys))
                Kill(destroy.obj);
            components.RemoveAll(c => c.destroyed);
        }

        static List<T> Due<T>(List<T> list) where T : struct, ITuple
        {
            List<T> due = list.Where(entry => (double)entry[0] <= time + 1e-4).ToList();
            list.RemoveAll(due.Contains);
            return due;
        }

        static List<Component> Live() =>
            components.Where(c => c.gameObject.activeInHierarchy && Enabled(c)).ToList();

        static bool Enabled(Component component) => !(component is Behaviour behaviour) || behaviour.enabled;

        static void Each(string message)
        {
            foreach (Component component in Live())
                if (component.started)
                    Send(component, message);
        }

        static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                Call(() => method.Invoke(component, null));
        }

        // An exception is printed, as Unity's console would, and the frame goes on.
        internal static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception shown = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine(shown.GetType().Name + ": " + shown.Message);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent to what is removed here, unlike Unity, which calls
        /// OnDestroy on each destroyed script.
        /// </summary>
        static void Kill(Object obj)
        {
            if (!obj)
                return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            objects.Remove(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
        }
    }
}
