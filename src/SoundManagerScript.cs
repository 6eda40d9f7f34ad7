/*
 * Loads three clips from Resources in Start and plays them through one static AudioSource, so any
 * script can call PlaySound without holding a reference.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public static AudioClip playerWalkSound;
    public static AudioClip desenterrar;
    public static AudioClip tlimGoodJob;
    static AudioSource audioSrc;

    void Start()
    {
        playerWalkSound = Resources.Load<AudioClip>("walkGrass");
        desenterrar = Resources.Load<AudioClip>("digDirt");
        tlimGoodJob = Resources.Load<AudioClip>("tlim");

        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Requires this component's Start to have run, since that is where audioSrc is set. A name
    /// that matches none of the cases plays nothing.
    /// </summary>
    public static void PlaySound(string clip)
    {
        switch(clip)
        {
            case "walkGrass":
                audioSrc.PlayOneShot(playerWalkSound);
                break;
            case "digDirt":
                audioSrc.PlayOneShot(desenterrar);
                break;
            case "tlim":
                audioSrc.PlayOneShot(tlimGoodJob);
                break;
		}
    }
}
