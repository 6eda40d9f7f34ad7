/*
 * Lets the player pick up and throw items tagged "Item" by pressing E. Trigger callbacks keep a
 * list of items within reach. Pressing E with an empty hand takes the earliest-entered item, turns
 * off its gravity and makes its collider a trigger. Pressing E while holding an item throws it
 * forward and upward and restores its physics. Every frame the held item is moved to the hand,
 * plus the offset and rotation from its ItemInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupItems : MonoBehaviour
{
    public GameObject itemInHand;
    private Transform player;

    public Transform hand;
    private List<GameObject> pickableObjects = new List<GameObject>();
    private Transform prevParent;

    // Start is called before the first frame update
    void Start()
    {
        // The throw uses the facing of the parent transform, so this component must sit on a child
        // of the player.
        player = transform.parent;
    }

    void OnTriggerEnter(Collider item)
    {

        if (item.gameObject.tag == "Item")
        {
            // List.Add accepts duplicates and Remove takes out only one copy, so an item that
            // enters twice needs two exits to leave the list.
            pickableObjects.Add(item.gameObject);
        }
    }

    void OnTriggerExit(Collider item)
    {
        if (item.gameObject.tag == "Item")
        {
            pickableObjects.Remove(item.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (itemInHand == null)
            {
                if(pickableObjects.Count == 0)
                {
                    return;
                }
                // Index 0 is the item that entered first among those still in reach.
                itemInHand = pickableObjects[0];

                prevParent = itemInHand.transform.parent;

                itemInHand.GetComponent<Rigidbody>().useGravity = false;
                // A trigger collider gets no collision response, so the carried item does not push
                // against the player or the scene.
                itemInHand.GetComponent<Collider>().isTrigger = true;
            }
            else if(itemInHand != null)
            {
                // This is an impulse, so its effect depends on mass. An item of mass 1 leaves at 5
                // units/s forward and 4 units/s up.
                itemInHand.GetComponent<Rigidbody>().AddForce(player.transform.forward * 5 + player.transform.up * 4, ForceMode.Impulse);

                itemInHand.GetComponent<Rigidbody>().useGravity = true;
                itemInHand.GetComponent<Collider>().isTrigger = false;

                itemInHand = null;
            }
        }

        if (itemInHand != null)
        {
            ItemInfo itemInfo = itemInHand.GetComponent<ItemInfo>();
            itemInHand.transform.position = hand.transform.position;
            itemInHand.transform.rotation = hand.transform.rotation;

            // The offset uses the hand's local axes: z is forward, x is right, y is up. For
            // example, (0, 0.2, 0.5) places the item 0.5 in front of the hand and 0.2 above it.
            itemInHand.transform.position += hand.transform.forward * itemInfo.pickOffset.z;
            itemInHand.transform.position += hand.transform.right * itemInfo.pickOffset.x;
            itemInHand.transform.position += hand.transform.up * itemInfo.pickOffset.y;

            // Rotate works in local space by default, so pickRotation, in Euler degrees, is
            // applied on top of the hand's rotation.
            itemInHand.transform.Rotate(itemInfo.pickRotation);
        }

    }
}
