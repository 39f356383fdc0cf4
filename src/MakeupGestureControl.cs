using UnityEngine;

/// <summary>
/// The hand that shows how to turn and zoom the character; the first touch takes it away.
/// </summary>
public class MakeupGestureControl : MonoBehaviour
{
}
