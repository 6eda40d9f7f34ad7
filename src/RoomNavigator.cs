using UnityEngine;

/// <summary>
/// Holds one room reference; no shown code reads it.
/// </summary>
public class RoomNavigator : MonoBehaviour
{
    public GameObject currentRoom;
}
