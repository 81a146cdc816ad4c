// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent ones (a target,
// a method name and an optional argument, as a scene or prefab file holds them).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
            public bool hasArgument;
        }

        List<PersistentCall> _persistent = new List<PersistentCall>();

        /// <summary>Stand-in only: what the editor does when a handler is set in the inspector.</summary>
        public void AddPersistentListener(UnityAction call) { AddPersistent(call, null, false); }

        public void AddPersistentListener<T>(UnityAction<T> call, T argument) { AddPersistent(call, argument, true); }

        void AddPersistent(Delegate call, object argument, bool hasArgument)
        {
            _persistent.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name, argument = argument, hasArgument = hasArgument });
        }

        protected void InvokePersistent(object[] dynamicArgs)
        {
            foreach (var p in _persistent.ToList())
            {
                if (p.target == null) continue;
                var m = Engine.FindMethod(p.target.GetType(), p.methodName);
                // The target method is found by name alone, and the first match is used. Unity's
                // persistent calls also match the stored argument type.
                m.Invoke(p.target, p.hasArgument ? new[] { p.argument } : m.GetParameters().Length == 0 ? null : dynamicArgs);
            }
        }

        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in _persistent)
                copy._persistent.Add(new PersistentCall
                {
                    target = (Object)Engine.Copy(p.target, map),
                    methodName = p.methodName,
                    argument = Engine.Copy(p.argument, map),
                    hasArgument = p.hasArgument
                });
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }

        public void RemoveListener(UnityAction call) { _calls.Remove(call); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (var c in _calls.ToList()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (var c in _calls.ToList()) c(arg0);
        }
    }
}
