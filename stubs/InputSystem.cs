// Stand-in for Unity's Input System package (UnityEngine.InputSystem): action maps and actions made
// in code, bound by control path (such as "<Keyboard>/w" or "<Mouse>/delta") to the one keyboard and
// mouse state that the host sets through Engine.
namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name) { }

        public InputAction this[string actionName] => actions.First(action => action.name == actionName);

        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction(name);
            if (binding != null)
                action.paths.Add(binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(action => { Engine.actions.Remove(action); Engine.actions.Add(action); });
        public void Disable() => actions.ForEach(action => Engine.actions.Remove(action));
    }

    public class InputAction
    {
        internal readonly string name;
        internal readonly List<string> paths = new List<string>();
        readonly Dictionary<string, string> parts = new Dictionary<string, string>();

        public InputAction(string name) => this.name = name;

        public struct CallbackContext { }

        // Fire when a bound button goes down, and up, on an enabled action.
        public event Action<CallbackContext> performed, canceled;

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        // The mouse delta, or a 2DVector composite's value from its Up, Down, Left and Right parts.
        public T ReadValue<T>() where T : struct
        {
            Vector2 value = paths.Contains("<Mouse>/delta") ? Engine.mouseDelta
                : parts.Count == 0 ? default : new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down"));
            return (T)(object)value;
        }

        float Part(string part) => Engine.Held(parts[part]) ? 1f : 0f;

        internal void Poll()
        {
            foreach (string path in paths)
            {
                if (Engine.Down(path))
                    Engine.Call(() => performed?.Invoke(default));
                if (Engine.Up(path))
                    Engine.Call(() => canceled?.Invoke(default));
            }
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action) => this.action = action;

            public CompositeSyntax With(string name, string binding)
            {
                action.parts[name] = binding;
                action.paths.Add(binding);
                return this;
            }
        }
    }
}
