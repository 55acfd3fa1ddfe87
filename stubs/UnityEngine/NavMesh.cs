// Stand-in for the Unity engine's NavMeshAgent and NavMeshObstacle: there is no navigation mesh,
// so an agent moves nothing, but both keep their settings and an agent its destination.
namespace UnityEngine
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float speed { get; set; } = 3.5f;
        public bool updateRotation { get; set; } = true;
        public Vector3 destination { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool carving { get; set; }
    }
}
