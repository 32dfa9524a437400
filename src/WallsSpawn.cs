/*
 * Builds two columns of wall pieces at x -10 and 10 and keeps them growing upward as the player
 * climbs. Each list starts with one piece set in the inspector; Start stacks 34 more pairs, then
 * spawnWalls adds a pair whenever the player passes the 30th piece from the top of the right
 * column. Each new piece sits directly on the previous one, using WallSize.size so their edges
 * meet. Pieces are only added here, never removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallsSpawn : MonoBehaviour
{
    public Transform Balloon;
    public GameObject Walls;
    public GameObject[] LeftWallObj,RightWallObj;
    public List<GameObject> LeftWallsList, RightWallsList;

    void Start () 
    {
        // The Player-tagged object replaces any inspector value.
        Balloon = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 1; i < 35; i++)
        {
            // One index picks both the left and right prefab, so each array needs at least six
            // entries.
            int rnd = Random.Range(0, 6);

            GameObject WLeft = Instantiate(LeftWallObj[rnd], new Vector2(-10, LeftWallsList[i-1].transform.position.y), Quaternion.identity,Walls.transform);
            // The new piece's size can only be read once it exists, so its height is set here:
            // previous centre plus half of each size. Example: previous at y 0 with size 10 and
            // new size 6 gives y 8.
            WLeft.transform.position = new Vector3(-10, LeftWallsList[i - 1].transform.position.y + (LeftWallsList[i - 1].GetComponent<WallSize>().size / 2) + (WLeft.GetComponent<WallSize>().size / 2), 0f);

            GameObject WRight = Instantiate(RightWallObj[rnd], new Vector2(10, RightWallsList[i-1].transform.position.y), Quaternion.identity, Walls.transform);
            WRight.transform.position = new Vector3(10, RightWallsList[i - 1].transform.position.y + (RightWallsList[i - 1].GetComponent<WallSize>().size / 2) + (WRight.GetComponent<WallSize>().size / 2), 0f);

            RightWallsList.Add(WRight);
            LeftWallsList.Add(WLeft);
        }

        StartCoroutine(spawnWalls());
    }

    IEnumerator spawnWalls()//спавн стен
    {
        while (true)
        {
            if (Balloon != null)
            {
                // Only the right column is checked; both lists grow together, at most one pair per
                // frame while the player stays above that piece.
                if (Balloon.position.y >= RightWallsList[RightWallsList.Count - 30].transform.position.y)
                {
                    int rnd = Random.Range(0, 6);

                    GameObject WLeft = Instantiate(LeftWallObj[rnd], new Vector2(-10, LeftWallsList[LeftWallsList.Count - 1].transform.position.y), Quaternion.identity, Walls.transform);
                    WLeft.transform.position = new Vector3(-10, LeftWallsList[LeftWallsList.Count - 1].transform.position.y + (LeftWallsList[LeftWallsList.Count - 1].GetComponent<WallSize>().size / 2) + (WLeft.GetComponent<WallSize>().size / 2), 0f);

                    GameObject WRight = Instantiate(RightWallObj[rnd], new Vector2(10, RightWallsList[RightWallsList.Count - 1].transform.position.y), Quaternion.identity, Walls.transform);
                    WRight.transform.position = new Vector3(10, RightWallsList[RightWallsList.Count - 1].transform.position.y + (RightWallsList[RightWallsList.Count - 1].GetComponent<WallSize>().size / 2) + (WRight.GetComponent<WallSize>().size / 2), 0f);

                    RightWallsList.Add(WRight);
                    LeftWallsList.Add(WLeft);
                }
            }
            yield return null;
        }
    }
}
