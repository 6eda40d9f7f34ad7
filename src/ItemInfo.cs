/*
 * Lists the kinds of item a swing can carry, and holds each item's offset and rotation for placing
 * it in the hand.
 */
using UnityEngine;

[System.Serializable]
public enum ItemType {
    Hand,
    Shovel,
    Axe,
    Apple
}
public class ItemInfo : MonoBehaviour
{
    public Vector3 pickOffset; 
    public Vector3 pickRotation;
    public ItemType itemType;
}
