// Stand-in for the Unity engine: UnityEngine.Events, the delegates and the event that buttons invoke.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        /// <summary>
        /// Runs only AddListener calls; Unity also runs Inspector-set persistent listeners.
        /// </summary>
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }
}
