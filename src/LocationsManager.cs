/*
 * Drives the location shop. Awake loads which locations are owned from PlayerPrefs and darkens the
 * rest, and Start loads the chosen location and the forest ad-watch count. FixedUpdate then works
 * out, on every physics step, which button, price panel and coin-button animation to show for the
 * ID that scrollingLocations reports as selected. SelectLocation, BuyLoc and BuyLocationForDollars
 * are UI handlers that write the choice and ownership back to PlayerPrefs, so the next Awake finds
 * them. bought, locNum and MoneyScript.intCristals are the shared state the handlers change and
 * FixedUpdate reads.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class LocationsManager : MonoBehaviour
{
    public InstrumentManager instrumentManager;
    public SnapScrollingShopLocations scrollingLocations;

    /// <summary>
    /// Location cards indexed by location ID; child 0 of each card is hidden once that location is
    /// owned.
    /// </summary>
    public GameObject[] Locations;

    /// <summary>
    /// Offset by one from location IDs: Prices[id - 1] belongs to location id, since location 0 has
    /// no price panel.
    /// </summary>
    public GameObject[] Prices;

    /// <summary>
    /// Static, and MenuUI also reloads it from the same "locNum" key.
    /// </summary>
    public static int locNum;
    public GameObject locSelectedImg;

    public GameObject SelectButton;

    /// <summary>
    /// Its animation runs as a prompt while the selected location can't be afforded; each time it
    /// is stopped its scale is reset to Vector3.one so it doesn't stay at a mid-animation size.
    /// </summary>
    public GameObject GetCoinsBut;

    /// <summary>
    /// Number of rewarded videos watched toward location 4, shown as N/10; this class only reads
    /// it.
    /// </summary>
    public static int forestLocAdsWatchCount;


    /// <summary>
    /// 1 means owned and any other value means not owned; sized to Locations and indexed by
    /// location ID.
    /// </summary>
    private int[] bought;

    void boughtCheck()
    {
        // Entry 0 is forced to 1 so the first location counts as owned without any saved key; the
        // others read BoughtLoc1, BoughtLoc2 and so on, where a missing key gives 0.
        bought = new int[Locations.Length];

        bought[0] = 1;

        for (int i = 1; i < bought.Length; i++)
        {
            bought[i] = PlayerPrefs.GetInt("BoughtLoc" + i);
        }
    }

    /// <summary>
    /// Hides every price panel; FixedUpdate calls it before re-enabling only the selected one.
    /// </summary>
    void ClosePrices()
    {
        for (int i = 0; i < Prices.Length; i++)
        {
            Prices[i].SetActive(false);
        }
    }

    void Awake()
    {
        boughtCheck();
        // Starts at 1 because location 0 is always owned and keeps the colour it has in the scene.
        for (int i = 1; i < Locations.Length; i++)
        {
            if (bought[i] == 1)
            {
                Locations[i].GetComponent<Image>().color = Color.white;
                // Owned cards lose child 0, the same step BuyLoc takes at purchase time.
                Locations[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                // Unowned cards are drawn near-black.
                Locations[i].GetComponent<Image>().color = new Color32(20, 20, 20, 255);
            }
        }
    }

    void Start()
    {
        // A missing key reads as 0, the location that is always owned.
        locNum = PlayerPrefs.GetInt("locNum");

        forestLocAdsWatchCount = PlayerPrefs.GetInt("forestLocAdsWatchCount");
    }


    void FixedUpdate()
    {
        // The selected ID is already the active location: Select is hidden, the chosen marker is
        // shown, prices are closed and the coin prompt is stopped.
        if (scrollingLocations.selectedLocID == locNum)
        {
            SelectButton.SetActive(false);
            locSelectedImg.SetActive(true);
            ClosePrices();
            if(GetCoinsBut.GetComponent<Animation>().isPlaying)
            {
                GetCoinsBut.GetComponent<Animation>().Stop();
                GetCoinsBut.transform.localScale = Vector3.one;
            }
        }
        else
        {
            locSelectedImg.SetActive(false);
            // Owned but not active: Select is offered instead of a price.
            if (bought[scrollingLocations.selectedLocID] == 1)
            {
                SelectButton.SetActive(true);
                ClosePrices();
                if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                {
                    GetCoinsBut.GetComponent<Animation>().Stop();
                    GetCoinsBut.transform.localScale = Vector3.one;
                }
            }
            else
            {
                SelectButton.SetActive(false);
                // Not owned: each ID checks its own crystal cost, and each cost must match the
                // amount BuyLoc deducts (100, 85, 120 and 110 for IDs 1 to 4).
                if (scrollingLocations.selectedLocID == 1)
                {
                    if (MoneyScript.intCristals >= 100)
                    {
                        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Stop();
                            GetCoinsBut.transform.localScale = Vector3.one;
                        }
                        // In a price panel the last child shows when crystals are short and the
                        // second-to-last when the purchase is affordable; with 90 crystals, ID 1
                        // shows the last child and starts the coin prompt, while ID 2 (cost 85)
                        // shows the second-to-last.
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(true);
                    }
                    else
                    {
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                        if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Play();
                        }
                    }
                }
                else if (scrollingLocations.selectedLocID == 2)
                {
                    if (MoneyScript.intCristals >= 85)
                    {
                        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Stop();
                            GetCoinsBut.transform.localScale = Vector3.one;
                        }
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(true);
                    }
                    else
                    {
                        if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Play();
                        }
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                    }
                }
                else if (scrollingLocations.selectedLocID == 3)
                {
                    if (MoneyScript.intCristals >= 120)
                    {
                        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Stop();
                            GetCoinsBut.transform.localScale = Vector3.one;
                        }
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(true);
                    }
                    else
                    {
                        if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Play();
                        }
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                    }
                }
                else if (scrollingLocations.selectedLocID == 4)
                {
                    // Location 4 needs both 10 watched ads and 110 crystals; child 0 shows the
                    // progress, for example "3/10".
                    Prices[scrollingLocations.selectedLocID-1].transform.GetChild(0).GetComponent<Text>().text
                        = forestLocAdsWatchCount.ToString() + "/10";

                    // The four branches cover every combination of ads >= 10 and crystals >= 110,
                    // so exactly one runs, and the third-from-last child is active only when both
                    // hold.
                    if (forestLocAdsWatchCount >= 10 && MoneyScript.intCristals >= 110)
                    {
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 3).gameObject.SetActive(true);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);

                        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Stop();
                            GetCoinsBut.transform.localScale = Vector3.one;
                        }
                    }
                    else if (forestLocAdsWatchCount >= 10 && MoneyScript.intCristals < 110)
                    {
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 3).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                        // The label comes from LangsInMenu.PricesTexts for the current langNum, so
                        // every language row needs an entry at this index.
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][22];

                        if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Play();
                        }
                    }
                    else if (forestLocAdsWatchCount < 10 && MoneyScript.intCristals < 110)
                    {
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 3).gameObject.SetActive(false);

                        if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Play();
                        }
                        // With too few ads watched, the second-to-last child shows only while
                        // Appodeal reports a rewarded video loaded; otherwise the last child shows
                        // a language string instead.
                        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                        {
                            Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(true);
                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                        }
                        else
                        {
                            Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];

                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                        }
                    }
                    else if (forestLocAdsWatchCount < 10 && MoneyScript.intCristals >= 110)
                    {
                        // Enough crystals but too few ads: the coin prompt stops, and the same
                        // ad-availability check decides which child shows.
                        Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 3).gameObject.SetActive(false);
                        
                        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                        {
                            GetCoinsBut.GetComponent<Animation>().Stop();
                            GetCoinsBut.transform.localScale = Vector3.one;
                        }
                        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
                        {
                            Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(true);
                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                        }
                        else
                        {
                            Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];

                            Prices[scrollingLocations.selectedLocID-1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 2).gameObject.SetActive(false);
                        }
                    }
                }
                else if (scrollingLocations.selectedLocID == 5)
                {
                    // Location 5 has no crystal check; its panel's last child shows only while no
                    // Appodeal interstitial is loaded.
                    if (GetCoinsBut.GetComponent<Animation>().isPlaying)
                    {
                        GetCoinsBut.GetComponent<Animation>().Stop();
                        GetCoinsBut.transform.localScale = Vector3.one;
                    }
                    if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
                    {
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(false);
                    }
                    else
                    {
                        Prices[scrollingLocations.selectedLocID - 1].transform.GetChild(Prices[scrollingLocations.selectedLocID - 1].transform.childCount - 1).gameObject.SetActive(true);
                    }
                }
                // Runs after the branch for every unowned ID and leaves only the selected ID's
                // panel active; ID 0 never reaches here because bought[0] is always 1.
                ClosePrices();
                Prices[scrollingLocations.selectedLocID - 1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Makes the selected location the active one and saves it; the click sound uses
    /// clickAudios[1].
    /// </summary>
    public void SelectLocation()
    {
        instrumentManager.selectClickAudio.clip = instrumentManager.clickAudios[1];
        instrumentManager.selectClickAudio.Play();

        locNum = scrollingLocations.selectedLocID;
        PlayerPrefs.SetInt("locNum", locNum);
    }

    /// <summary>
    /// Stops the coin prompt, sets AddsManagerr.RewardName to "ForestLocation" and asks Appodeal to
    /// show a rewarded video; this class does not count the watch itself.
    /// </summary>
    public void WatchAd()
    {
        if (GetCoinsBut.GetComponent<Animation>().isPlaying)
        {
            GetCoinsBut.GetComponent<Animation>().Stop();
            GetCoinsBut.transform.localScale = Vector3.one;
        }

        AddsManagerr.RewardName = "ForestLocation";
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    /// <summary>
    /// Marks the selected location owned and active, saves both, updates its card as Awake does,
    /// then deducts that location's crystal price; the balance is not checked here, because
    /// FixedUpdate switches to the affordable child only when the balance covers the cost.
    /// </summary>
    public void BuyLoc()
    {
        instrumentManager.selectClickAudio.clip = instrumentManager.clickAudios[2];
        instrumentManager.selectClickAudio.Play();

        locNum = scrollingLocations.selectedLocID;
        PlayerPrefs.SetInt("locNum", locNum);

        bought[scrollingLocations.selectedLocID] = 1;
        // The key follows the "BoughtLoc" + i pattern that boughtCheck reads, so the purchase is
        // found again on the next load.
        PlayerPrefs.SetInt("BoughtLoc" + scrollingLocations.selectedLocID.ToString(), bought[scrollingLocations.selectedLocID]);

        Locations[scrollingLocations.selectedLocID].GetComponent<Image>().color = Color.white;
        Locations[scrollingLocations.selectedLocID].transform.GetChild(0).gameObject.SetActive(false);

        // Example: buying ID 3 with 130 crystals leaves 10, saved under "intCristals", the key
        // MoneyScript.Awake reads.
        if (scrollingLocations.selectedLocID == 1)
        {
            MoneyScript.intCristals -= 100;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        }
        else if (scrollingLocations.selectedLocID == 2)
        {
            MoneyScript.intCristals -= 85;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        }
        else if (scrollingLocations.selectedLocID == 3)
        {
            MoneyScript.intCristals -= 120;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        }
        else if (scrollingLocations.selectedLocID == 4)
        {
            MoneyScript.intCristals -= 110;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
        }

        // For IDs other than 4, Random.Range(0, 101) yields 0 to 100, so 56 of the 101 values (45
        // to 100) show an interstitial, about a 55% chance.
        if (scrollingLocations.selectedLocID != 4)
        {
            int chance = Random.Range(0, 101);
            if (chance >= 45)
            {
                AddsManagerr.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// Grants ownership and makes the selected location active as BuyLoc does, but deducts no
    /// crystals and shows no interstitial.
    /// </summary>
    public void BuyLocationForDollars()
    {
        instrumentManager.selectClickAudio.clip = instrumentManager.clickAudios[2];
        instrumentManager.selectClickAudio.Play();

        locNum = scrollingLocations.selectedLocID;
        PlayerPrefs.SetInt("locNum", locNum);

        bought[scrollingLocations.selectedLocID] = 1;
        PlayerPrefs.SetInt("BoughtLoc" + scrollingLocations.selectedLocID.ToString(), bought[scrollingLocations.selectedLocID]);

        Locations[scrollingLocations.selectedLocID].GetComponent<Image>().color = Color.white;
        Locations[scrollingLocations.selectedLocID].transform.GetChild(0).gameObject.SetActive(false);
    }
}
