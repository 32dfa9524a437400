/*
 * Makes a cloud bob along its local up axis and fire lightning on a fixed cycle. The cloud
 * reverses every 0.15 units, which at 0.25 units per second is 0.6 seconds a leg. The first child
 * is aimed at the second and switched on for 1.3 seconds with a sound, then off for 2 seconds,
 * after an initial one-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LMCloudTrap : MonoBehaviour
{
    Transform lighting, lightDir;
    AudioSource attackAudio;
    Vector3 lightingDir;    
    Vector3 tempPos;
    float moveSpeed, distance;

    void Start()
    {
        tempPos = transform.position;
        attackAudio = GetComponent<AudioSource>();
        attackAudio.volume = PlayerPrefs.GetFloat("soundsVolume");
        lighting = transform.GetChild(0);
        lightDir = transform.GetChild(1);
        // Direction from child 0 to child 1, used once so the lightning faces child 1.
        lightingDir = lightDir.position - lighting.position;
        lighting.rotation = Quaternion.LookRotation(lightingDir, Vector3.up);
        StartCoroutine(LightingAttack());
        distance = 0.15f;
        moveSpeed = 0.25f;
    }
    private void FixedUpdate()
    {
        transform.position += transform.up * moveSpeed * Time.fixedDeltaTime;
        if (Mathf.Abs(Vector3.Distance(transform.position, tempPos)) >= distance)
        {
            tempPos = transform.position;
            moveSpeed *= -1;
        }
    }

    IEnumerator LightingAttack()
    {        
        yield return new WaitForSeconds(1f);
        while (true)
        {
            lighting.gameObject.SetActive(true);
            attackAudio.Play();
            yield return new WaitForSeconds(1.3f);
            lighting.gameObject.SetActive(false);
            yield return new WaitForSeconds(2f);
        }
    }
}
