/*
 * Sets the button sound volume from the saved soundsVolume setting at start.
 */
using UnityEngine;

public class LMGameUI : MonoBehaviour
{
    public AudioSource buttonsSource;
    public AudioClip[] clips;

    void Start()
    {
        buttonsSource.volume = PlayerPrefs.GetFloat("soundsVolume");
    }
}
