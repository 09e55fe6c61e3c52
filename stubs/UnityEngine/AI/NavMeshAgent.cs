// Stand-in for UnityEngine.AI: the agent walks in a straight line toward its destination; the mesh answers the point it is given.
using System.Linq;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>
        /// Always reports a hit at the given point itself and ignores maxDistance and areaMask;
        /// Unity's returns the nearest point on the baked mesh, or false when none lies within
        /// maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        bool hasDest;
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => dest; set => SetDestination(value); }
        public float remainingDistance => hasDest ? Vector3.Distance(transform.position, dest) : 0f;
        public bool SetDestination(Vector3 target) { dest = target; hasDest = true; return true; }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasDest = false; return true; }

        /// <summary>
        /// The agent moves in a straight line and turns at once here, with acceleration and
        /// angularSpeed ignored; Unity's agent follows a path over the mesh.
        /// </summary>
        void Step(float dt)
        {
            velocity = Vector3.zero;
            if (!hasDest || isStopped) return;
            var to = dest - transform.position;
            if (to.magnitude <= 1e-4f) return;
            var move = Vector3.MoveTowards(transform.position, dest, speed * dt) - transform.position;
            if (new Vector3(to.x, 0, to.z).sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
            transform.position += move;
            velocity = dt > 0 ? move / dt : Vector3.zero;
        }

        static NavMeshAgent()
        {
            Host.FrameStep += dt => { foreach (var a in Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.enabled)) a.Step(dt); };
        }
    }
}
