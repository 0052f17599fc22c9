// Stand-in for UnityEngine.InputSystem: an action asset with maps and actions, their bindings' display
// strings, and the callback context that PlayerInput hands to the game's handlers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputActionAsset : ScriptableObject
    {
        private readonly List<InputActionMap> maps = new List<InputActionMap>();
        /// <summary>
        /// throwIfNotFound is ignored, so an unknown name always gives null. Unity's FindActionMap
        /// throws an ArgumentException when that flag is true and no map matches.
        /// </summary>
        public InputActionMap FindActionMap(string nameOrId, bool throwIfNotFound = false) { return maps.FirstOrDefault(m => m.name == nameOrId); }
        public InputActionMap AddActionMap(string name)
        {
            var map = new InputActionMap { name = name };
            maps.Add(map);
            return map;
        }
    }

    public sealed class InputActionMap
    {
        private readonly List<InputAction> actions = new List<InputAction>();
        public string name { get; internal set; }
        /// <summary>
        /// throwIfNotFound is ignored here too, so a missing action gives null even when the flag
        /// is true, where Unity's FindAction would throw.
        /// </summary>
        public InputAction FindAction(string nameOrId, bool throwIfNotFound = false) { return actions.FirstOrDefault(a => a.name == nameOrId); }
        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction { name = name, binding = binding };
            actions.Add(action);
            return action;
        }
    }

    public sealed class InputAction
    {
        public string name { get; internal set; }
        internal string binding;

        /// <summary>
        /// The control's short name, as Unity shows it: "E" for &lt;Keyboard&gt;/e, "LMB" for the left button.
        /// </summary>
        public string GetBindingDisplayString()
        {
            var control = binding.Substring(binding.LastIndexOf('/') + 1);
            if (control == "leftButton") return "LMB";
            if (control == "rightButton") return "RMB";
            return char.ToUpperInvariant(control[0]) + control.Substring(1);
        }

        public struct CallbackContext
        {
            private readonly InputActionPhase phase;
            private readonly object value;

            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool started { get { return phase == InputActionPhase.Started; } }
            public bool performed { get { return phase == InputActionPhase.Performed; } }
            public bool canceled { get { return phase == InputActionPhase.Canceled; } }
            /// <summary>
            /// A value of another type gives default(TValue) in this stub, unlike Unity, which
            /// throws an InvalidOperationException when the requested type does not match the
            /// control's value type.
            /// </summary>
            public TValue ReadValue<TValue>() where TValue : struct { return value is TValue v ? v : default; }
        }
    }
}
