// Stand-in for UnityEngine.Events: the UnityAction delegate and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        /// <summary>
        /// Removes one matching listener; Unity removes every matching one.
        /// </summary>
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public void Invoke() { foreach (UnityAction a in m_calls.ToArray()) a(); }
    }
}
