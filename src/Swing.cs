using System.Collections.Generic;
using UnityEngine;

public class Swing : MonoBehaviour
{
    /// <summary>
    /// Tagged objects inside the swing reach; each needs an InteractObj when the swing ends.
    /// </summary>
    public List<Transform> objects = new List<Transform>();

    public Animator animator;

    public GameObject pickupObj;

    public PickupItems itemPickupScript;

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Interactible")
        {
            objects.Add(other.transform);
        }
    }

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "Interactible")
        {
            objects.Remove(other.transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A deactivated object sends no trigger exit, so it leaves the reach here.
        objects.RemoveAll(o => !o.gameObject.activeInHierarchy);
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            // Sets only the start flag; stopSwing clears it from an animation event.
            animator.SetBool("Swing", true);
        }
    }
}
