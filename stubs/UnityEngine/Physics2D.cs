// Stand-in for the Unity engine: the 2D physics types the level's collision callbacks take.
// Physics is not simulated: whoever plays the engine's part (a test) calls OnTriggerEnter2D,
// OnTriggerExit2D and OnCollisionEnter2D/OnCollisionExit2D itself.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// Contacts are not simulated, so a collision carries nothing.
    /// </summary>
    public class Collision2D
    {
    }
}
