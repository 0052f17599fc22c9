// Stand-in for UnityEngine.Events: UnityEvent with zero, one or two arguments. A listener whose target is a
// destroyed Object is not called, as the game's static events keep listeners of unloaded scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        private List<Delegate> calls = new List<Delegate>();

        protected void Add(Delegate call) { calls.Add(call); }
        protected void Remove(Delegate call) { calls.Remove(call); }
        protected IEnumerable<Delegate> Live() { return calls.ToList().Where(d => d.Target is not Object o || o); }
        public void RemoveAllListeners() { calls.Clear(); }

        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction call in Live()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Live()) call(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in Live()) call(arg0, arg1); }
    }
}
