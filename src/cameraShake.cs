/*
 * For the given number of seconds, sets the object's Z roll each frame to a random angle between
 * -1 and 1 degrees, keeping X and Y, and then restores the rotation saved at the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cameraShake : MonoBehaviour
{
    public IEnumerator camShake(float duration)
    {
        Quaternion myRot = transform.rotation;

        float elapsed = 0;
        while (elapsed < duration)
        {
            //shake rot
            float rotZ = Random.Range(-1f, 1f);

            

            // Lerp with t = 1 returns the target itself, so each frame jumps straight to the new
            // angle instead of blending.
            transform.rotation = Quaternion.Lerp(transform.rotation,
                Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, rotZ), 1f);

            
            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.rotation = myRot;
    }
}
