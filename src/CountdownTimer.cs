/*
 * Keeps a respawn pose for the player. Start saves the player's starting position and rotation,
 * UpdateCheckpoint replaces only the position, and pressing R puts the player back at that pose.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : MonoBehaviour
{
    private Vector3 lastCheckpoint;
    private Quaternion lastRotation;
    public Text text;
    public CharacterController player;
    void Start()
    {
        lastCheckpoint = player.transform.position;
        lastRotation = player.transform.rotation;
    }

    void ResetCharacter()
    {
        // The controller is switched off around the teleport because an enabled
        // CharacterController can override a direct change to the transform.
        player.enabled = false;
        player.transform.SetPositionAndRotation(lastCheckpoint,lastRotation);
        player.enabled = true;
    }

    public void UpdateCheckpoint(Vector3 newCheckpoint)
    {
        lastCheckpoint = newCheckpoint;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetCharacter();
        }
    }
}
