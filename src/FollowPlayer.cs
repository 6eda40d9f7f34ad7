/*
 * Moves this object after the player in LateUpdate, which runs after the player has moved, using
 * this object's own starting position as a fixed offset from the player.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;

    private Vector3 offset;

    void Start()
    {
        offset = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
