/*
 * Decides what follows a finished round. It counts rounds toward an interstitial ad, and it draws
 * a weighted random panel code from per-library weight arrays. AD_Interval comes from online
 * config in Start. Update raises canShowCAADPanel after 2 seconds, and after that it counts 240
 * seconds each time the flag is false again.
 */
using UnityEngine;
using System;
using Tianti;

public class ResultADPanelConfig: MonoBehaviour{

	private static ResultADPanelConfig _instance;
	
	public static ResultADPanelConfig Instance{
		get{
			return _instance;
		}
	}

	/// <summary>
	/// Each array holds one weight per library and is indexed by libraryNum, so every array summed
	/// below must be long enough for that index.
	/// </summary>
	public int[] logInPanel;
	public int[] sharePanel;
	public int[] shakeOneShakePanel;
	public int[] recommmendPanel;
	public int[] challengePanel;
	public int[] challengeNearbyPanel;
	public int[] onSalePanel;
	public int[] removeADPanel;
	public int[] evaluatePanel;
	public int[] littleMonsterPanel;

	private int AD_Interval = 3;
	public int currentADInterval;

	private float adPanelCurrentTime = 2;
	public bool canShowCAADPanel;
	
	void Awake(){
		_instance=this;
	}

	void Start(){
		string AD_IntervalString = AppLogger.getOnlineConfig("AD_Interval",String.Empty);
		if (!String.IsNullOrEmpty(AD_IntervalString)) {
			// int.Parse throws on a non-numeric config value; an empty or missing value keeps the
			// default of 3.
			AD_Interval=int.Parse(AD_IntervalString);
		}
		currentADInterval = AD_Interval;
	}

	public void ShowResultAD(int libraryNum)
	{
		// The counter resets only when an ad is shown. With interval 3, calls leave 2, then 1,
		// then 0 and show the ad. If no ad is loaded, the counter stays at or below 0 and the next
		// call with a loaded ad shows it.
		currentADInterval = currentADInterval-1;
		if(currentADInterval<=0&&AdmobManager.Instance.IsInterstitialLoaded()&&!PlayerPrefs.HasKey("buyNoAds"))
		{
			currentADInterval=AD_Interval;
			AdmobManager.Instance.ShowInterstitial();
		}
	}

	void Update(){
		if (!canShowCAADPanel) {
			adPanelCurrentTime=adPanelCurrentTime-Time.deltaTime;
			if(adPanelCurrentTime<=0){
				canShowCAADPanel=true;
				adPanelCurrentTime=240;
			}
		}
	}

	public int calculateShowPanel(int libraryNum)
	{
		// A near-record skips the draw: with bestScore 100, any positive score of 90 or more
		// returns 1, but library 0 never takes this path.
		if(libraryNum>0&&
		   GameManager.Instance.score>=PlayerPrefs.GetInt("bestScore")*0.9f&&
		   GameManager.Instance.score>0)
		{
			//破纪录，首先显示Result面板
			return 1;
		}

		int totalRate = logInPanel[libraryNum]+
						shakeOneShakePanel[libraryNum]+
						recommmendPanel[libraryNum]+
						challengePanel[libraryNum]+
						challengeNearbyPanel[libraryNum]+
						removeADPanel[libraryNum]+
						evaluatePanel[libraryNum]+
						littleMonsterPanel[libraryNum];
		print(totalRate);
		// ran is uniform over 1 to totalRate; if every weight is 0, the range is 1 to 1 and the
		// chain falls through to 9.
		int ran = UnityEngine.Random.Range(1,totalRate+1);
		print(ran);
		int borderForShakeOneShake = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum];
		int borderForRecommand = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum]+recommmendPanel[libraryNum];
		int borderForChallenge = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum]+recommmendPanel[libraryNum]+challengePanel[libraryNum];
		int borderForChallengeNearby = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum]+recommmendPanel[libraryNum]+challengePanel[libraryNum]+challengeNearbyPanel[libraryNum];
		int borderForRemoveAD = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum]+recommmendPanel[libraryNum]+challengePanel[libraryNum]+challengeNearbyPanel[libraryNum]+removeADPanel[libraryNum];
		int borderForEvaluate = logInPanel[libraryNum]+shakeOneShakePanel[libraryNum]+recommmendPanel[libraryNum]+challengePanel[libraryNum]+challengeNearbyPanel[libraryNum]+removeADPanel[libraryNum]+evaluatePanel[libraryNum];

		// Buckets are cumulative: login weight 2 and shake weight 3 map ran 1 to 2 to code 0 and
		// ran 3 to 5 to the shake bucket.
		if(ran<=logInPanel[libraryNum]){
			return 0;
		}else if(ran>logInPanel[libraryNum]&&ran<=borderForShakeOneShake){
			if(PlayerPrefs.HasKey("alreadyShakeWithPeople")){ 
				return 4;
			}else{
			return 2;
			}
		}
		else if(ran>borderForShakeOneShake&&ran<=borderForRecommand){
			CAFunction.Instance.GetRecommendGameList();	
			return 3;
		}
		else if(ran>borderForRecommand&&ran<=borderForChallenge){
			if(PlayerPrefs.HasKey("alreadyChallenge")){
				return 2;
			}else{
				return 4;
			}

		}else if(ran>borderForChallenge&&ran<=borderForChallengeNearby){
			return 5;
		}else if(ran>borderForChallengeNearby&&ran<=borderForRemoveAD){
			//去广告
			if(PlayerPrefs.HasKey("buyNoAds")){
				return 5;
			}else{
				// The price lookup is started before code 7 is returned.
				IAPManager.Instance.GetProductPrice();
				return 7;
			}
		}
		else if(ran>borderForRemoveAD&&ran<=borderForEvaluate){
			//评价
			return 8;
		}
		else if(ran>borderForEvaluate){
			return 9;
		}
		return 9;
	}
}
