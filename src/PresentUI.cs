/*
 * Drives the gift button and panel. It makes sure one persistent PresentTimeSystem instance
 * exists, shows that instance's countdown or READY!, and pays out crystals. Start finds or creates
 * the instance, and Update mirrors its strings and the static giftReady flag each frame. Update
 * also lights the double-reward image once a rewarded video is loaded. GetGift opens the panel
 * only when the gift is ready. Collect and CollecX2 add 10 or 20 crystals, save them, call
 * resetTimer to start a new eight-hour cycle, and close the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class PresentUI : MonoBehaviour
{
    // Can't be destroyed when changing scenes
    public GameObject PresTimeSystem;
    // Used to make it possible to check from any scene what's the value in timeSystem script
    public PresentTimeSystem timeSystem;
    // Variable used for instantiating in Start() --Can't be const
    GameObject gift;
    // Text component where time from timeSystem script is showing
    public Text timeText;
    // Panel and it's componenets
    public GameObject giftPanel;
    public Image CollectX2Img;
    public GameObject CoinsPart;


    // Timer and Gift
    private void Start()
    {
        // 1//If clone doesn't exist - create it
        // Make PresTimeSystem not destroyable when changing scenes
        // Take it's value and place in timeSystem

        // 2//If clone already exist - just place it's value in timeSystem

        if (GameObject.Find("PresTimeSystem(Clone)") == null)
        {
            // With a prefab named PresTimeSystem, Unity names the copy PresTimeSystem(Clone), the
            // name the Find above looks for. Later scene loads therefore reuse it instead of
            // starting a second timer.
            gift = Instantiate(PresTimeSystem, Vector3.zero, Quaternion.identity);
            timeSystem = gift.GetComponent<PresentTimeSystem>();
            // Kept across scene loads so the countdown keeps running while other scenes are open.
            DontDestroyOnLoad(gift);
        }
        else
        {
            timeSystem = GameObject.Find("PresTimeSystem(Clone)").GetComponent<PresentTimeSystem>();
        }

        // Display time in correct format
        timeText.text = timeSystem.hour + ":" + timeSystem.minute + ":" + timeSystem.second;
        // Display text 'READY!' and Shine if Gift is Ready
        if (PresentTimeSystem.giftReady == 1)
        {
            timeText.text = "READY!";
            timeText.GetComponentInParent<Animation>().Play();
        }
    }

    void Update()
    {
        // Turn on shine effect on X2 Coins Button when video is ready
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            // The gold tint marks the X2 option as available.
            CollectX2Img.color = new Color32(255, 197, 81, 255);
            // Checked so Play is not restarted every frame while the video stays loaded.
            if (!CollectX2Img.GetComponent<Animation>().isPlaying)
            {
                CollectX2Img.GetComponent<Animation>().Play();
            }
        }

        // Display time in correct format
        if (PresentTimeSystem.giftReady != 1)
        {
            timeText.text = timeSystem.hour + ":" + timeSystem.minute + ":" + timeSystem.second;
        }
        // Display text 'READY!' and Shine if Gift is Ready
        else if(timeText.text != "READY!")
        {
            // The text check above makes this run once per ready state, so the animation starts
            // once instead of every frame.
            timeText.text = "READY!";
            timeText.GetComponentInParent<Animation>().Play();
        }
    }

    // Collect Coins tied up to a button, but it's not a video.
    public void Collect()
    {
        // A plain collect gives 10 crystals, saved right away under intCristals.
        int gift = 10;
        MoneyScript.intCristals += gift;
        PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        // Sets giftReady back to 0 and the timer to 28800, so Update here returns to showing the
        // countdown.
        timeSystem.resetTimer();

        GameObject coinsEffect = Instantiate(CoinsPart, Vector3.zero, Quaternion.identity);
        // The effect's sound follows the stored soundsVolume setting.
        coinsEffect.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundsVolume");

        // Stopping the pulse can leave the scale mid-animation, so it is set back to 1.
        timeText.GetComponentInParent<Animation>().Stop();
        timeText.GetComponentInParent<Animation>().transform.localScale = Vector3.one;
        giftPanel.SetActive(false);
    }
    public void CollecX2()
    {
        int gift = 10;
        // Doubled to 20 crystals.
        gift *= 2;
        MoneyScript.intCristals += gift;
        PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        timeSystem.resetTimer();

        timeText.GetComponentInParent<Animation>().Stop();
        timeText.GetComponentInParent<Animation>().transform.localScale = Vector3.one;
        giftPanel.SetActive(false);
    }

    // Press button Gift to get game gifts
    public void GetGift()
    {
        // Activate the panel when gift is ready
        if (PresentTimeSystem.giftReady == 1)
        {
            giftPanel.SetActive(true);
        }
    }
    // Collec X2 Coins are tied with a button, video
    public void CollectX2Button()
    {
        // Returns without effect while no rewarded video is loaded.
        if (!Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) return;
        // RewardName is set before the ad shows, tagging which reward this video is for.
        AddsManagerr.RewardName = "CollectX2Gift";
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }
}
