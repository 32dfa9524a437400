/*
 * Spawns a random number of colored needles, launches them with physics after a pause, and
 * destroys those that fall below the camera. The coroutine fills the needles list before its first
 * wait, so the list is already full when Update first indexes it by the same count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NeedleEjection : MonoBehaviour
{
    int needleCountLimit;
    public GameObject needlePrefab;
    public Transform SpawnNeedles;
    int needleCount = 0;
    public List<GameObject> needles;
    AudioSource ejSource;
    Color32[] NeedleColors = new Color32[]{
        new Color32(98, 255, 0,  255),
        new Color32(255, 52, 0,  255),
        new Color32(255, 107, 0, 255),
        new Color32(188, 255, 0, 255),
        new Color32(255, 0, 37,  255),
        Color.yellow
    };

    // Start is called before the first frame update
    void Start()
    {
        // 音效設置
        ejSource = GetComponent<AudioSource>();
        // A missing pref reads as 0 and mutes the source; a stored 1.0 gives 0.45.
        ejSource.volume = PlayerPrefs.GetFloat("soundsVolume") * 0.45f;

        // Integer Range excludes the upper bound, giving 2 to 5 needles.
        needleCountLimit = Random.Range(2, 6); //最大針數量

        StartCoroutine(Ejection());
    }

    IEnumerator Ejection()
    {
        while (needleCount < needleCountLimit)
        {
            // Needles are parented to this object, and their list index matches spawn order.
            GameObject needle = Instantiate(needlePrefab, SpawnNeedles.position, Quaternion.identity, transform);
            needle.GetComponent<Renderer>().material.color = NeedleColors[Random.Range(0, NeedleColors.Length)];
            needles.Add(needle);
            needleCount++;
        }
        yield return new WaitForSeconds(1.2f);
        for (int i = 0; i < needleCountLimit; i++)
        {
            // The sound plays once per needle, and only while this object is within 18 units of
            // the main camera vertically.
            if (transform.position.y >= Camera.main.transform.position.y - 18)
            {
                if (transform.position.y <= Camera.main.transform.position.y + 18)
                {
                    ejSource.Play();
                }
            }
            // Unity reports destroyed objects as null, so needles that Update has already removed
            // are skipped.
            if (needles[i] != null)
            {
                needles[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ; // 只在x, y軸移動
                needles[i].GetComponent<Rigidbody>().useGravity = true; //啟用重力
                needles[i].SetActive(true);
                // The impulse of 10 to 15 points along the spawn point's negative right axis, and
                // the integer torque range gives -11 to 10.
                needles[i].GetComponent<Rigidbody>().AddForce(-(SpawnNeedles.right) * Random.Range(10.0f, 15.0f), ForceMode.Impulse);
                needles[i].GetComponent<Rigidbody>().AddTorque(-(SpawnNeedles.right) * Random.Range(-11, 11), ForceMode.Impulse);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

        for (int i = 0; i < needleCountLimit; i++)
        {
            // 當針落出攝影機範圍下方，則銷毀
            if (needles[i] != null)
            {
                // This is 20 units below the camera, just past the 18-unit sound band.
                if (needles[i].transform.position.y <= Camera.main.transform.position.y - 20)
                {
                    Destroy(needles[i]);
                }
            }
        }

        
    }
}
