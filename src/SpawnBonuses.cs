/*
 * After a first wait of 18 to 29 seconds, spawns one of the two bonus prefabs forever, each with
 * equal chance. Each spawn appears at a random x between -8.5 and 8.5, 15 units above the camera,
 * followed by another wait of 20 to 29 whole seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnBonuses : MonoBehaviour
{
    public GameObject BallKickBonPrefab;
    public GameObject FireballKillBonPrefab;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BallKickBonSpawn());
    }

    IEnumerator BallKickBonSpawn()
    {
        // The integer Range excludes the upper bound, giving whole-second waits.
        yield return new WaitForSeconds(Random.Range(18, 30));

        while(true)
        {
            // p is 0 or 1, so each prefab has half the chance.
            int p = Random.Range(0, 2);
            if(p == 1)
            {
                Instantiate(BallKickBonPrefab, new Vector3(Random.Range(-8.5f, 8.5f), Camera.main.transform.position.y + 15, 0), Quaternion.identity);
            }
            else
            {
                Instantiate(FireballKillBonPrefab, new Vector3(Random.Range(-8.5f, 8.5f), Camera.main.transform.position.y + 15, 0), Quaternion.identity);
            }

            yield return new WaitForSeconds(Random.Range(20, 30));
        }
    }
}
