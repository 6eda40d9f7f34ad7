/*
 * A dig spot. Its vase is hidden until a shovel swing hits the pile, which shows the vase, hides
 * the pile and plays the digging sound.
 */
using UnityEngine;

public class dirtPile : InteractObj
{
	public GameObject vase;

	void Start()
	{
		vase.SetActive(false);
	}

	public override void interact(ItemType type)
	{
		if(type == ItemType.Shovel)
        {
            vase.SetActive(true);
            vase.GetComponent<Collider>().isTrigger = false;
			gameObject.SetActive(false);
			SoundManagerScript.PlaySound("digDirt");
		}
		
	}
}
