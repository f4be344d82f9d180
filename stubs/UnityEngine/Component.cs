// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the script base classes. World
// keeps which scripts had Awake, OnEnable and Start, and runs Invoke's delayed calls.
namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool enableSent;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            World.invokes.Add((Time.time + time, this, methodName));
        }
    }
}
