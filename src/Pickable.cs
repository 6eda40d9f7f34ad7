using UnityEngine;

/// <summary>
/// Empty component; no script refers to it.
/// </summary>
public class Pickable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
