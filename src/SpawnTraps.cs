/*
 * Places saws and sends birds across the level. At start it fills every slot of Saw with a saw
 * placed at random inside the rectangle between the four limit transforms. After a first wait of
 * 14 to 22 seconds, the coroutine spawns a bird at x = -8 facing right or at x = 8 facing left.
 * The bird starts at a random height and a pitch of -35 to 34 degrees. It repeats every 30 to 53
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnTraps : MonoBehaviour
{
    public GameObject[] Saw;
    public GameObject SawPrefab;
    public GameObject BirdPrefab;
    public Transform UpLimit, DownLimit, LeftLimit, RightLimit;

    void Start()
    {
        SpawnSaws();
        StartCoroutine(BirdSpawn());
    }

    public void SpawnSaws()
    {
        // The array length comes from the inspector, and each slot is overwritten with a new
        // instance.
        for (int i = 0; i < Saw.Length; i++)
        {
            Saw[i] = Instantiate(SawPrefab, new Vector2(Random.Range(LeftLimit.position.x, RightLimit.position.x), Random.Range(DownLimit.position.y, UpLimit.position.y)), Quaternion.identity);
        }
    }

    IEnumerator BirdSpawn()
    {
        yield return new WaitForSeconds(Random.Range(14, 23));
        while (true)
        {
            // 0 or 1, since the integer maximum is excluded, so each side has an even chance.
            int rnd = Random.Range(0, 2);
            if (rnd == 0)
            {
               Instantiate(BirdPrefab, new Vector3(-8, Random.Range(DownLimit.position.y, UpLimit.position.y), 0), Quaternion.Euler(Random.Range(-35, 35), 90, 0));
            }
            else
            {
                
                Instantiate(BirdPrefab, new Vector3(8, Random.Range(DownLimit.position.y, UpLimit.position.y), 0), Quaternion.Euler(Random.Range(-35, 35), -90, 0));
            }

            yield return new WaitForSeconds(Random.Range(30, 54));
        }

    }

}
