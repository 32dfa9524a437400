/*
 * Sets up the main menu. Awake loads crystals and settings first, picks one of two background
 * tracks and keeps it across scene loads, and spawns the ads object only when none exists. Start
 * restores the saved selections into static fields. Update handles Escape and hides the rotating
 * title while any panel is open. The other methods are button handlers that play the click sound;
 * LoadLevel expects SetLevelNum to have set LevelSystem.LevelNum first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
    public MoneyScript moneyScript;

    public GameObject AdsManager;
    public GameObject PurchGameObj;

    public SettingsScript setScript;

    public GameObject shopPanel;
    public GameObject settingsPanel;
    public GameObject CtrlChooseTutorPan;

    public GameObject LevelScroll;

    public GameObject unlockPan;

    public GameObject noAdsBut;

    public GameObject LocPan;

    public AudioSource bgAudio;
    public AudioSource clickAudioS;
    public AudioClip[] bgClips;

    public GameObject canvas;
    public GameObject bgMusic;
    public Transform balloonGameName;

    int tutorWasShown;
    /// <summary>
    /// Static, so it outlives one menu instance and lets the next Awake find the earlier track.
    /// </summary>
    static AudioSource keptBgAudio;

    void Awake()
    {
        // Called directly so the crystal count and settings are loaded before this Awake
        // continues, whatever order Unity runs Awake in.
        moneyScript.Awake();
        setScript.Awake();

        bgAudio = bgMusic.GetComponent<AudioSource>();
        // Random.Range with ints excludes its maximum, so this picks bgClips[0] or bgClips[1].
        bgAudio.clip = bgClips[Random.Range(0, 2)];
        clickAudioS = canvas.GetComponent<AudioSource>();

        // The music kept from an earlier menu load gives way to this one's, so one track plays.
        if (keptBgAudio != null) Destroy(keptBgAudio.gameObject);
        keptBgAudio = bgAudio;
        DontDestroyOnLoad(bgAudio);

        // Instantiate names its copy with "(Clone)", so this finds a copy kept from an earlier
        // load and avoids creating a second one.
        if (GameObject.Find("AdsManager(Clone)") == null)
        {
            GameObject adsGameObj = Instantiate(AdsManager, Vector3.zero, Quaternion.identity);
            DontDestroyOnLoad(adsGameObj);
        }

    }

    void Start()
    {
        // Becomes a root object, so activating or moving its old parent no longer affects it.
        balloonGameName.parent = null;

        tutorWasShown = PlayerPrefs.GetInt("tutorWasShown");

        bgAudio.Play();
        // Set to 1 so the menu runs at normal speed whatever value an earlier scene left.
        Time.timeScale = 1;
        BallonsManager.ballNum = PlayerPrefs.GetInt("ballNum");
        InstrumentManager.instrumentNum = PlayerPrefs.GetInt("instrumentNum");
        LocationsManager.locNum = PlayerPrefs.GetInt("locNum");
        SettingsScript.controlSetNum = PlayerPrefs.GetInt("controlSetNum");

        // The control tutorial shows only once: ctrlSelectTime must be 1 and the tutorial not yet
        // shown, and the flag is saved as soon as it appears.
        if (PlayerPrefs.GetInt("ctrlSelectTime") == 1 && tutorWasShown == 0)
        {
            CtrlChooseTutorPan.SetActive(true);
            PlayerPrefs.SetInt("tutorWasShown", 1);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickAudioS.Play();
            shopPanel.SetActive(false);
            settingsPanel.SetActive(false);
            LevelScroll.SetActive(false);
        }

        if (shopPanel.activeSelf || settingsPanel.activeSelf || LevelScroll.activeSelf || CtrlChooseTutorPan.activeSelf || unlockPan.activeSelf)
        {
            balloonGameName.gameObject.SetActive(false);
        }
        else
        {
            balloonGameName.gameObject.SetActive(true);
        }
        balloonGameName.Rotate(0, 0, -80 * Time.deltaTime);
    }

    public void LevelScrollActive()
     {
        clickAudioS.Play();
        LevelScroll.SetActive(!LevelScroll.activeSelf);
    }

    public void LoadLevel(int level)
    {

        // The check uses LevelNum, not level, and level indices start at 0: with UnlockedLevels 3,
        // LevelNum 0 to 2 loads and anything higher is ignored.
        if (LevelSystem.LevelNum <= LevelsManager.UnlockedLevels - 1)
        {
            SceneLoader.sceneID = level;
            SceneManager.LoadScene("Preloader");
        }
    }

    public void SetLevelNum(int levelNum)
    {
        clickAudioS.Play();
        LevelSystem.LevelNum = levelNum;
    }

    public void Exit()
    {
        clickAudioS.Play();
        Application.Quit();
    }

    public void OpenPanel()
    {
        clickAudioS.Play();
        shopPanel.SetActive(!shopPanel.activeSelf);
        settingsPanel.SetActive(false);
    }

    /// <summary>
    /// Erases every PlayerPrefs key, so the values read at startup fall back to their defaults on
    /// the next load.
    /// </summary>
    public void DeleteKeys()
    {
        clickAudioS.Play();
        PlayerPrefs.DeleteAll();
    }

    public void SettingsPanel()
    {
        clickAudioS.Play();
        settingsPanel.SetActive(!settingsPanel.activeSelf);
        shopPanel.SetActive(false);
    }

    public void CtrlTutorClose()
    {
        clickAudioS.Play();
        CtrlChooseTutorPan.SetActive(false);
    }
}
