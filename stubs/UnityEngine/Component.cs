// Stand-in for Unity's Component, Behaviour and MonoBehaviour: owner object access, enabled (OnEnable/OnDisable), coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject engGo;
        internal bool engAwoken, engStarted;
        internal virtual bool engOn => true;

        public GameObject gameObject => engGo;
        public Transform transform => engGo.engTransform;
        public string tag { get => engGo.tag; set => engGo.tag = value; }
        public override string name
        {
            get => engGo is null ? base.name : engGo.name;
            set { if (engGo is null) base.name = value; else engGo.name = value; }
        }

        public T GetComponent<T>() => engGo.GetComponent<T>();
        public T GetComponentInChildren<T>() => engGo.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => engGo.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => engGo.GetComponentsInChildren<T>(false);
        public T GetComponentInParent<T>() => engGo.GetComponentInParent<T>();

        public void SendMessage(string methodName) => engGo.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => engGo.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName) => engGo.Send(methodName, null, false, SendMessageOptions.RequireReceiver, true);
    }

    public class Behaviour : Component
    {
        internal bool engEnabled = true;
        internal override bool engOn => engEnabled;

        public bool enabled
        {
            get => engEnabled;
            set
            {
                if (engEnabled == value) return;
                engEnabled = value;
                if (engAwoken && !engDestroyed && engGo.engScene && engGo.activeInHierarchy)
                    EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);
        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
    }
}
