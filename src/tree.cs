/*
 * A tree that an axe swing fells. Start hides the stump. A hit with the axe shows the stump, makes
 * its collider solid and sets the move flag. After that, every frame eases the tree's position and
 * rotation toward the fixed target values.
 */
using UnityEngine;

public class tree : InteractObj
{
	public GameObject stump;
	bool move = false;
	public Vector3 finalposition = new Vector3(5.91f, 7.95f, 112.9f);
	public Vector3 finalRotation = new Vector3(0, -181.194f, 48.207f);

	public override void interact(ItemType type)
	{
		if (type == ItemType.Axe)
		{
			stump.SetActive(true);
			stump.GetComponent<Collider>().isTrigger = false;
			move = true;
		}

	}
	// Start is called before the first frame update
	void Start()
	{
		stump.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if(move)
        {
			if (transform.localEulerAngles != finalRotation)
			{
				// Each frame moves a Time.deltaTime fraction of the remaining gap, about 1/60 at
				// 60 fps, so the movement slows as it closes in and approaches the target ever
				// more slowly.
				var rotationx = Mathf.LerpAngle(transform.eulerAngles.x, finalRotation.x, Time.deltaTime);
				var rotationy = Mathf.LerpAngle(transform.eulerAngles.y, finalRotation.y, Time.deltaTime);
				var rotationz = Mathf.LerpAngle(transform.eulerAngles.z, finalRotation.z, Time.deltaTime);

				var positionx = Mathf.Lerp(transform.position.x, finalposition.x, Time.deltaTime);
				var positiony = Mathf.Lerp(transform.position.y, finalposition.y, Time.deltaTime);
				var positionz = Mathf.Lerp(transform.position.z, finalposition.z, Time.deltaTime);

				// The new position is built from world-space values but written as the local
				// position; these match only when the tree has no parent or a parent with an
				// identity transform.
				transform.localPosition = new Vector3(positionx, positiony, positionz);
				transform.localEulerAngles = new Vector3(rotationx, rotationy, rotationz);
			}
		}



	}
}
