using UnityEngine;

public class SwitchBetweenCameras : MonoBehaviour
{

    // Use this for initialization
    public Camera cam1;
    public Camera cam2;
    void Start()
    {
        // Exactly one camera starts enabled; each C press flips both, so one stays active.
        cam1.enabled = true;
        cam2.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            cam1.enabled = !cam1.enabled;
            cam2.enabled = !cam2.enabled;
        }
        // GetKey repeats while held; quitting has no effect in the editor.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
