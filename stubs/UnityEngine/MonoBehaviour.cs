// Stand-in for the Unity engine (UnityEngine): not Unity's code, only what the game's scripts use.
namespace UnityEngine
{
    public class Object
    {
    }

    public class Component : Object
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
