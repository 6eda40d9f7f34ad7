/*
 * StartSwinging sets the Swinging flag. StopSwing clears both swing flags, then calls interact on
 * each transform in the Swing's reach list, passing the held item's type, or Hand when nothing is
 * held.
 */
using UnityEngine;

public class stopSwing : MonoBehaviour
{
    public Animator animator;

    public Swing swingScript;

    public void StopSwing()
    {
        animator.SetBool("Swing", false);
        animator.SetBool("Swinging", false);
        GameObject item = swingScript.itemPickupScript.itemInHand;
        ItemType itemType = ItemType.Hand;
        if (item != null)
        {
            itemType = item.GetComponent<ItemInfo>().itemType;
        }
        foreach (Transform target in swingScript.objects)
        {
            // Every target in the list must have an InteractObj component.
            target.GetComponent<InteractObj>().interact(itemType);
        }
    }

    public void StartSwinging()
    {
        animator.SetBool("Swinging", true);
    }
}
