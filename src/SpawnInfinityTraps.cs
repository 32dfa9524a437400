/*
 * Spawns hazards above the balloon as it climbs. Start lays out a column of fireballs 13 units
 * apart and records each plain one in the FireBalls list. It then starts six coroutines that loop
 * forever: FireBallSpawn extends the column whenever the balloon nears its top, blackWallsSpawn
 * keys off the same list, and the rest drop needle guns, birds, crystals and clouds on their own
 * random timers. Other components index FireBalls by position, so only one plain fireball per step
 * goes into it and the extra fireballs are not tracked. Update stops every coroutine on this
 * component once LoseScript.lose is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnInfinityTraps : MonoBehaviour
{
    public PropellerController propellerController;
    /// <summary>
    /// The y positions of these two transforms bound the random height of clouds, needle guns and
    /// birds.
    /// </summary>
    public Transform upLimit, downLimit;

    public float blackWallWaitTime;

    public GameObject FireBallPrefab,FireBall2Prefab,FireBall3Prefab;
    /// <summary>
    /// Start reads element 0, so the list needs at least one entry; after that it grows in height
    /// order, one plain fireball per 13-unit step.
    /// </summary>
    public List<GameObject> FireBalls;

    /// <summary>
    /// Equals FireBalls.Count when the list starts with one entry, so FireBalls[fireballID - 1] is
    /// the topmost tracked fireball.
    /// </summary>
    int fireballID;
    public float delatbtwfireballs;

    public GameObject NeedleGunPrefab, BirdPrefab, CristalPrefab;
    public GameObject[] CloudPrefabs,blackWalls;
    public GameObject SawPrefab;

    Transform Ballon;

    /// <summary>
    /// The two edge x positions a saw can start from.
    /// </summary>
    Vector3[] SawPositions = { new Vector2(-10, 0), new Vector2(10, 0) };

    private void Start()
    {
        delatbtwfireballs = 13;
        fireballID = 12;//номер следующего файрбола = 12
        Ballon = propellerController.Ball.transform;//присваеваем шарик

        //спавн файрболов в зависимости от высоты
        for(int i=1;i<12;i++)
        {
            // Each fireball sits 13 units above the previous list entry at a random x; with
            // element 0 at y 0, the eleven new ones land at 13, 26 ... 143.
            GameObject fire = Instantiate(FireBallPrefab, new Vector2(Random.Range(-9f, 9f), FireBalls[i - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                FireBalls.Add(fire);
            if (i == 11)
            {
                 // By now FireBalls[11] is the top, so this extra fireball goes one step higher
                 // (156 in the example) and is not added to the list.
                 Instantiate(FireBall3Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[i].transform.position.y + delatbtwfireballs), Quaternion.identity);
            }
        }

        // Integer Random.Range excludes the maximum, so the first black wall waits 7, 8 or 9
        // seconds.
        blackWallWaitTime = Random.Range(7, 10);

        CoroutinesStart();
    }

    /// <summary>
    /// Starts every spawner except SawSpawn; they all run until Update stops them on a loss.
    /// </summary>
    public void CoroutinesStart()
    {
        StartCoroutine(SpawnNeedleGuns());
        StartCoroutine(FireBallSpawn());
        StartCoroutine(BirdSpawn());
        StartCoroutine(SpawnCristals());
        StartCoroutine(CloudSpawn());
        StartCoroutine(blackWallsSpawn());
    }

    private void Update()
    {
        if(LoseScript.lose)
        {
            StopAllCoroutines();
        }
    }

    public IEnumerator SawSpawn()
    {
        while (true)
        {
            GameObject saw = Instantiate(SawPrefab, SawPositions[Random.Range(0, SawPositions.Length)], Quaternion.identity);
            // The y from SawPositions is replaced: the saw appears 20 to 23 units above the
            // balloon.
            saw.transform.position = new Vector2(saw.transform.position.x, Ballon.position.y+Random.Range(20,24));
            yield return new WaitForSeconds(Random.Range(7, 12));
        }
    }

    public IEnumerator blackWallsSpawn()
    {
        yield return new WaitForSeconds(blackWallWaitTime);

        // Random.Range(2, 4) gives 2 or 3, so the target is one of the last two or three
        // fireballs; with 12 in the list and 3 drawn, the index is 9, 10 or 11.
        int random = Random.Range(FireBalls.Count - Random.Range(2, 4), FireBalls.Count);//рандомный спавн в трех последних

        while (true)
        {
            // A destroyed fireball compares equal to null in Unity, so this check avoids touching
            // its transform.
            if(FireBalls[random]!=null)
            {
                if (Ballon.position.y >= FireBalls[random].transform.position.y)//спавн блэкволлов между файрболлами
                {
                    int i = Random.Range(0, blackWalls.Length);
                    // Placed at x 0, 25 to 29 units above the balloon, tilted between -40 and 39
                    // degrees.
                    GameObject blacks = Instantiate(blackWalls[i], new Vector3(0, Ballon.position.y + Random.Range(25, 30), 0), Quaternion.Euler(0, 0, Random.Range(-40, 40)));
                
                    // Values 0 to 100 are possible, so the check below passes for 8 of 101
                    // outcomes, about 8 percent.
                    int randomBloodChance = Random.Range(0, 101);

                    if(randomBloodChance<=7)
                    {
                       // Enables the wall's last child; the prefab's child order decides which
                       // object that is.
                       blacks.transform.GetChild(blacks.transform.childCount - 1).gameObject.SetActive(true);
                    }

                    // Re-picking from the current end of the list, which FireBallSpawn keeps
                    // growing, puts the target ahead of the balloon so the next wall waits for
                    // more climbing.
                    random = Random.Range(FireBalls.Count - Random.Range(2, 4), FireBalls.Count);
                }
            }
            yield return null;
        }
    }

    public IEnumerator CloudSpawn()
    {
        yield return new WaitForSeconds(Random.Range(12,22));
        while (true)
        {
            // Index 0 to 5, so CloudPrefabs needs at least six entries; an empty slot just skips
            // that cycle's cloud.
            int rnd = Random.Range(0, 6);
            if (CloudPrefabs[rnd] != null)
            {
                GameObject c = Instantiate(CloudPrefabs[rnd], new Vector2(Random.Range(-9f, 9f), Random.Range(downLimit.position.y, upLimit.position.y)), Quaternion.identity);
                Destroy(c, 6);
            }
            yield return new WaitForSeconds(Random.Range(14, 20));
        }
    }

    public IEnumerator FireBallSpawn()
    {
        while(true)
        {
            // Fires when the balloon reaches the seventh fireball from the top, keeping about
            // seven tracked fireballs ahead of it; at most one step is added per frame.
            if(Ballon.position.y>=FireBalls[FireBalls.Count-7].transform.position.y)//спавн файрболов+перезапись
            {
                // Before the add, fireballID - 1 indexes the current top, so the new fireball goes
                // 13 units above it.
                GameObject f = Instantiate(FireBallPrefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID-1].transform.position.y + delatbtwfireballs), Quaternion.identity);

                FireBalls.Add(f);

                // Keeps fireballID equal to the list size, so fireballID - 1 now points at the
                // fireball just added.
                fireballID++;

                // Extras go 13 units above the fireball just added, the height the next tracked
                // one will take, and stay out of the list; r = 0 gives one extra of type 2 or 3, r
                // = 1 gives two.
                int r = Random.Range(0, 2);

                if (r==0)
                {
                    int r2 = Random.Range(0, 2);
                    if (r2 == 0) Instantiate(FireBall2Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID-1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                    else Instantiate(FireBall3Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                }
                else
                {
                    int r2 = Random.Range(0, 2);
                    if (r2 == 0)
                    {
                        Instantiate(FireBallPrefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                        Instantiate(FireBall2Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(FireBall3Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                        Instantiate(FireBall2Prefab, new Vector2(Random.Range(-9f, 9f), FireBalls[fireballID - 1].transform.position.y + delatbtwfireballs), Quaternion.identity);
                    }
                }
            }

            yield return null;
        }
    }

    public IEnumerator SpawnNeedleGuns()
    {
        yield return new WaitForSeconds(Random.Range(7,14));

        while(true)
        {
            int random = Random.Range(0, 2);

            Quaternion angle;
            Vector3 pos;

            // Even chance of the right edge (x 9.8, tilt -50 to 49 degrees) or the left edge.
            if (random == 0)
            {
                angle = Quaternion.Euler(0, 0, Random.Range(-50, 50));
                pos = new Vector3(9.8f, Random.Range(downLimit.position.y,upLimit.position.y), 0);
            }
            else
            {
                // Left-edge guns take their rotation from the -140 to -230 range instead.
                angle = Quaternion.Euler(0, 0, Random.Range(-140, -230));
                pos = new Vector3(-9.8f, Random.Range(downLimit.position.y, upLimit.position.y), 0);
            }

            Instantiate(NeedleGunPrefab,pos,angle);

            yield return new WaitForSeconds(Random.Range(5, 11));
        }
    }

    public IEnumerator BirdSpawn()
    {
        yield return new WaitForSeconds(Random.Range(12, 21));

        while (true)
        {
            int random = Random.Range(0, 2);

            Quaternion angle;
            Vector3 pos;

            if (random == 0)
            {
                // Turned 90 degrees about y on the left edge and -90 on the right, with a random
                // -35 to 34 degree tilt about x.
                angle = Quaternion.Euler(Random.Range(-35,35), 90, 0);
                pos = new Vector3(-8.5f, Random.Range(downLimit.position.y, upLimit.position.y), 0);
            }
            else
            {
                angle = Quaternion.Euler(Random.Range(-35, 35), -90, 0);
                pos = new Vector3(8.5f, Random.Range(downLimit.position.y, upLimit.position.y), 0);
            }

            Instantiate(BirdPrefab, pos, angle);

            yield return new WaitForSeconds(Random.Range(5, 11));
        }
    }

    public IEnumerator SpawnCristals()
    {
        // First crystal after 22 to 31 seconds, then one every 30 to 39.
        yield return new WaitForSeconds(Random.Range(22, 32));

        while (true)
        {
            // Height comes from the main camera rather than the balloon.
            Instantiate(CristalPrefab, new Vector3(Random.Range(-8.5f, 8.5f),Camera.main.transform.position.y+22,0), Quaternion.identity);
            yield return new WaitForSeconds(Random.Range(30, 40));
        }
    }


}
