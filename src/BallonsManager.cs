/*
 * Runs the balloon selection screen. It restores which balloons are owned and which one is
 * selected from PlayerPrefs, then each frame handles taps on balloons, unlocking or selecting them
 * and saving the result. Balloons unlock in four ways: a stored statistic reaching a threshold, a
 * crystal price paid from MoneyScript.intCristals, a count of watched rewarded videos, or videos
 * plus crystals together for the two hidden ones. The bought array and the static ballNum are the
 * shared state, and each index in bought matches the same index in ballons. When a balloon is
 * still locked, a missions panel explains why, and the two public button handlers either close
 * that panel or start a rewarded video.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

/// <summary>
/// Must sit on an object that also has an AudioSource, since Awake fetches it with GetComponent and
/// every tap branch plays through it.
/// </summary>
public class BallonsManager : MonoBehaviour
{
    /// <summary>
    /// Set to true when a tap opened the missions panel for a video-earned balloon. While it is
    /// true, Update replaces the panel's OK button with the watch-video button or the wait text.
    /// YUPButton and WatchVideoBalloons clear it.
    /// </summary>
    bool VideoReward;

    /// <summary>
    /// Shown instead of watchVideoButton while Appodeal reports no rewarded video loaded. Update
    /// toggles the pair every frame while VideoReward is set.
    /// </summary>
    public GameObject waitText;
    public GameObject watchVideoButton;

    /// <summary>
    /// YUPBut closes the missions panel through YUPButton and is hidden while a video offer is on
    /// the panel. GetClockText and GetCloudText appear once the clock or cloud balloon has enough
    /// watched videos but has not been claimed yet.
    /// </summary>
    public GameObject YUPBut;
    public GameObject GetClockText;
    public GameObject GetCloudText;
    public GameObject GetCoinsForVideoBut;

    /// <summary>
    /// Index 0 belongs to the planet balloon (bought[20]) and index 1 to the green planet balloon
    /// (bought[21]). Each black cover is hidden once its balloon is bought, and ballons[20] or
    /// ballons[21] is shown in its place.
    /// </summary>
    public GameObject[] secretBlackBalls;

    /// <summary>
    /// The first child of each price object holds a Text that Update rewrites every frame with a
    /// watched/required count. videoBallsPrices pairs with bought[18] and bought[19], and
    /// secretBallsPrices with bought[20] and bought[21].
    /// </summary>
    public GameObject[] videoBallsPrices;
    public GameObject[] secretBallsPrices;

    /// <summary>
    /// Containers that BallSelectedImg is reparented into. Update picks one by the name of the
    /// selected balloon's parent.
    /// </summary>
    public Transform ballsforScore;
    public Transform ballsforMissions;
    public Transform ballsforCristals;
    public Transform ballsforVideos;
    public Transform ballsforSecret;

    /// <summary>
    /// Marker placed under the selected balloon. Its position is recomputed every frame from
    /// ballons[ballNum].
    /// </summary>
    public Image BallSelectedImg;

    /// <summary>
    /// Index of the selected balloon in ballons and bought. It is static, so other scripts can read
    /// the choice without a reference to this component. It is saved under the key ballNum on every
    /// selection, and 0 is the default ball, which needs no unlock.
    /// </summary>
    public static int ballNum;

    /// <summary>
    /// Balloon objects in the same index order as bought. The tap handler maps scene names onto
    /// these indexes; for example, BallonTooth writes ballNum 8 and bought[8].
    /// </summary>
    public GameObject[] ballons;

    /// <summary>
    /// Ownership flags, 1 for owned and 0 otherwise. Slot 0 is never loaded from PlayerPrefs and
    /// stays 0, because the default ball is selected without any ownership check.
    /// </summary>
    public int[] bought;

    public GameObject MissionsPanel;

    public Text MissionsText;

    /// <summary>
    /// Price labels for the score-unlocked balloons, indexed 1 to 5 to match bought. A label is set
    /// to null once its balloon is unlocked.
    /// </summary>
    public Text[] BallonForScorePrice;

    /// <summary>
    /// Price badges for the crystal balloons, offset by 14: forCristalPrices[0] goes with
    /// bought[14], and so on up to forCristalPrices[3] with bought[17].
    /// </summary>
    public GameObject[] forCristalPrices;

    /// <summary>
    /// clips[0] plays on a first unlock, clips[1] on selecting the default ball or an already owned
    /// balloon, and clips[2] when a tap hits a balloon whose mission or price is not met.
    /// </summary>
    public AudioClip[] clips;

    private AudioSource touchAudio;

    /// <summary>
    /// Rewarded-video counts per balloon, loaded from PlayerPrefs in Awake. They are static, so
    /// other code can raise them. Update compares them with 5, 7, 8 and 5 respectively.
    /// </summary>
    public static int clockBallAdsWatchCount;
    public static int cloudBallAdsWatchCount;
    public static int planetBallAdsWatchCount;
    public static int planetGreenBallAdsWatchCount;

    /// <summary>
    /// Rebuilds bought from the keys bought[1] to bought[21]. A missing key reads as 0, so on a
    /// fresh install every balloon starts locked. Any values set on the public field in the
    /// inspector are replaced by this new array.
    /// </summary>
    public void BoughtCheck()
    {
        // 22 slots, so indexes 1 to 21 line up with ballons. ballons must not be longer than this,
        // because Awake and Update index bought with every ballons index.
        bought = new int[22];
        // Keys are literal strings such as bought[1]. The tap handler writes to exactly these
        // keys, so the two spellings must stay identical or saved progress is lost on reload.
        bought[1] = PlayerPrefs.GetInt("bought[1]");
        bought[2] = PlayerPrefs.GetInt("bought[2]");
        bought[3] = PlayerPrefs.GetInt("bought[3]");
        bought[4] = PlayerPrefs.GetInt("bought[4]");
        bought[5] = PlayerPrefs.GetInt("bought[5]");
        bought[6] = PlayerPrefs.GetInt("bought[6]");
        bought[7] = PlayerPrefs.GetInt("bought[7]");
        bought[8] = PlayerPrefs.GetInt("bought[8]");
        bought[9] = PlayerPrefs.GetInt("bought[9]");
        bought[10] = PlayerPrefs.GetInt("bought[10]");
        bought[11] = PlayerPrefs.GetInt("bought[11]");
        bought[12] = PlayerPrefs.GetInt("bought[12]");
        bought[13] = PlayerPrefs.GetInt("bought[13]");
        bought[14] = PlayerPrefs.GetInt("bought[14]");
        bought[15] = PlayerPrefs.GetInt("bought[15]");
        bought[16] = PlayerPrefs.GetInt("bought[16]");
        bought[17] = PlayerPrefs.GetInt("bought[17]");
        bought[18] = PlayerPrefs.GetInt("bought[18]");
        bought[19] = PlayerPrefs.GetInt("bought[19]");
        bought[20] = PlayerPrefs.GetInt("bought[20]");
        bought[21] = PlayerPrefs.GetInt("bought[21]");
    }

    /// <summary>
    /// Restores saved state and paints the shop before the first Update. BoughtCheck must run first
    /// because every later step here reads bought.
    /// </summary>
    void Awake()
    {
        BoughtCheck();
        VideoReward = false;
        // Each count defaults to 0 when its key has never been saved.
        clockBallAdsWatchCount = PlayerPrefs.GetInt("clockBallAdsWatchCount");
        cloudBallAdsWatchCount = PlayerPrefs.GetInt("cloudBallAdsWatchCount");
        planetBallAdsWatchCount = PlayerPrefs.GetInt("planetBallAdsWatchCount");
        planetGreenBallAdsWatchCount = PlayerPrefs.GetInt("planetGreenBallAdsWatchCount");
        // touchAudio has to be found here, since every tap branch sets its clip and plays it.
        touchAudio = GetComponent<AudioSource>();
        // The saved ballNum is used directly as an index into ballons at the end of this method
        // and in every Update, so it has to be within the array.
        ballNum = PlayerPrefs.GetInt("ballNum");

        // Starts at 1 so the default ball keeps its own material. Locked balloons are tinted black
        // as silhouettes, and owned ones get their display tint, which is white except for the two
        // cases below.
        for (int i = 1; i < ballons.Length; i++)
        {
            // Index 8 gets a light blue (0.62, 0.62, 1) and index 12 a light red (1, 0.62, 0.62)
            // instead of white. The tap handler applies the same colours when these two unlock, so
            // a reload looks the same as the moment of unlocking.
            if (i == 8)
            {
                if (bought[i] == 0)
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = Color.black;
                }
                else
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = new Color(0.62f, 0.62f, 1f);
                }
            }
            else if (i == 12)
            {
                if (bought[i] == 0)
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = Color.black;
                }
                else
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = new Color(1f, 0.62f, 0.62f);
                }
            }
            else
            {
                if (bought[i] == 0)
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = Color.black;
                }
                else
                {
                    ballons[i].GetComponent<MeshRenderer>().material.color = Color.white;
                }
            }
        }

        // Score balloons 1 to 5 have text price labels, and an owned one has its label emptied.
        // Indexes 6 to 13 have no label handled here.
        for (int i = 1; i < 6; i++)
        {
            if (bought[i] == 1)
            {
                BallonForScorePrice[i].text = null;
            }
        }
        // For crystal balloons, owning index 14 hides forCristalPrices[0], and so on up to index
        // 17 and forCristalPrices[3].
        for (int i = 14; i < 18; i++)
        {
            if (bought[i] == 1)
            {
                forCristalPrices[i - 14].SetActive(false);
            }
        }
        // When a video balloon is already owned, its watch-count badge is hidden. Update still
        // rewrites the badge text, but it stays invisible.
        if (bought[18] == 1)
        {
            videoBallsPrices[0].SetActive(false);
        }
        if (bought[19] == 1)
        {
            videoBallsPrices[1].SetActive(false);
        }
        // An owned secret balloon has its black cover and badge hidden and the real object shown,
        // the same swap the tap handler does on purchase.
        if (bought[20] == 1)
        {
            secretBlackBalls[0].SetActive(false);
            secretBallsPrices[0].SetActive(false);
            ballons[20].SetActive(true);
        }
        if (bought[21] == 1)
        {
            secretBlackBalls[1].SetActive(false);
            secretBallsPrices[1].SetActive(false);
            ballons[21].SetActive(true);
        }
        // Initial marker placement with a fixed 135-unit drop. Update replaces it each frame with
        // an offset scaled by the balloon's collider height, which also gives 135 for a height of
        // 1.5.
        BallSelectedImg.transform.localPosition = new Vector2(ballons[ballNum].transform.localPosition.x, ballons[ballNum].transform.localPosition.y - 135);
        BallSelectedImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs every frame in this order: refresh the progress labels and panel controls, handle at
    /// most one tap when the mouse button goes down, then place the marker and spin the owned
    /// balloons.
    /// </summary>
    void Update()
    {
        // Writes counts as watched/required; for example, 3 watched clock videos shows 3/5.
        // Because the text is rebuilt every frame, a count changed by other code appears without
        // any extra call.
        videoBallsPrices[0].transform.GetChild(0).GetComponent<Text>().text = clockBallAdsWatchCount.ToString() + "/5";
        videoBallsPrices[1].transform.GetChild(0).GetComponent<Text>().text = cloudBallAdsWatchCount.ToString() + "/7";
        secretBallsPrices[0].transform.GetChild(0).GetComponent<Text>().text = planetBallAdsWatchCount.ToString() + "/8";
        secretBallsPrices[1].transform.GetChild(0).GetComponent<Text>().text = planetGreenBallAdsWatchCount.ToString() + "/5";

        // When an unclaimed video balloon reaches its count, its badge is swapped for the claim
        // text. The claim itself only happens when the balloon is tapped.
        if (bought[18] == 0)
        {
            if (clockBallAdsWatchCount >= 5)
            {
                videoBallsPrices[0].SetActive(false);
                GetClockText.SetActive(true);
            }
        }

        // Same rule for the cloud balloon at 7 videos.
        if (bought[19] == 0)
        {
            if (cloudBallAdsWatchCount >= 7)
           {
                videoBallsPrices[1].SetActive(false);
                GetCloudText.SetActive(true);
            }
        }

        // VideoReward decides which controls the open panel shows. A video offer shows the watch
        // button only while Appodeal has a rewarded video loaded, otherwise the wait text, and it
        // hides YUPBut while the offer is up.
        if (VideoReward)
        {
            if (MissionsPanel.activeSelf)
            {
                // isLoaded is polled every frame. If a rewarded video finishes loading while the
                // panel is open, the wait text turns into the button.
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                {
                    watchVideoButton.SetActive(true);
                    waitText.SetActive(false);
                }
                else 
                {
                    waitText.SetActive(true);
                    watchVideoButton.SetActive(false);
                }
                YUPBut.SetActive(false);
            }
        }
        else 
        {
            // Outside a video offer, an open panel always shows its text and the OK button, and
            // both video controls are forced off.
            if (MissionsPanel.activeSelf)
            {
                YUPBut.SetActive(true);
                waitText.SetActive(false);
                watchVideoButton.SetActive(false);
                MissionsText.gameObject.SetActive(true);
            }
        }

        // A tap becomes a ray from the world point under the cursor, and the name of the object it
        // hits picks the branch. Names must match exactly, so a balloon renamed in the scene no
        // longer reaches its branch.
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit hit;
            // The ray points along world +Z whatever the camera's rotation, and Debug.DrawRay only
            // draws it in the editor's Scene view.
            Ray ray = new Ray(mousePos2D, Vector3.forward);
            Debug.DrawRay(mousePos2D, Vector3.forward * 20, Color.yellow);
            // Only the first collider within 20 units counts. Without a hit, nothing is selected
            // and only the marker and rotation code below runs.
            if (Physics.Raycast(ray, out hit, 20))
            {
                // The default ball needs no check: a tap always selects it with the select sound.
                if (hit.collider.gameObject.name == "Ball")
                {
                    touchAudio.clip = clips[1];
                    touchAudio.Play();
                    ballNum = 0;
                    PlayerPrefs.SetInt("ballNum", ballNum);
                }
                else if (hit.collider.gameObject.name == "Ball2")
                {
                    // Score balloons unlock without cost once the value saved under maxScore
                    // reaches a threshold, 45 here. The same block repeats for Ball3 at 55,
                    // BallonPing at 75, BallonEggplant at 30 and BallonFlower at 110.
                    if (PlayerPrefs.GetInt("maxScore") >= 45 )
                    {
                        // A bought value of 0 means this tap is the first unlock. It plays the
                        // unlock sound, lowers both UnlockedInfromation counters by one and may
                        // request an interstitial. Later taps skip all three, so each balloon
                        // lowers the counters only once.
                        if (bought[1] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            // Random.Range with int bounds excludes the upper bound, giving 0 to
                            // 100. Since 66 of those 101 values are 35 or more, an interstitial is
                            // requested on about 65% of these taps.
                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        // The rest runs on every tap of an unlocked balloon, first or not. It
                        // selects the balloon, saves the selection, whitens it and stores bought
                        // as 1 again.
                        BallonForScorePrice[1].text = null;
                        ballNum = 1;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        // Saving bought immediately keeps Awake's colours and the rotation loop in
                        // step with this unlock on the next launch.
                        bought[1] = 1;
                        PlayerPrefs.SetInt("bought[1]", bought[1]);
                    }
                    else
                    {
                        // When locked, the panel shows this balloon's mission text followed by the
                        // current best. For example, a best of 30 shows the row's text then 30,
                        // while 45 is needed.
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        // MissionsTexts is indexed by language first and then by row. Rows 0 to 12
                        // belong to ballons 1 to 13, row 13 is the shared crystal-shortage text,
                        // and rows 17 to 22 are the video offers.
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][0] + PlayerPrefs.GetInt("maxScore");
                        MissionsPanel.SetActive(true);
                        // The coin-video button's animation is stopped and its scale set back to
                        // one. That animation is only played in the branches where crystals are
                        // short.
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "Ball3")
                {
                    // Same pattern as Ball2 with a threshold of 55, text row 1 and bought[2].
                    if (PlayerPrefs.GetInt("maxScore") >= 55)
                    {
                        if (bought[2] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        BallonForScorePrice[2].text = null;
                        ballNum = 2;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[2] = 1;
                        PlayerPrefs.SetInt("bought[2]", bought[2]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][1] + PlayerPrefs.GetInt("maxScore");
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonPing")
                {
                    // Threshold 75, text row 2, bought[3].
                    if (PlayerPrefs.GetInt("maxScore") >= 75)
                    {
                        if (bought[3] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        BallonForScorePrice[3].text = null;
                        ballNum = 3;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[3] = 1;
                        PlayerPrefs.SetInt("bought[3]", bought[3]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][2] + PlayerPrefs.GetInt("maxScore");
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonEggplant")
                {
                    // Threshold 30, text row 3, bought[4]. This is the lowest score requirement of
                    // the five.
                    if (PlayerPrefs.GetInt("maxScore") >= 30)
                    {
                        if (bought[4] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        BallonForScorePrice[4].text = null;
                        ballNum = 4;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[4] = 1;
                        PlayerPrefs.SetInt("bought[4]", bought[4]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][3] + PlayerPrefs.GetInt("maxScore");
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonFlower")
                {
                    // Threshold 110, text row 4, bought[5].
                    if (PlayerPrefs.GetInt("maxScore") >= 110)
                    {
                        if (bought[5] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        BallonForScorePrice[5].text = null;
                        ballNum = 5;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[5] = 1;
                        PlayerPrefs.SetInt("bought[5]", bought[5]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][4] + PlayerPrefs.GetInt("maxScore");
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonHeart")
                {
                    // Mission balloons test other saved statistics, and from here on the panel
                    // shows progress as current/required, for example 12/30. Unlike the score
                    // balloons, they have no BallonForScorePrice label to clear.
                    if (PlayerPrefs.GetInt("playedCount") >= 30)
                    {
                        if (bought[6] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 6;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[6] = 1;
                        PlayerPrefs.SetInt("bought[6]", bought[6]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][5] + PlayerPrefs.GetInt("playedCount") + "/30";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonMouse")
                {
                    // Needs KilledByNeedleTotal of at least 12; uses text row 6.
                    if (PlayerPrefs.GetInt("KilledByNeedleTotal") >= 12)
                    {
                        if (bought[7] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 7;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[7] = 1;
                        PlayerPrefs.SetInt("bought[7]", bought[7]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][6] + PlayerPrefs.GetInt("KilledByNeedleTotal") + "/12";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonTooth")
                {
                    // Needs KilledByFireballTotal of at least 50. On unlock it takes the light
                    // blue tint Awake also uses for index 8, not white.
                    if (PlayerPrefs.GetInt("KilledByFireballTotal") >= 50)
                    {
                        if (bought[8] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 8;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.62f, 0.62f, 1f);
                        bought[8] = 1;
                        PlayerPrefs.SetInt("bought[8]", bought[8]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][7] + PlayerPrefs.GetInt("KilledByFireballTotal") + "/50";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonBee")
                {
                    // Needs KilledByBirdTotal of at least 15; uses text row 8.
                    if (PlayerPrefs.GetInt("KilledByBirdTotal") >= 15)
                    {
                        if (bought[9] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 9;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[9] = 1;
                        PlayerPrefs.SetInt("bought[9]", bought[9]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][8] + PlayerPrefs.GetInt("KilledByBirdTotal") + "/15";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonChiken")
                {
                    // Needs KilledBirdCountTotal of at least 50; uses text row 9.
                    if (PlayerPrefs.GetInt("KilledBirdCountTotal") >= 50)
                    {
                        if (bought[10] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 10;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[10] = 1;
                        PlayerPrefs.SetInt("bought[10]", bought[10]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][9] + PlayerPrefs.GetInt("KilledBirdCountTotal") + "/50";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonBull")
                {
                    // Needs KilledBirdMaxCountInOneGame of at least 20; uses text row 10.
                    if (PlayerPrefs.GetInt("KilledBirdMaxCountInOneGame") >= 20)
                    {
                        if (bought[11] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 11;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[11] = 1;
                        PlayerPrefs.SetInt("bought[11]", bought[11]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][10] + PlayerPrefs.GetInt("KilledBirdMaxCountInOneGame") + "/20";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonLight")
                {
                    // Needs YSFCountTotal of at least 30. Unlocking applies the light red tint
                    // that matches Awake's case for index 12.
                    if (PlayerPrefs.GetInt("YSFCountTotal") >= 30)
                    {
                        if (bought[12] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 12;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.62f, 0.62f);
                        bought[12] = 1;
                        PlayerPrefs.SetInt("bought[12]", bought[12]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][11] + PlayerPrefs.GetInt("YSFCountTotal") + "/30";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                else if (hit.collider.gameObject.name == "BallonDollar")
                {
                    // Needs YSFCountInOneGame of at least 10; uses text row 12.
                    if (PlayerPrefs.GetInt("YSFCountInOneGame") >= 10)
                    {
                        if (bought[13] == 0)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            UnlockedInfromation.newThings -= 1;
                            UnlockedInfromation.newBalloons -= 1;

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[1];
                            touchAudio.Play();
                        }
                        ballNum = 13;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                        hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                        bought[13] = 1;
                        PlayerPrefs.SetInt("bought[13]", bought[13]);
                    }
                    else
                    {
                        touchAudio.clip = clips[2];
                        touchAudio.Play();
                        MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][12] + PlayerPrefs.GetInt("YSFCountInOneGame") + "/10";
                        MissionsPanel.SetActive(true);
                        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                        GetCoinsForVideoBut.transform.localScale = Vector3.one;
                    }
                }
                //for cristals
                else if (hit.collider.gameObject.name == "BallonGamepad")
                {
                    // The ownership test comes before the price test, so an owned crystal balloon
                    // is just selected and never charged again.
                    if (bought[14] == 0)
                    {
                        // The price is 93. Crystals are deducted and saved under intCristals right
                        // after bought is saved; for example, 100 crystals leaves 7. With fewer
                        // than 93, the panel shows row 13 and the coin-video button animation
                        // starts instead.
                        if (MoneyScript.intCristals >= 93)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            forCristalPrices[0].SetActive(false);
                            ballNum = 14;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[14] = 1;
                            PlayerPrefs.SetInt("bought[14]", bought[14]);
                            // Deducting only after the test above means this purchase cannot take
                            // intCristals below zero.
                            MoneyScript.intCristals -= 93;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[2];
                            touchAudio.Play();
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        // An owned crystal balloon is a plain selection with the select sound and
                        // no colour change, since Awake already whitened it.
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 14;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                else if (hit.collider.gameObject.name == "BallonGearwheel")
                {
                    // Same flow at 71 crystals, with badge forCristalPrices[1] and bought[15].
                    if (bought[15] == 0)
                    {
                        if (MoneyScript.intCristals >= 71)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            forCristalPrices[1].SetActive(false);
                            ballNum = 15;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[15] = 1;
                            PlayerPrefs.SetInt("bought[15]", bought[15]);
                            MoneyScript.intCristals -= 71;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[2];
                            touchAudio.Play();
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 15;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                else if (hit.collider.gameObject.name == "BallonBigben")
                {
                    // 123 crystals, badge forCristalPrices[2], bought[16].
                    if (bought[16] == 0)
                    {
                        if (MoneyScript.intCristals >= 123)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            forCristalPrices[2].SetActive(false);
                            ballNum = 16;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[16] = 1;
                            PlayerPrefs.SetInt("bought[16]", bought[16]);
                            MoneyScript.intCristals -= 123;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[2];
                            touchAudio.Play();
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 16;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                else if (hit.collider.gameObject.name == "BallonBoxingglove")
                {
                    // 157 crystals, badge forCristalPrices[3], bought[17]; the highest crystal
                    // price here.
                    if (bought[17] == 0)
                    {
                        if (MoneyScript.intCristals >= 157)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            forCristalPrices[3].SetActive(false);
                            ballNum = 17;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[17] = 1;
                            PlayerPrefs.SetInt("bought[17]", bought[17]);
                            MoneyScript.intCristals -= 157;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);

                            int check = UnityEngine.Random.Range(0, 101);
                            if (check >= 35)
                            {
                                AddsManagerr.ShowInterstitial();
                            }
                        }
                        else
                        {
                            touchAudio.clip = clips[2];
                            touchAudio.Play();
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 17;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                //for Videos
                else if (hit.collider.gameObject.name == "BallonClock")
                {
                    // Video balloons cost no crystals. Once clockBallAdsWatchCount reaches 5, the
                    // next tap claims the balloon and hides GetClockText, which Update had shown
                    // after the count was reached.
                    if (bought[18] == 0)
                    {
                        // This test uses the same >= 5 as Update, so the claim text and a
                        // successful tap agree on when the balloon is ready.
                        if (clockBallAdsWatchCount >= 5)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            ballNum = 18;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[18] = 1;
                            PlayerPrefs.SetInt("bought[18]", bought[18]);

                            GetClockText.SetActive(false);
                        }
                        else
                        {
                            // With too few videos, the panel opens as a video offer. RewardName is
                            // set to GetClockBalloon before any video is shown, so it already
                            // holds that label when WatchVideoBalloons runs. No sound plays on
                            // this branch.
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][17];
                            AddsManagerr.RewardName = "GetClockBalloon";
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                            GetCoinsForVideoBut.transform.localScale = Vector3.one;
                            // This flag, not the panel itself, switches Update into video-offer
                            // mode. Without it, the open panel would show YUPBut instead.
                            VideoReward = true;
                        }
                    }
                    else
                    {
                        // An owned video balloon is simply selected again.
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 18;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                else if (hit.collider.gameObject.name == "BallonCloud")
                {
                    // Same as the clock balloon, with 7 videos, GetCloudBalloon and GetCloudText.
                    if (bought[19] == 0)
                    {
                        if (cloudBallAdsWatchCount >= 7)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            ballNum = 19;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            hit.collider.gameObject.GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[19] = 1;
                            PlayerPrefs.SetInt("bought[19]", bought[19]);

                            GetCloudText.SetActive(false);
                        }
                        else
                        {
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][18];
                            AddsManagerr.RewardName = "GetCloudBalloon";
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Stop();
                            GetCoinsForVideoBut.transform.localScale = Vector3.one;
                            VideoReward = true;
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 19;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
                //for secret
                else if (hit.collider.gameObject.name == "Balloon_Planet")
                {
                    // Secret balloons need both a video count and crystals. The four branches
                    // below cover every combination of the two tests. For example, 8 videos and 40
                    // crystals falls to the last branch, which asks only for crystals.
                    if (bought[20] == 0)
                    {
                        // On purchase, the cover and badge are hidden, the real balloon is shown
                        // and whitened, and 60 crystals are deducted and saved. Unlike the crystal
                        // balloons, no interstitial is requested.
                        if (planetBallAdsWatchCount >= 8 && MoneyScript.intCristals >= 60)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            secretBlackBalls[0].SetActive(false);
                            secretBallsPrices[0].SetActive(false);
                            ballons[20].SetActive(true);
                            ballNum = 20;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            ballons[20].GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[20] = 1;
                            PlayerPrefs.SetInt("bought[20]", bought[20]);
                            // Crystals are taken only after both tests passed, so meeting just one
                            // requirement never charges anything.
                            MoneyScript.intCristals -= 60;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
                        }
                        else if (planetBallAdsWatchCount < 8 && MoneyScript.intCristals < 60)
                        {
                            // Short on both: a video offer with row 19, plus the coin-video
                            // animation.
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][19];
                            AddsManagerr.RewardName = "GetPlanetBalloon";
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                            VideoReward = true;
                        }
                        else if (planetBallAdsWatchCount < 8 && MoneyScript.intCristals >= 60)
                        {
                            // Enough crystals but too few videos: a video offer only, with row 22
                            // and no coin animation.
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][22];
                            AddsManagerr.RewardName = "GetPlanetBalloon";
                            MissionsPanel.SetActive(true);
                            VideoReward = true;
                        }
                        else if (planetBallAdsWatchCount >= 8 && MoneyScript.intCristals < 60)
                        {
                            // Enough videos but short on crystals: no video offer, so VideoReward
                            // keeps its value, and the panel shows row 13 with the coin animation.
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 20;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }

                else if (hit.collider.gameObject.name == "Balloon_PlanetGreen")
                {
                    // The green planet balloon uses the same four-way split with 5 videos and 90
                    // crystals, reward GetPlanetGreenBalloon, and rows 20, 21 and 13.
                    if (bought[21] == 0)
                    {
                        if (planetGreenBallAdsWatchCount >= 5 && MoneyScript.intCristals >= 90)
                        {
                            touchAudio.clip = clips[0];
                            touchAudio.Play();

                            secretBlackBalls[1].SetActive(false);
                            secretBallsPrices[1].SetActive(false);
                            ballons[21].SetActive(true);
                            ballNum = 21;
                            PlayerPrefs.SetInt("ballNum", ballNum);
                            ballons[21].GetComponent<MeshRenderer>().material.color = Color.white;
                            bought[21] = 1;
                            PlayerPrefs.SetInt("bought[21]", bought[21]);
                            MoneyScript.intCristals -= 90;
                            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
                        }
                        else if (planetGreenBallAdsWatchCount < 5 && MoneyScript.intCristals < 90)
                        {
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][20];
                            AddsManagerr.RewardName = "GetPlanetGreenBalloon";
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                            VideoReward = true;
                        }
                        else if (planetGreenBallAdsWatchCount < 5 && MoneyScript.intCristals >= 90)
                        {
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][21];
                            AddsManagerr.RewardName = "GetPlanetGreenBalloon";
                            MissionsPanel.SetActive(true);
                            VideoReward = true;
                        }
                        else if (planetGreenBallAdsWatchCount >= 5 && MoneyScript.intCristals < 90)
                        {
                            MissionsText.text = LangsInMenu.MissionsTexts[MyLangSystem.langNum][13];
                            MissionsPanel.SetActive(true);
                            GetCoinsForVideoBut.GetComponent<Animation>().Play();
                        }
                    }
                    else
                    {
                        touchAudio.clip = clips[1];
                        touchAudio.Play();
                        ballNum = 21;
                        PlayerPrefs.SetInt("ballNum", ballNum);
                    }
                }
            }
        }

        // The marker is reparented to the container for the selected balloon's group, found by its
        // parent's name, so the local coordinates copied below are applied there. A parent name
        // not listed leaves the marker under its previous parent.
        if (ballons[ballNum].transform.parent.name == "BallonsForScore")
        {
            BallSelectedImg.transform.SetParent(ballsforScore);
        }
        else if (ballons[ballNum].transform.parent.name == "BallonsForMissions")
        {
            BallSelectedImg.transform.SetParent(ballsforMissions);
        }
        else if (ballons[ballNum].transform.parent.name == "BalloonsForCristal")
        {
            BallSelectedImg.transform.SetParent(ballsforCristals);
        }
        else if (ballons[ballNum].transform.parent.name == "BalloonsForVideos")
        {
            BallSelectedImg.transform.SetParent(ballsforVideos);
        }
        else if (ballons[ballNum].transform.parent.name == "BalloonsForSecret")
        {
            BallSelectedImg.transform.SetParent(ballsforSecret);
        }

        // The drop below the balloon scales with its collider's world height as y * 90; for
        // example, a height of 1.5 gives 135. Because this runs after the tap code, a selection
        // made this frame moves the marker in the same frame.
        float y = ballons[ballNum].GetComponent<Collider>().bounds.size.y;
        BallSelectedImg.transform.localPosition = new Vector2(ballons[ballNum].transform.localPosition.x, ballons[ballNum].transform.localPosition.y - y * 90);

        // The default ball always spins around Z at 30 degrees per second. Scaling by
        // Time.deltaTime keeps that speed independent of frame rate, for example 0.5 degrees per
        // frame at 60 fps.
        ballons[0].transform.Rotate(0f, 0f, 30 * Time.deltaTime);
        // Only owned balloons spin, so the black locked ones stay still. Index 6 turns around Z
        // like the default ball, and the rest turn around Y.
        for (int i = 1; i < ballons.Length; i++)
        {
            if (bought[i] == 1)
            {
                if (i == 6)
                {
                    ballons[i].transform.Rotate(0f, 0f, 30 * Time.deltaTime);
                }
                else {
                    ballons[i].transform.Rotate(0f, 30 * Time.deltaTime, 0f);
                }
                
            }
        }
    }

    /// <summary>
    /// Close handler for the missions panel. It clears the text and VideoReward, so the next
    /// opening starts in the plain OK-button state, and stops the coin-video animation with its
    /// scale reset.
    /// </summary>
    public void YUPButton()
    {
        touchAudio.clip = clips[1];
        touchAudio.Play();
        MissionsPanel.SetActive(false);
        MissionsText.text = null;
        VideoReward = false;
        GetCoinsForVideoBut.GetComponent<Animation>().Stop();
        GetCoinsForVideoBut.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Starts an Appodeal rewarded video and closes the panel at once, putting its controls back to
    /// the non-video state. Update only shows the button that calls this while Appodeal reports a
    /// rewarded video loaded.
    /// </summary>
    public void WatchVideoBalloons()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
        // VideoReward is cleared and YUPBut re-shown before the panel closes, so a later mission
        // tap opens the panel in the plain state.
        VideoReward = false;
        YUPBut.SetActive(true);
        waitText.SetActive(false);
        MissionsText.text = string.Empty;
        watchVideoButton.SetActive(false);
        MissionsPanel.SetActive(false);
    }
}
