/*
 * When the object starts, sets its AudioSource volume from the saved soundsVolume; PlayerPrefs
 * returns 0 if the key is missing.
 */
using UnityEngine;

public class BallExpSound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.volume = PlayerPrefs.GetFloat("soundsVolume");
    }

}
