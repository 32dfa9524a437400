/*
 * Offers the player a continue from the last checkpoint, at most three times, through a rewarded
 * ad. Update shows the panel while fewer than three continues have been used and a checkpoint has
 * been reached. While a rewarded video is loaded, the panel is tinted and animated, and a loader
 * counts up while the panel is visible. After 11 seconds without a choice, the offer is withdrawn
 * for good. ContinueGame restores the balloon at its checkpoint and resets the loader.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
public class LMContinueGame : MonoBehaviour
{
    public Image[] loadImgs;
    public Sprite[] loadSprites;
    float loaderTimer;
    public AddPropeller addPropeller;
    public GameObject ContPanel;
    GameObject Balloon;    
    int gameCount;
    void Start()
    {
        gameCount = 0;
        Balloon = Camera.main.GetComponent<LMCameraMove>().balloon.gameObject;
        loaderTimer = 0;
        for (int i = 0; i < loadImgs.Length; i++)
        {
            loadImgs[i].sprite = loadSprites[0];
        }
    }

    void Update()
    {
        // A lastCheckPointNum of -1 means no checkpoint yet, so the panel stays hidden until one
        // is reached.
        if (gameCount < 3 && LMBallContact.lastCheckPointNum > -1)
        {
            ContPanel.SetActive(true);
            // Example: after one continue, the counter text ends in "1/3".
            ContPanel.transform.GetChild(1).GetComponent<Text>().text = LevelsLangSystem.texts[MyLangSystem.langNum][22] + gameCount.ToString() + "/3";
        }

        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            ContPanel.GetComponent<Image>().color = new Color32(61, 161, 255, 255);
            if (!ContPanel.GetComponent<Animation>().isPlaying)
            {
                ContPanel.GetComponent<Animation>().Play();
            }

            if (ContPanel.activeSelf)
            {
                loaderTimer += Time.deltaTime;
            }
            
            if ((int)loaderTimer <= 10)
            {
                // Fills one image per whole second elapsed: at 4.7 seconds, images 0 to 3 show the
                // filled sprite. This needs at least ten images.
                for (int i = 0; i < (int)loaderTimer; i++)
                {
                    loadImgs[i].sprite = loadSprites[1];
                }
            }
            
            if (loaderTimer >= 11)
            {
                // Setting 5 puts gameCount past the limit of 3, so the panel never reappears.
                gameCount = 5;
                loaderTimer = 0;
                ContPanel.SetActive(false);
            }
        }

    }


    public void ContinueGameButton()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            AddsManagerr.RewardName = "ContinueGameInLevels";
            // ContinueGame runs right after the show call, without waiting for the video to
            // finish.
            Appodeal.show(Appodeal.REWARDED_VIDEO);
            ContinueGame();
        }
    }
    public void ContinueGame()     
    {
        ContPanel.SetActive(false);
        // The balloon stays frozen until CanMove is set to 1 again.
        LMBallController.CanMove = 0;
        // Restores the upward push that a wind zone may have zeroed.
        Balloon.GetComponent<LMBallController>().UpMoveSpeed = Balloon.GetComponent<LMBallController>().moveSpeedtmp;
        Balloon.SetActive(true);
        Balloon.transform.position = GameObject.FindGameObjectWithTag("Level").GetComponent<LevelBounds>().Checkpoints[LMBallContact.lastCheckPointNum].transform.position;
        Balloon.GetComponent<LMBallContact>().checkpointText.gameObject.SetActive(false);
        AddPropeller.showLevel  = true;
        LMCameraMove.gameStarted = true;
        addPropeller.addPropImg.color = new Color32(156, 183, 0, 255);
        gameCount++;
        loaderTimer = 0;
        for (int i = 0; i < loadImgs.Length; i++)
        {
            loadImgs[i].sprite = loadSprites[0];
        }
        // Deactivating this object also stops its Update.
        gameObject.SetActive(false);
    }
}
