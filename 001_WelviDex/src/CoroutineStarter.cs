using UnityEngine;

/// <summary>
/// This is used in order to start a coroutine outside of a class that
/// is a behaviour/part of a game-object. That way, only the coroutines have to be defined,
/// of which many can be started through this component.
/// </summary>
public class CoroutineStarter : MonoBehaviour
{
}
