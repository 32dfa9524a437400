/*
 * Periodically fires a burst of needles from a spawn point. Start picks a random body color and
 * shares it with the first child. It also fixes a burst size of 2 to 5 needles for this launcher's
 * whole life. Every 3.5 seconds the coroutine spawns that many colored needles as children, plays
 * the sound, and launches each one. Each needle is destroyed 3 seconds later, so a burst is gone
 * before the next one starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LMNeedleEjectios : MonoBehaviour
{
    [SerializeField]
    public float  force;
    private int needleCountLimit;
    public GameObject needlePrefab;
    public Transform SpawnNeedles;
    int needleCount;
    public List<GameObject> needles;

    Color32[] colors = new Color32[]
    { new Color32(188, 190, 15, 255), new Color32(190, 127, 15, 255), new Color32(190, 93, 15, 255), new Color32(3, 178, 104, 255), new Color32(42, 174, 0, 255), new Color32(132, 174, 0, 255), Color.yellow};

    Color32[] NeedleColors = new Color32[]
    {new Color32(98, 255, 0, 255), new Color32(255, 52,0,255), new Color32(255,  107, 0, 255), new Color32(188, 255, 0, 255), new Color32(255, 0,  37, 255), Color.yellow };

    AudioSource ejSource;
    void Start()
    {
        ejSource = GetComponent<AudioSource>();
        // Plays at a quarter of the saved sound volume.
        ejSource.volume = PlayerPrefs.GetFloat("soundsVolume") * 0.25f;
        gameObject.GetComponent<Renderer>().material.color = colors[Random.Range(0, colors.Length)];
        transform.GetChild(0).GetComponent<Renderer>().material.color = gameObject.GetComponent<Renderer>().material.color;
        // Integer range with an exclusive maximum, so 2 to 5 needles.
        needleCountLimit = Random.Range(2, 6);
        StartCoroutine(Ejection());
    }

    IEnumerator Ejection()
    {        
        while (true)
        {
            needleCount = 0;
            // The list holds only the current burst, so indexing from 0 to the limit reaches
            // exactly the needles just spawned.
            needles.Clear();
            while (needleCount < needleCountLimit)
            {
                GameObject needle = Instantiate(needlePrefab, SpawnNeedles.position, Quaternion.identity, transform);
                needle.GetComponent<Renderer>().material.color = NeedleColors[Random.Range(0, NeedleColors.Length)];
                needles.Add(needle);
                needleCount++;
            }

            ejSource.Play();

            for (int i = 0; i < needleCountLimit; i++)
            {
                // Skips entries that were already destroyed.
                if (needles[i] != null)
                {
                    // Freezing z keeps every needle in the play plane.
                    needles[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                    needles[i].GetComponent<Rigidbody>().useGravity = true;
                    needles[i].SetActive(true);
                    // The impulse pushes against the spawn point's right axis. The torque scale is
                    // -11 to 10 and is random per needle.
                    needles[i].GetComponent<Rigidbody>().AddForce(-SpawnNeedles.right * force, ForceMode.Impulse);
                    needles[i].GetComponent<Rigidbody>().AddTorque(-SpawnNeedles.right * Random.Range(-11, 11), ForceMode.Impulse);
                    Destroy(needles[i], 3);
                }
            }
            yield return new WaitForSeconds(3.5f);
        }
    }
}
