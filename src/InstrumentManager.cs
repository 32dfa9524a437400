/*
 * Drives the tool shop. Awake loads ownership flags and ad-watch counts from PlayerPrefs and tints
 * each tool's material white when owned or black when not. FixedUpdate spins owned tool models and
 * labels the tool the snap scroller has selected. While the first panel is open, Update picks
 * which select button, buy button, watch-ad button or message to show for that tool, based on its
 * ad count, the crystal balance and whether a rewarded video is loaded. Button handlers then buy a
 * tool, select one or start a rewarded video, saving ownership, the chosen tool and the crystal
 * balance back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
public class InstrumentManager : MonoBehaviour
{
    public SnapScrollingShopInstuments SnapScrollingShopInstuments;
    public GameObject SelectBut;
	public Image instrSelectedImg;
	/// <summary>
	/// Index of the tool in use, shared statically and saved under "instrumentNum". Update compares
	/// it with the scroller selection to tell the current tool apart from the others.
	/// </summary>
	public static int instrumentNum;
    public Transform[] instruments;
	public GameObject[] Panels;
	public Text InstrNameText;
	public AudioClip[] clickAudios;
	public AudioSource selectClickAudio;
	public Material[] toolMats;
	/// <summary>
	/// Per-tool ownership flags, where 1 means owned. Index 0 is always owned, so the first tool
	/// never reaches the purchase branch in Update.
	/// </summary>
	public int[] bought;
	/// <summary>
	/// Reward keys given to AddsManagerr before a rewarded video. Entries 0, 1 and 2 serve tools 1,
	/// 2 and 4.
	/// </summary>
	private string[] RewardNames = { "GetHairDryer", "GetVacCleaner", "GetHeadGun" };
	/// <summary>
	/// Watched-ad counts, also indexed 0, 1 and 2 for tools 1, 2 and 4. Update shows them against
	/// targets of 5, 5 and 8.
	/// </summary>
	public static int[] toolsAdsWatchCount;
	/// <summary>
	/// One price panel per purchasable tool, indexed by tool number minus one. Panels 0, 1 and 3
	/// hold their buy button, watch button and message as their last three children.
	/// </summary>
	public GameObject[] Prices;
	public GameObject GetCoinsBut;
	private void boughtCheck(){
    	// The array is sized by instruments, not by saved data. Missing keys read as 0, so a tool
    	// that was never bought stays unowned.
    	bought = new int[instruments.Length]; bought[0] = 1;
        for(int i=1;i < bought.Length; i++){
        	bought[i] = PlayerPrefs.GetInt("bought" + i.ToString());
        }
    }
    private void toolsAdsWatchCountCheck(){
    	toolsAdsWatchCount = new int[3];
        for(int i=0;i<toolsAdsWatchCount.Length;i++){
        	toolsAdsWatchCount[i] = PlayerPrefs.GetInt("toolsAdsWatchCount" + i.ToString());
        }
    }
	/// <summary>
	/// Used before showing a single price panel, so that only one panel is ever visible at a time.
	/// </summary>
	private void ClosePrices(){
		for (int i = 0; i < Prices.Length; i++){
			Prices[i].SetActive(false);
		}
	}
	void Awake(){
		boughtCheck();
		toolsAdsWatchCountCheck();
		// Tool 0 starts owned and its material is not tinted here. toolMats needs an entry for
		// every instrument index and at least six entries in all, since entry 5 mirrors tool 2
		// below.
		for(int i = 1; i < bought.Length;i++){
			if(bought[i] == 1){toolMats[i].color = Color.white;}
			else {toolMats[i].color = Color.black;}
		}
		// Material 5 shares tool 2's owned state, and BuyTool whitens it together with tool 2.
		if(bought[2] == 1){
			toolMats[5].color = Color.white;
		}
		else {
			toolMats[5].color = Color.black;
		}
	}
	void Start(){
		selectClickAudio = GetComponent<AudioSource>();
		// Unset keys read as 0, so a first launch starts with zero sound volume and with tool 0 in
		// use.
		selectClickAudio.volume = PlayerPrefs.GetFloat("soundsVolume");
		instrumentNum = PlayerPrefs.GetInt("instrumentNum");
	}
    void FixedUpdate(){
    	// Owned tools turn at 30 degrees per second about Y. At a 0.02 s fixed step that is 0.6
    	// degrees per tick.
    	for(int i = 0; i < instruments.Length;i++){
    		if(bought[i] == 1){
    			instruments[i].Rotate(0f,30f*Time.fixedDeltaTime,0f);
    		}
    	}
    	// A selection outside 0 to 4 leaves the previous label in place.
    	if(SnapScrollingShopInstuments.selectedInstID == 0){
    		InstrNameText.text = "fan";
    	}
    	else if(SnapScrollingShopInstuments.selectedInstID == 1){
    		InstrNameText.text = "hairdryer";
    	}
    	else if(SnapScrollingShopInstuments.selectedInstID == 2){
    		InstrNameText.text = "hoover";
    	}
    	else if(SnapScrollingShopInstuments.selectedInstID == 3){
    		InstrNameText.text = "blower";
    	}
    	else if(SnapScrollingShopInstuments.selectedInstID == 4){
    		InstrNameText.text = "heat gun";
    	}
    }
    void Update(){
    	// All shop button logic runs only while the first panel is open. On other panels the
    	// buttons keep whatever state they last had.
    	if(Panels[0].activeSelf){
    		// Child 0 of each price panel holds the progress text. For example, 3 watched ads for
    		// tool 1 reads "3/5". Panel 2 has no counter because tool 3 unlocks by level.
    		Prices[0].transform.GetChild(0).GetComponent<Text>().text = toolsAdsWatchCount[0].ToString() + "/5";
    		Prices[1].transform.GetChild(0).GetComponent<Text>().text = toolsAdsWatchCount[1].ToString() + "/5";
			Prices[3].transform.GetChild(0).GetComponent<Text>().text = toolsAdsWatchCount[2].ToString() + "/8";
    		// There are three states: browsing an owned tool (offer select), browsing an unowned
    		// tool (offer purchase routes), or viewing the tool in use (show the selected mark).
    		if(SnapScrollingShopInstuments.selectedInstID != instrumentNum){
    			if(bought[SnapScrollingShopInstuments.selectedInstID] == 1){
    				SelectBut.SetActive(true);
					instrSelectedImg.gameObject.SetActive(false);
					ClosePrices();
					// Stopping the pulse leaves the button at whatever scale the animation had
					// reached, so the scale is reset to one.
					GetCoinsBut.GetComponent<Animation>().Stop();
					GetCoinsBut.transform.localScale = Vector3.one;
    			}
    			else {
    				SelectBut.SetActive(false);
    				instrSelectedImg.gameObject.SetActive(false);
    				// Tool 1 needs 5 watched ads and 85 crystals, and the four branches cover each
    				// pass/fail pair. For example, 3 ads and 100 crystals hides buy, stops the
    				// pulse and offers another video if one is loaded.
    				if(SnapScrollingShopInstuments.selectedInstID == 1){
    					if(toolsAdsWatchCount[0] >= 5 && MoneyScript.intCristals >= 85){
    						// The buy button shows only when both the ad count and the balance are
    						// met.
    						Prices[0].transform.GetChild(Prices[0].transform.childCount - 3).gameObject.SetActive(true);
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							if(GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Stop();
									GetCoinsBut.transform.localScale = Vector3.one;
							}
    					}
						else if(toolsAdsWatchCount[0] < 5 && MoneyScript.intCristals >= 85){
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 3).gameObject.SetActive(false);
							if(GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Stop();
									GetCoinsBut.transform.localScale = Vector3.one;
							}
							// Without a loaded rewarded video, the watch button is swapped for the
							// message at PricesTexts index 2 in the current language.
							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if(toolsAdsWatchCount[0] < 5 && MoneyScript.intCristals < 85){
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 3).gameObject.SetActive(false);
							if(!GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Play();
							}
							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if(toolsAdsWatchCount[0] >= 5 && MoneyScript.intCristals < 85){
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 3).gameObject.SetActive(false);
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
							Prices[0].transform.GetChild(Prices[0].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][22];
							if(!GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Play();
							}
						}
    				}
    				else if(SnapScrollingShopInstuments.selectedInstID == 2){
						if(toolsAdsWatchCount[1] >= 5 && MoneyScript.intCristals >= 90){
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 3).gameObject.SetActive(true);
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							if(GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Stop();
									GetCoinsBut.transform.localScale = Vector3.one;
							}
						}
						else if(toolsAdsWatchCount[1] < 5 && MoneyScript.intCristals >= 90){
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 3).gameObject.SetActive(false);
							if(GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Stop();
									GetCoinsBut.transform.localScale = Vector3.one;
							}

							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if(toolsAdsWatchCount[1] < 5 && MoneyScript.intCristals < 90){
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 3).gameObject.SetActive(false);
							if(!GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Play();
							}
							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if(toolsAdsWatchCount[1] >= 5 && MoneyScript.intCristals < 90){
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 3).gameObject.SetActive(false);
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
							Prices[1].transform.GetChild(Prices[1].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][22];
							if(!GetCoinsBut.GetComponent<Animation>().isPlaying){
									GetCoinsBut.GetComponent<Animation>().Play();
							}
						}
    				}
    				else if(SnapScrollingShopInstuments.selectedInstID == 3){
    					if(GetCoinsBut.GetComponent<Animation>().isPlaying){
    						GetCoinsBut.GetComponent<Animation>().Stop();
							GetCoinsBut.transform.localScale = Vector3.one;
    					}
    					if(LevelsManager.UnlockedLevels >= 5){
    						Prices[2].transform.GetChild(0).gameObject.SetActive(true);
    						Prices[2].GetComponent<Text>().text = string.Empty;
    					}
    					else {
    						Prices[2].transform.GetChild(0).gameObject.SetActive(false); //BUY button
    						Prices[2].GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][6];
    					}
    				}
    				else if(SnapScrollingShopInstuments.selectedInstID == 4)
					{
						// Tool 4 follows the tool 1 pattern with 8 ads and 140 crystals.
						if (toolsAdsWatchCount[2] >= 8 && MoneyScript.intCristals >= 140)
						{
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 3).gameObject.SetActive(true);
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							if (GetCoinsBut.GetComponent<Animation>().isPlaying)
							{
								GetCoinsBut.GetComponent<Animation>().Stop();
								GetCoinsBut.transform.localScale = Vector3.one;
							}
						}
						else if (toolsAdsWatchCount[2] < 8 && MoneyScript.intCristals >= 140)
						{
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 3).gameObject.SetActive(false); //BUY button
							if (GetCoinsBut.GetComponent<Animation>().isPlaying)
							{
								GetCoinsBut.GetComponent<Animation>().Stop();
								GetCoinsBut.transform.localScale = Vector3.one;
							}
							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
            					Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if (toolsAdsWatchCount[2] < 8 && MoneyScript.intCristals < 140)
						{
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 3).gameObject.SetActive(false);//BUY button
							if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
							{
								GetCoinsBut.GetComponent<Animation>().Play();
							}
							if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(true); //watch button
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(false); //isn't loaded video
							}
							else {
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
            					Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][2];
								Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(false); //watch button
							}
						}
						else if (toolsAdsWatchCount[2] >= 8 && MoneyScript.intCristals < 140)
						{
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 3).gameObject.SetActive(false);
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 2).gameObject.SetActive(false); //watch button
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).gameObject.SetActive(true); //isn't loaded video button
							Prices[3].transform.GetChild(Prices[3].transform.childCount - 1).GetComponent<Text>().text = LangsInMenu.PricesTexts[MyLangSystem.langNum][22];
							if (!GetCoinsBut.GetComponent<Animation>().isPlaying)
							{
								GetCoinsBut.GetComponent<Animation>().Play();
							}
						}
					}
					// Hides every price panel, then shows only the selected tool's panel.
					// Selection 0 never gets here because tool 0 is always owned, so the index
					// stays at 0 or above.
					ClosePrices();
					Prices[SnapScrollingShopInstuments.selectedInstID - 1].SetActive(true);
    			}
    		}
    		else {
    			// The tool in use shows the selected mark, with no buttons and no pulse.
    			instrSelectedImg.gameObject.SetActive(true);
    			SelectBut.SetActive(false);
    			ClosePrices();
				GetCoinsBut.GetComponent<Animation>().Stop();
					GetCoinsBut.transform.localScale = Vector3.one;
    		}
    	}
    }
	/// <summary>
	/// Serves the buy button, which Update shows only when the tool's requirements are met; the
	/// balance is not checked again here. A purchase also makes the tool the one in use.
	/// </summary>
	public void BuyTool(){
		selectClickAudio.clip = clickAudios[2];
		selectClickAudio.Play();
		instrumentNum = SnapScrollingShopInstuments.selectedInstID;
		PlayerPrefs.SetInt("instrumentNum",instrumentNum);
		// Ownership is saved per tool under "bought" plus its index, the same key boughtCheck
		// reads at startup.
		bought[SnapScrollingShopInstuments.selectedInstID] = 1;
		PlayerPrefs.SetInt("bought"+SnapScrollingShopInstuments.selectedInstID.ToString(),bought[SnapScrollingShopInstuments.selectedInstID]);
		toolMats[SnapScrollingShopInstuments.selectedInstID].color = Color.white;
		if(SnapScrollingShopInstuments.selectedInstID == 2){
			toolMats[5].color = Color.white;
		}
		// Charges match Update's thresholds: 85, 90 and 140 crystals for tools 1, 2 and 4, while
		// tool 3 is free. For example, buying tool 2 with 200 crystals leaves 110, which is saved
		// at once.
		if(SnapScrollingShopInstuments.selectedInstID == 1){
			MoneyScript.intCristals -= 85;PlayerPrefs.SetInt("intCristals",MoneyScript.intCristals);
		}
		else if(SnapScrollingShopInstuments.selectedInstID == 2){
			MoneyScript.intCristals -= 90;PlayerPrefs.SetInt("intCristals",MoneyScript.intCristals);
		}
		else if(SnapScrollingShopInstuments.selectedInstID == 4){
			MoneyScript.intCristals -= 140;PlayerPrefs.SetInt("intCristals",MoneyScript.intCristals);
		}
	}
	/// <summary>
	/// Only switches the tool in use and saves it. Update shows the select button only for owned
	/// tools.
	/// </summary>
	public void InstrumentSelect(){
		selectClickAudio.clip = clickAudios[1];
		selectClickAudio.Play();
		instrumentNum = SnapScrollingShopInstuments.selectedInstID;
		PlayerPrefs.SetInt("instrumentNum",instrumentNum);
	}
	/// <summary>
	/// Exactly one panel stays active, and a num outside the array hides them all. Switching panels
	/// also stops and resets the coin button pulse, since Update no longer manages it away from the
	/// first panel.
	/// </summary>
	public void panelChoose(int num){
		for(int i = 0; i < Panels.Length;i++){
			if(i == num){
				Panels[i].SetActive(true);
			}
			else {
				Panels[i].SetActive(false);
			}
		}
		selectClickAudio.clip = clickAudios[0];
		selectClickAudio.Play();
		GetCoinsBut.GetComponent<Animation>().Stop();
		GetCoinsBut.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// Sets AddsManagerr.RewardName to the selected tool's key. For any other selection, the
	/// previous key is left unchanged before the video is shown.
	/// </summary>
	public void ShowRewardedVideo(){
		if(SnapScrollingShopInstuments.selectedInstID == 1){
			AddsManagerr.RewardName = RewardNames[0];
		}
		else if(SnapScrollingShopInstuments.selectedInstID == 2){
			AddsManagerr.RewardName = RewardNames[1];
		}
		else if(SnapScrollingShopInstuments.selectedInstID == 4){
			AddsManagerr.RewardName = RewardNames[2];
		}
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}
    public void ShopExit(){
        // Flips the object's active state on each call, so the same handler both opens and closes
        // the shop.
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
