// Stand-in for the Unity engine's Rigidbody: a marker that an object's colliders move with it, so
// that they send trigger events (Physics.SendTriggerEvents); nothing is simulated.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
