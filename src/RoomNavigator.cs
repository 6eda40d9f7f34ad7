using UnityEngine;

/// <summary>
/// Holds one room reference; no script reads it.
/// </summary>
public class RoomNavigator : MonoBehaviour
{
    public GameObject currentRoom;
}
