/*
 * Handles continuing after a loss, doubling the round's crystals and the short armor period after
 * a continue, using Appodeal rewarded videos. Update shows the Collect X2 button once crystals were
 * collected this round and shows the continue panel while the static showButton flag is set. Only
 * while an ad is loaded does it animate the buttons, fill one loader image per second and close
 * the panel after 11 seconds. The button handlers set AddsManagerr.RewardName before showing the
 * ad. ContinueGame clears the walls, restarts spawning, respawns the ball below the camera and
 * starts armor. Armor drains for 3 seconds, then this object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GameContinue : MonoBehaviour
{
    public Image[] loadImgs;
    public Sprite[] loadSprites;
    public SpawnInfinityTraps spawnInfinity;
    public GameObject ContPanel;
    public GameObject CollectX2But;

    public PropellerController propellerController;
    GameObject Ballon;
    GameObject Instrum;
    public GameObject ScoreText;
    Vector2 armorLineSize;
    public GameObject armorPanel;
    public Image armorLine;
    public static bool armor;
    float timer;
    public static bool showButton;
    float loaderTimer = 0;
    public GameObject bonText;
    public GameObject plusCristalsText;
    public GameObject rewardText;

    /// <summary>
    /// Cleared once the button is used, so Update stops reactivating it for the rest of the round.
    /// </summary>
    bool ShowCollect;
    // Start is called before the first frame update
    void Start()
    {
        ShowCollect = true;
        loaderTimer = 0;
        armor = false;
        Ballon = propellerController.Ball;
        Instrum = propellerController.instrum;
        armorLineSize = new Vector2(1080, 50);
        armorLine.GetComponent<RectTransform>().sizeDelta = armorLineSize;

        for(int i = 0; i < loadImgs.Length; i++)
        {
            loadImgs[i].sprite = loadSprites[0];
        }
    }

    private void Update()
    {
        if(BallContact.CoinsInOneGame > 0 && ShowCollect)
        {
            CollectX2But.SetActive(true);
        }

        if(showButton)
        {
            ContPanel.SetActive(true);
        }

        // When no ad is loaded, the colours, animations and countdown stay still and the panel
        // remains open while showButton is set.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            ContPanel.GetComponent<Image>().color = new Color32(246, 194, 255, 255);
            if (!ContPanel.GetComponent<Animation>().isPlaying)
            {
                ContPanel.GetComponent<Animation>().Play();
            }

            CollectX2But.GetComponent<Image>().color = new Color32(219, 140, 46, 255);
            if (!CollectX2But.GetComponent<Animation>().isPlaying)
            {
                CollectX2But.GetComponent<Animation>().Play();
            }

            if (ContPanel.activeSelf)
            {
                loaderTimer += Time.deltaTime;
            }


            // Fills one loader image per whole second; for example, at 3.4 seconds images 0 to 2
            // are filled. The limit of 10 requires at least 10 loader images.
            if ((int)loaderTimer <= 10)
            {
                for (int i = 0; i < (int)loaderTimer; i++)
                {
                    loadImgs[i].sprite = loadSprites[1];
                }
            }

            if (loaderTimer >= 11)
            {
                showButton = false;
                loaderTimer = 0;
                ContPanel.SetActive(false);
            }
        }


        if (armor)
        {
            // 360 pixels per second over 3 seconds drains the 1080-pixel bar to zero just as the
            // timer reaches 3.
            armorLineSize.x -= 360 * Time.deltaTime;
            armorLine.GetComponent<RectTransform>().sizeDelta = armorLineSize;

            timer += Time.deltaTime;
            if (timer >= 3)
            {
                armorPanel.SetActive(false);
                armor = false;
                // Deactivates this object, which stops Update and the armor countdown.
                gameObject.SetActive(false);
            }
        }
        
    }

    public void CollectX2Button()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            // RewardName tells AddsManagerr which reward to grant after the ad, so it must be set
            // before show.
            AddsManagerr.RewardName = "CollectX2Coins";
            Appodeal.show(Appodeal.REWARDED_VIDEO);
            ShowCollect = false;
            CollectX2But.SetActive(false);
        }
    }

    public void ContinueGameButton()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            AddsManagerr.RewardName = "ContinueGameInArcade";
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    public void ContinueGame()
    {
        bonText.GetComponent<Text>().text = string.Empty;
        rewardText.GetComponent<Text>().text = string.Empty;
        plusCristalsText.SetActive(false);
        showButton = false;
        LoseScript.lose = false;
        GameObject[] walls = GameObject.FindGameObjectsWithTag("BlackWall");
        for (int i = 0; i < walls.Length; i++)
        {
            Destroy(walls[i]);
        }
        // The near-zero wait lets the restarted coroutines spawn walls again almost at once after
        // the old ones are destroyed.
        spawnInfinity.blackWallWaitTime = 0.01f;
        spawnInfinity.CoroutinesStart();
        spawnInfinity.StartCoroutine(spawnInfinity.SawSpawn());

        // The ball is placed 6 units below the camera centre with its velocity zeroed, and the
        // instrument 6 units above the ball.
        Ballon.transform.position = new Vector3(0, Camera.main.transform.position.y - 6, 0);
        Ballon.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Ballon.SetActive(true);
        Instrum.transform.position = Ballon.transform.position + new Vector3(0, 6, 0);
        armorLineSize = new Vector2(1080, 50);
        armorLine.GetComponent<RectTransform>().sizeDelta = armorLineSize;
        armorPanel.SetActive(true);
        armor = true;
        timer = 0;
        // A zero scale hides this object while leaving it active, so Update keeps running the
        // armor timer.
        transform.localScale = Vector2.zero;
        ScoreText.SetActive(true);

        for (int i = 0; i < loadImgs.Length; i++)
        {
            loadImgs[i].sprite = loadSprites[0];
        }
        loaderTimer = 0;

        ContPanel.SetActive(false);
    }
}
