/*
 * Aims the cloud's first child, a lightning effect, at the player as the cloud spawns, then turns
 * it on with a sound one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudTrap : MonoBehaviour
{
    private Transform ballon;
    private Transform lighting;
    private AudioSource attackAudio;
    private Vector3 lightingDir;
    // Start is called before the first frame update
    void Start()
    {
        attackAudio = this.GetComponent<AudioSource>();
        attackAudio.volume = PlayerPrefs.GetFloat("soundsVolume");

        lighting = transform.GetChild(0);
        ballon = GameObject.FindGameObjectWithTag("Player").transform;
        // The aim uses the player's position at spawn and is never updated.
        lightingDir = ballon.position - lighting.position;
        lighting.rotation = Quaternion.LookRotation(lightingDir, Vector3.up);
        StartCoroutine(LightingAttack());
    }    

    IEnumerator LightingAttack()
    {
        yield return new WaitForSeconds(1);
        // The child presumably starts inactive, so enabling it here begins the strike.
        lighting.gameObject.SetActive(true);
        attackAudio.Play();
    }

   
}
