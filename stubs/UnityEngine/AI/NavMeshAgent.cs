// Stand-in for Unity's NavMeshAgent: with no navigation mesh, each frame it moves its object in
// a straight line toward its destination at speed units a second; Stop halts it until Resume.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;

        Vector3 target;
        bool moving;
        bool stopped;

        public Vector3 destination
        {
            get { return target; }
            set
            {
                target = value;
                moving = true;
            }
        }

        public void Stop()
        {
            stopped = true;
        }

        public void Resume()
        {
            stopped = false;
        }

        void Update()
        {
            Vector3 way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (moving && !stopped)
            {
                transform.position = way.magnitude <= step ? target : transform.position + way * (step / way.magnitude);
            }
        }
    }
}
