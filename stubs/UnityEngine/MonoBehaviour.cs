// Part of the stand-in for the Unity engine: MonoBehaviour, the base of game scripts. Its
// messages (Awake, OnEnable, Start, Update...) are called by reflection from the player loop;
// it also starts coroutines and delayed calls (Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the player loop.
        internal bool awoken;
        internal bool started;
        internal bool live;   // OnEnable sent and OnDisable not sent since

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, Messages.NoArgument); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.FindMethod(GetType(), methodName, value);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such coroutine on " + GetType().Name);
                return null;
            }
            var routine = (IEnumerator)Messages.Invoke(this, method, value);
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.methodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }

        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }

        public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

        // ---- delayed calls ----

        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Invokes.Cancel(this, null); }

        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

        public bool IsInvoking() { return Invokes.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }
    }
}
