// Stand-in for the Unity engine's Rigidbody: a marker that an object takes part in the physics
// simulation, which does not run here.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
