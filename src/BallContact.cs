/*
 * Handles everything the ball touches during a run: bonus pickups, fireball, needle, bird and saw
 * hits, wall sounds and the end of the run. An unshielded fireball hit starts a short drain of the
 * health bar in Update. Leaving the fireball before the drain ends cancels it; otherwise Lose
 * runs. The fireball-kill bonus sets the static fireballsKill shield, which Update counts down
 * over 16 seconds while it shrinks the armor bar. Other scripts read and write the static flags,
 * and Start resets them. Lose hands control to LoseScript and then deactivates the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallContact : MonoBehaviour
{
    public TasksInfinityMode tasksInfinityMode;
    public cameraShake cameraShake;
    public GameObject BallEmissionParticle;
    AudioSource wallContAudio;
    public AudioClip[] clips;
    public Text bonText;
    public Image armorLine;
    public Image healthLine;
    public GameObject armorPanel;
    Vector2 armorLineSize;
    public GameObject coinPrefab;
    /// <summary>
    /// True while the timed shield from the fireball-kill bonus lasts. Together with
    /// GameContinue.armor it blocks every kind of death below.
    /// </summary>
    public static bool fireballsKill;
    /// <summary>
    /// Set when an unshielded fireball is touched. Update drains health while it is true.
    /// </summary>
    public static bool LoseTimerGO;
    float timer;
    float LoseTimer;
    /// <summary>
    /// Holds the last GetCoin run, so a new crystal drop can stop it and restart the text cycle.
    /// </summary>
    private Coroutine getCoinCoroutine;
    /// <summary>
    /// Reset to 0 in Start. Lose shows it on CoinsInOneText.
    /// </summary>
    public static int CoinsInOneGame;
    public Text CoinsInOneText;
    
    void Start()
    {
        // Statics keep their values across scene loads, so each run's flags and counters are reset
        // here.
        CoinsInOneGame = 0;
        tasksInfinityMode = Camera.main.GetComponent<TasksInfinityMode>();
        fireballsKill = false;
        GameContinue.armor = false;
        GameContinue.showButton = true;
        LoseTimerGO = false;
        timer = 0f;
        LoseTimer = 0f;
        cameraShake = Camera.main.GetComponent<cameraShake>();
        // The full size of the armor bar. Update shrinks its width while the shield lasts.
        armorLineSize = new Vector2(1080, 50);
        healthLine.fillAmount = 1f;
        wallContAudio = GetComponent<AudioSource>();
        wallContAudio.volume = PlayerPrefs.GetFloat("soundsVolume");
    }

    private void OnEnable()
    {
        // Health refills whenever the ball object is activated again, not only on its first start.
        healthLine.fillAmount = 1f;
    }

    void Update()
    {
        if (fireballsKill)
        {
            timer += Time.deltaTime;
            // 67.5 per second over 16 seconds is 1080, so the bar reaches zero width just as the
            // shield ends.
            armorLineSize.x -= 67.5f * Time.deltaTime;
            armorLine.GetComponent<RectTransform>().sizeDelta = armorLineSize;
            if(timer >= 16f)
            {
                fireballsKill = false;
                timer = 0;
                armorPanel.SetActive(false);
                // Restored to full width so the next shield starts with a whole bar.
                armorLineSize = new Vector2(1080, 50);
            }
        }
        if (LoseTimerGO)
        {
            LoseTimer += Time.deltaTime;
            // 1.8181 per second for 0.55 seconds removes about 1.0, so a full bar empties just as
            // LoseTimer runs out. A partly drained bar reaches zero sooner, but the run still ends
            // only at 0.55.
            healthLine.fillAmount -= 1.8181f * Time.deltaTime;
            if(healthLine.fillAmount <= 0.5f)
            {
                // Child 1 of the health bar is a warning shown once half the health is gone. It is
                // hidden again when the drain ends or is cancelled.
                healthLine.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            }
            if (LoseTimer >= 0.55f)
            {
                LoseTimerGO = false;
                LoseTimer = 0;
                healthLine.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                Lose();
                TasksInfinityMode.KilledByFireballTotal++;
                PlayerPrefs.SetInt("KilledByFireballTotal", TasksInfinityMode.KilledByFireballTotal);
            }
        }
        else if(!LoseScript.lose)
        {
            // Regenerates one full bar per second while no drain runs and the run is not lost.
            // Image keeps fillAmount within 0 to 1.
            healthLine.fillAmount += Time.deltaTime;
        }
    }


    public void GetBallKickBonus()
    {
        // The text is chosen by the current language from entry 1 of the arcade texts; the
        // fireball-kill bonus uses entry 2.
        bonText.text = ArcadeLangSystem.ArcadeTexts[MyLangSystem.langNum][1];
        bonText.gameObject.GetComponent<Animation>().Play("rewardForSpeedanim");
        wallContAudio.clip = clips[1];
        wallContAudio.Play();
        // Counts pickups across runs and saves the total at once.
        BonusesScripts.BallKickBonusCount += 1;
        PlayerPrefs.SetInt("BallKickBonusCount", BonusesScripts.BallKickBonusCount);
    }

    public void GetFireballKillBonus()
    {
        // Clears the continue armor and any health drain in progress, so taking the bonus mid-hit
        // saves the ball.
        GameContinue.armor = false;
        LoseTimerGO = false;
        LoseTimer = 0;
        healthLine.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        bonText.text = ArcadeLangSystem.ArcadeTexts[MyLangSystem.langNum][2];
        bonText.gameObject.GetComponent<Animation>().Play("rewardForSpeedanim");
        wallContAudio.clip = clips[1];
        wallContAudio.Play();
        fireballsKill = true;
        armorPanel.SetActive(true);
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FireBall")
        {
            if (fireballsKill || GameContinue.armor)
            {
                // An object named exactly FireBall(Clone) only bursts into particles and stays in
                // place. Any other fireball is destroyed and may drop a crystal.
                if(other.gameObject.name == "FireBall(Clone)")
                {
                    GameObject InsParticle = Instantiate(BallEmissionParticle, this.transform.position, Quaternion.identity);
                    InsParticle.GetComponent<AudioSource>().Play();
                }
                else
                {
                    // The upper bound is exclusive, so ran is 0 to 100. The range 93 to 100 covers
                    // 8 of 101 outcomes, about an 8% drop chance.
                    int ran = Random.Range(0, 101);
                    if(ran >= 93)
                    {
                        // The dropped crystal becomes a weightless trigger with CristalScript's
                        // first and move flags set.
                        GameObject cristal = Instantiate(coinPrefab,other.transform.position,Quaternion.identity);
                        cristal.GetComponent<CristalScript>().first = true;
                        cristal.GetComponent<Rigidbody>().drag = 0;
                        cristal.GetComponent<Rigidbody>().mass = 0.01f;
                        cristal.GetComponent<Rigidbody>().useGravity = false;
                        cristal.GetComponent<Collider>().isTrigger = true;
                        cristal.GetComponent<CristalScript>().move = true;

                        // Restarting keeps a single +crystal text cycle, so the text hides one
                        // second after the latest drop.
                        if (getCoinCoroutine != null)
                        {
                            StopCoroutine(getCoinCoroutine);
                        }
                        getCoinCoroutine = StartCoroutine(GetCoin());
                    }
                    GameObject InsParticle = Instantiate(BallEmissionParticle, this.transform.position, Quaternion.identity);
                    InsParticle.GetComponent<AudioSource>().Play();
                    Destroy(other.gameObject);
                }
            }
            else
            {
                // Without a shield a fireball does not end the run at once; health starts
                // draining, and OnTriggerExit cancels the drain if the ball gets out in time.
                LoseTimerGO = true;
            }
        }
        // Needles end the run at once, unlike fireballs.
        if (other.gameObject.tag == "NeedleEdge" && !fireballsKill && !GameContinue.armor)
        {
            Lose();
            TasksInfinityMode.KilledByNeedleTotal++;
            PlayerPrefs.SetInt("KilledByNeedleTotal", TasksInfinityMode.KilledByNeedleTotal);
        }
        if (other.gameObject.tag == "BallKickBonus")
        {
            GetBallKickBonus();
            Destroy(other.gameObject);
            // The bonus text is cleared two seconds later.
            StartCoroutine(BonTextClear());
        }
        if (other.gameObject.tag == "FireballKillBonus")
        {
            GetFireballKillBonus();
            Destroy(other.gameObject);
            StartCoroutine(BonTextClear());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FireBall")
        {
            // Leaving the fireball before LoseTimer reaches 0.55 stops the drain, and Update then
            // refills health.
            if (LoseTimerGO)
            {
                LoseTimerGO = false;
                LoseTimer = 0;
                healthLine.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Bird" && !fireballsKill && !GameContinue.armor)
        {
            Lose();
            TasksInfinityMode.KilledByBirdTotal++;
            PlayerPrefs.SetInt("KilledByBirdTotal", TasksInfinityMode.KilledByBirdTotal);
        }
        if (collision.gameObject.tag == "Wall")
        {
            wallContAudio.clip = clips[0];
            wallContAudio.Play();
            // Plain walls also shake the camera for 0.15. BlackWall contacts only play the sound.
            StartCoroutine(cameraShake.camShake(0.15f));
        }
        if (collision.gameObject.tag == "Saw" && !fireballsKill && !GameContinue.armor)
        {
            // Saws end the run like birds but add to no kill counter.
            Lose();
        }
        if (collision.gameObject.tag == "BlackWall")
        {
            wallContAudio.clip = clips[0];
            wallContAudio.Play();
        }
    }

    /// <summary>
    /// Marks the run lost, bursts the ball, updates the best score, starts the lose panel and saves
    /// per-run task records, then deactivates the ball.
    /// </summary>
    public void Lose()
    {
        LoseScript.lose = true;
        // A drain in progress ends with the run, so a continued run doesn't start mid-drain.
        LoseTimerGO = false;
        LoseTimer = 0;
        healthLine.gameObject.transform.GetChild(1).gameObject.SetActive(false);
        healthLine.fillAmount = 0;
        GameObject InsParticle = Instantiate(BallEmissionParticle, this.transform.position, Quaternion.identity);
        InsParticle.GetComponent<AudioSource>().Play();
        gameObject.GetComponent<BallDragScript>().dontTouchText.gameObject.SetActive(false);
        if (Score.score > Score.maxScore)
        {
            Score.maxScore = Score.score; PlayerPrefs.SetInt("maxScore", Score.maxScore);
        }
        // The coroutine runs on the LoseScript component, so it keeps going after this object is
        // deactivated.
        Camera.main.GetComponent<LoseScript>().StartCoroutine(Camera.main.GetComponent<LoseScript>().ShowLosePanel());
        CoinsInOneText.text = CoinsInOneGame.ToString();
        // A per-run count is written only when it beats the saved value, so the stored value stays
        // a best.
        if (TasksInfinityMode.KilledBirdMaxCountInOneGame > PlayerPrefs.GetInt("KilledBirdMaxCountInOneGame"))
            PlayerPrefs.SetInt("KilledBirdMaxCountInOneGame", TasksInfinityMode.KilledBirdMaxCountInOneGame);
        if (TasksInfinityMode.YSFCountInOneGame > PlayerPrefs.GetInt("YSFCountInOneGame"))
            PlayerPrefs.SetInt("YSFCountInOneGame", TasksInfinityMode.YSFCountInOneGame);
        PlayerPrefs.SetInt("YSFCountTotal", TasksInfinityMode.YSFCountTotal);
        
            // Deactivation also stops this script's pending BonTextClear and GetCoin coroutines.
            gameObject.SetActive(false);
        
    }

    IEnumerator BonTextClear()
    {
        yield return new WaitForSeconds(2);
        bonText.text = null;
    }

    IEnumerator GetCoin()
    {
        // The one-frame wait delays the sound, the text and the balance change to the frame after
        // the hit.
        yield return null;
        wallContAudio.clip = clips[2];
        wallContAudio.Play();
        tasksInfinityMode.plusCristalsText.gameObject.SetActive(true);
        tasksInfinityMode.plusCristalsText.GetComponent<Animation>().Play();
        // One crystal per drop, saved at once.
        MoneyScript.intCristals += 1;
        PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        yield return new WaitForSeconds(1);
        tasksInfinityMode.plusCristalsText.gameObject.SetActive(false);
    }
}
