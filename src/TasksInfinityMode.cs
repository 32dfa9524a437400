/*
 * Tracks progress during a run, hands out crystal rewards and keeps long-term counters in
 * PlayerPrefs. Start loads saved totals into static fields and resets the per-game ones; Update
 * then runs three reward checks every frame. The speed task walks the shared FireBalls list of the
 * SpawnInfinityTraps on the same GameObject in blocks of seven, timing each block against
 * timeLimit. Two more crystal rewards come from the static cristForScore and scoreWithKick
 * counters, which other code fills and this class resets after paying out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TasksInfinityMode : MonoBehaviour
{
    public BallContact ballContact;

    AudioSource rewardAudio;
    public AudioClip[] rewardClips;

    SpawnInfinityTraps spawnInfinityTraps;

    public PropellerController propellerController;

    public Text rewardForSpeedText;
    /// <summary>
    /// Streak length shown in the text, and a second count that pays a crystal on every third
    /// success and then restarts.
    /// </summary>
    int rewardForSpeedCount, rewardForSpeedCountToCristal;

    public Text plusCristalsText;

    public Animation scoreAnim;

    public GameObject Ball;

    /// <summary>
    /// Seconds of unlost play since the last playedCount increment.
    /// </summary>
    float timer;

    public static int playedCount;

    public static int KilledByFireballTotal;
    public static int KilledByBirdTotal;
    public static int KilledByNeedleTotal;

    public static int KilledBirdCountTotal;
    public static int KilledBirdMaxCountInOneGame;

    public static int YSFCountTotal;
    public static int YSFCountInOneGame;

    /// <summary>
    /// First fireball of the current seven-fireball block, which ends at fbNum + 6.
    /// </summary>
    int fbNum = 1;//номер первого файрбола уровня

    float speedTime;//время на прохождение уровня

    public static float timeLimit;

    public static int scoreWithKick;

    public static int cristForScore;

    private void Start()
    {
        rewardAudio = GetComponent<AudioSource>();

        // A saved volume of 0.1 or below mutes the reward audio, and a missing key reads as 0;
        // anything higher plays at full volume.
        if (PlayerPrefs.GetFloat("soundsVolume") <= 0.1f)
        {
            rewardAudio.volume = 0;
        }
        else
        {
            rewardAudio.volume = 1;
        }
        // Found with GetComponent, so SpawnInfinityTraps must sit on the same GameObject.
        spawnInfinityTraps = GetComponent<SpawnInfinityTraps>();
        Ball = propellerController.Ball;
        ballContact = Ball.GetComponent<BallContact>();
        timer = 0;
        playedCount = PlayerPrefs.GetInt("playedCount");
        KilledByBirdTotal = PlayerPrefs.GetInt("KilledByBirdTotal");
        KilledByFireballTotal = PlayerPrefs.GetInt("KilledByFireballTotal");
        KilledByNeedleTotal = PlayerPrefs.GetInt("KilledByNeedleTotal");
        KilledBirdCountTotal = PlayerPrefs.GetInt("KilledBirdCountTotal");
        YSFCountTotal = PlayerPrefs.GetInt("YSFCountTotal");
        KilledBirdMaxCountInOneGame = 0;
        YSFCountInOneGame = 0;
        scoreWithKick = 0;
        cristForScore = 0;
        timeLimit = 13;
    }

    private void Update()
    {
        //запись всех игр
        if(!LoseScript.lose)
        {
            timer += Time.deltaTime;
        }

        // playedCount rises by one for each 60 seconds of unlost play and is saved at once.
        if(timer>=60)
        {
            playedCount++;
            timer = 0;
            PlayerPrefs.SetInt("playedCount",playedCount);
        }

        //задания
        if(Ball!=null)
        {
            //обнуление времени если не за время проехал файрбол
            if((Ball.transform.position.y >= spawnInfinityTraps.FireBalls[fbNum].transform.position.y)&&(Ball.transform.position.y<spawnInfinityTraps.FireBalls[fbNum+6].transform.position.y))
            {
                // Only time between the block's first and last fireball counts; the climb from one
                // block's last fireball to the next block's first is not timed.
                speedTime += Time.deltaTime;//время прохождения участка

                // Going over the limit cancels the streak at once, before the block ends.
                if (speedTime >= timeLimit)
                {
                    rewardForSpeedText.text = null;

                    rewardForSpeedCount = 0;
                    rewardForSpeedCountToCristal = 0;
                }
            }

            //проверка файрболлов на время+открытие уровня(файербол-обнуление времени-фб++)
            if(Ball.transform.position.y >= spawnInfinityTraps.FireBalls[fbNum + 6].transform.position.y)
            {
                // Example: crossing FireBalls[1] to FireBalls[7] in 10 of the 13 allowed seconds
                // adds one to the streak; a third success in a row also pays a crystal.
                if(speedTime<=timeLimit)
                {
                    rewardAudio.clip = rewardClips[0];
                    rewardAudio.Play();

                    rewardForSpeedCount++;
                    rewardForSpeedCountToCristal++;
                    ballContact.bonText.text = null;
                    // The label comes from the arcade text table for the current language, with
                    // the streak count on a new line.
                    rewardForSpeedText.text = ArcadeLangSystem.ArcadeTexts[MyLangSystem.langNum][0] + "\nx"+ rewardForSpeedCount.ToString();
                    rewardForSpeedText.gameObject.GetComponent<Animation>().Play("rewardForSpeedanim");

                    YSFCountInOneGame++;
                    YSFCountTotal++;

                    if (rewardForSpeedCountToCristal >= 3)
                    {
                        rewardAudio.clip = rewardClips[1];
                        rewardAudio.Play();
                        MoneyScript.intCristals++;
                        PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
                        BallContact.CoinsInOneGame++;
                        plusCristalsText.gameObject.SetActive(true);
                        rewardForSpeedCountToCristal = 0;
                        StartCoroutine(ClosePlusCristalsText());
                    }
                    
                }
                // Paid or not, timing restarts and the next block begins: fbNum 1 becomes 8,
                // covering FireBalls[8] to FireBalls[14].
                speedTime = 0;
                fbNum = fbNum + 7;
            }

            //бонусы за расстояние
            if(cristForScore>=20)
            {
                // Each 20 points in cristForScore pays one crystal and resets the counter.
                rewardAudio.clip = rewardClips[1];
                rewardAudio.Play();

                scoreAnim.Play();
                MoneyScript.intCristals++;
                PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
                BallContact.CoinsInOneGame++;
                plusCristalsText.gameObject.SetActive(true);

                StartCoroutine(ClosePlusCristalsText());
                cristForScore = 0;
            }
        }

        //бонусы за удары в воздухе

        if(scoreWithKick>=3&&BallDragScript.wasKicked)
        {
            // Needs three or more kicks in scoreWithKick while BallDragScript.wasKicked is set,
            // and runs even when Ball is null.
            rewardAudio.clip = rewardClips[1];
            rewardAudio.Play();

            MoneyScript.intCristals++;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
            BallContact.CoinsInOneGame++;
            plusCristalsText.gameObject.SetActive(true);
            plusCristalsText.gameObject.GetComponent<Animation>().Play("plusCristalanim");
            StartCoroutine(ClosePlusCristalsText());

            scoreWithKick = 0;
        }
    }

    IEnumerator ClosePlusCristalsText()
    {
        // Hides the plus-crystals text two seconds after a reward.
        yield return new WaitForSeconds(2);

        plusCristalsText.gameObject.SetActive(false);
    }
}
