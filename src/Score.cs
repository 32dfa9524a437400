/*
 * Adds a point when the ball rises past the next fireball in SpawnInfinityTraps.FireBalls,
 * starting at index 1 and advancing one index per point, so at most one point is added per frame.
 * At a random score from 10 to 14 it starts the saw coroutine. Every 7 points it cuts the fireball
 * delay by 0.5, keeps it between 6 and 15, and copies it to TasksInfinityMode.timeLimit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public static int score;
    public static int maxScore;
    public Text scoreText;
    public SpawnInfinityTraps SpawnInfinityTraps;

    public GameObject Ball;

    int sawStartScore;
    int nextFireBall = 1;

    private void Start()
    {
        // The integer Range excludes 15, so saws start at a score of 10 to 14.
        sawStartScore = Random.Range(10, 15);
        score = 0;
        maxScore = PlayerPrefs.GetInt("maxScore");

        if(Ball == null)
        {
            Ball = GameObject.FindGameObjectWithTag("Player");
        }
    }

    private void Update()
    {
        if (Ball != null)
        {
            if (Ball.transform.position.y >= SpawnInfinityTraps.FireBalls[nextFireBall].transform.position.y)
            {
                score++;

                if (score == sawStartScore)
                {
                    SpawnInfinityTraps.StartCoroutine(SpawnInfinityTraps.SawSpawn());
                }

                if(score % 7 == 0)
                {
                    // For example, a delay of 10 becomes 9.5 at 7 points and 9 at 14, and it never
                    // goes below 6.
                    SpawnInfinityTraps.delatbtwfireballs = Mathf.Clamp(SpawnInfinityTraps.delatbtwfireballs - 0.5f, 6f, 15f);
                    TasksInfinityMode.timeLimit = SpawnInfinityTraps.delatbtwfireballs;
                }

                scoreText.text = score.ToString();
                nextFireBall++;
                TasksInfinityMode.scoreWithKick++;
                TasksInfinityMode.cristForScore++;
            }
        }
    }
}
