/*
 * Animates a tutorial finger that taps and pulls up in a loop. After animPlayTime, it shows the
 * second sprite, spawns a 0.3-scale toolAdded effect, and plays the animation. Each loop then
 * waits upTime and resets, waits delay and plays a 0.05-second tap, then after 1 second plays
 * again with the second sprite and a new effect. One loop takes upTime plus delay plus 1.05
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LMTutorScript : MonoBehaviour
{
    public GameObject toolAdded;
    /// <summary>
    /// Needs at least two sprites: index 0 for the idle pose and index 1 for the active pose.
    /// </summary>
    public Sprite[] fingState;
    [SerializeField]
    public float upTime, animPlayTime, delay;
    public Camera ortCam;
    void Start()
    {
        StartCoroutine(fingStateUpd());
    }

    IEnumerator fingStateUpd()
    {
        yield return new WaitForSeconds(animPlayTime);
        GetComponent<Image>().sprite = fingState[1];

        GameObject particle = Instantiate(toolAdded, transform.position, Quaternion.identity);
        particle.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        GetComponent<Animation>().Play();

        while (true)
        {
            yield return new WaitForSeconds(upTime);
            GetComponent<Image>().sprite = fingState[0];
            GetComponent<Animation>().Stop();

            yield return new WaitForSeconds(delay);
            GetComponent<Animation>().Play();
            yield return new WaitForSeconds(0.05f);
            GetComponent<Animation>().Stop();
            GetComponent<Image>().sprite = fingState[0];

            yield return new WaitForSeconds(1);
            GetComponent<Animation>().Play();
            GetComponent<Image>().sprite = fingState[1];

            particle = Instantiate(toolAdded, transform.position, Quaternion.identity);
            particle.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
    }
}
