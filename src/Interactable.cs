/*
 * Defines the base class for objects that a swing hits, plus a vase-count puzzle. A hit with the
 * bare hand shows the puzzle canvas. Submitting the right choice in all three dropdowns hides the
 * closed door, shows the open one and plays the chime.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class InteractObj : MonoBehaviour
{
    public abstract void interact(ItemType type);
}

public class Interactable : InteractObj
{


    public Canvas canvas;
    public Dropdown blueDropdown;
    public Dropdown redDropdown;
    public Dropdown yellowDropdown;
    public Button submitPuzzle;
    public int blueVases = 2;
    public int redVases = 2;
    public int yellowVases = 2;
    public GameObject closedDoor;
    public GameObject openDoor;

    void Start()
    {
        canvas.enabled = false;
        closedDoor.SetActive(true);
        openDoor.SetActive(false);

        submitPuzzle.onClick.AddListener(ButtonClicked);
    }

    public override void interact(ItemType type)
    {
        if (type == ItemType.Hand)
        {
            canvas.enabled = true;
        }
    }
    /// <summary>
    /// Any collider that leaves this trigger hides the panel, not just the player.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        canvas.enabled = false;
    }

    private void ButtonClicked()
    {
        // A Dropdown's value is the index of the chosen option, so with the defaults of 2 the
        // third option must be picked in each list.
        if(blueDropdown.value == blueVases && redDropdown.value == redVases && yellowDropdown.value == yellowVases)
        {
            closedDoor.SetActive(false);
            openDoor.SetActive(true);
            SoundManagerScript.PlaySound("tlim");
        }
    }
}
