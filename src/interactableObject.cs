/*
 * A plain abstract class, not a component, that declares interact taking the type of the carried
 * item.
 */
using UnityEngine;

abstract class interactableObject
{
    abstract public void interact(ItemType type);
}
