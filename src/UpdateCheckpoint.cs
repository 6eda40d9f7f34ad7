/*
 * On any trigger entry, sets the respawn position kept by the scene's CountdownTimer to this
 * object's position.
 */
using UnityEngine;

public class UpdateCheckpoint : MonoBehaviour
{
  
	private CountdownTimer timer;
	private bool checkpointReached;

	private void OnTriggerEnter(Collider other)
	{
		timer = FindObjectOfType<CountdownTimer>();
		timer.UpdateCheckpoint(transform.position);
		if (!checkpointReached)
		{
			checkpointReached = true;
		}

	}
}
