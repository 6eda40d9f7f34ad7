using UnityEngine;

public class FirstPersonView : MonoBehaviour
{
    public CharacterController player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Places the camera one unit up from the player on each world axis; the offset ignores the
        // player's facing.
        transform.position = new Vector3(player.transform.position.x + 1, player.transform.position.y + 1, player.transform.position.z + 1);
        transform.rotation = player.gameObject.transform.rotation;
    }
}
