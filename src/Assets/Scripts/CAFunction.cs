/*
 * Connects the game to the CalvoRo platform layer: account, ranking, challenge, share, advert,
 * credit and push features. Awake registers every platform callback before calling Init and
 * OnGameLoaded, and those callbacks drive the rest of the UI through the GameManager, SkinManager,
 * ActionController, ShowBtnsManager and TimeCountManager singletons. PlayerPrefs flags record
 * one-time rewards, and the open-rank panel is decided per user id. The free-skin countdown is
 * anchored to server time, which GetRemoteTime and ResetNewSkinTime fetch. Most platform calls
 * answer through delegates, so their results arrive later rather than when the call returns.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;
using System.Text;
using Dranovex.CalvoRo;
using Dranovex;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJson;
public class CAFunction : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last CAFunction to wake is the one Instance returns.
	/// </summary>
	static CAFunction _instance;
	public Image RecommendADLayerImage;
	public GameObject pauseBtn;

	public static CAFunction Instance{
        get{
            return _instance;
        }
    }

	public Image ADImage;
	public Image Game1Image;
	public Image Game2Image;
	public Text Game1Des;
	public Text Game2Des;
	public Text Game1Name;
	public Text Game2Name;
	/// <summary>
	/// Target of GotoGame. Both GetRecommendGameList and GetCAAD write it, so it holds whichever of
	/// them answered last.
	/// </summary>
	int gameID;
	int game2ID;

	/// <summary>
	/// Becomes true when a credit spend for a revive fails with error code 10011. This class only
	/// sets it and never clears it.
	/// </summary>
	public bool isLogInFromReviveLayer;

	/// <summary>
	/// All callbacks are registered before CalvoRo.Init, so no platform event raised during
	/// start-up finds its handler missing.
	/// </summary>
	void Awake(){
		_instance = this;

		CalvoRo.InitCloseUserCenterCallback (delegate() {
			print("用户中心关闭的监听");
			GameManager.Instance.wholeBlock.SetActive(false);
			IsShowMailTip();
			IsShowRankTip();
			ActionController.Instance.UseCAGoldLoginPanelOutAction();
			ActionController.Instance.CAGoldMessagePanelOutAction();
			ActionController.Instance.NotEnoughCAGoldPanelOutAction();

			print("GameManager.Instance.currentLayer"+GameManager.Instance.currentLayer);
			// && binds tighter than ||, so this reads (not started, ended and on layer 1) or layer
			// 0 or (layer 2 and not started). The push handler below uses the same screen test.
			if(!GameManager.Instance.isStart&&GameManager.Instance.isEnd&&GameManager.Instance.currentLayer==1||GameManager.Instance.currentLayer==0||(GameManager.Instance.currentLayer==2&&!GameManager.Instance.isStart)){
				// Each reward flag moves from absent (not earned) to 1 (earned, popup still owed)
				// to 2 (popup shown). Only one popup is shown per close, in the order login,
				// challenge, shake. A flag left at 1 waits for a later close.
				if(PlayerPrefs.GetInt("alreadyLogin")==1){
					print("关闭平台出现获得新皮肤的弹窗");
					// On layer 2 the skin list is on screen, so it is rearranged and scrolled to
					// the new skin before the popup opens.
					SkinManager.Instance.unlockSkinID=1;
					if(GameManager.Instance.currentLayer==2){
						SkinManager.Instance.UpdateLockUnlockSkinPos();
						SkinManager.Instance.ScrollToNewGetSkin(SkinManager.Instance.unlockSkinID);
					}
					
					PlayerPrefs.SetInt("alreadyLogin",2);
					ActionController.Instance.NewSkinLayerInAction();
				}
				else if(PlayerPrefs.GetInt("alreadyChallenge")==1){
					print("关闭平台出现获得新皮肤的弹窗");
					SkinManager.Instance.unlockSkinID=3;
					
					PlayerPrefs.SetInt("alreadyChallenge",2);
					ActionController.Instance.NewSkinLayerInAction();
				}
				else if(PlayerPrefs.GetInt("alreadyShakeWithPeople")==1){
					print("关闭平台出现获得新皮肤的弹窗");
					SkinManager.Instance.unlockSkinID=2;
					if(GameManager.Instance.currentLayer==2){
						SkinManager.Instance.UpdateLockUnlockSkinPos();
						SkinManager.Instance.ScrollToNewGetSkin(SkinManager.Instance.unlockSkinID);
					}
					PlayerPrefs.SetInt("alreadyShakeWithPeople",2);
					ActionController.Instance.NewSkinLayerInAction();
				}
			}
		});
		
		CalvoRo.InitCloseLBSCallback (delegate(int uid) {
			print("LBS点击挑战的监听：挑战ID" + uid);
		});
		
		CalvoRo.InitUserStateChangeCallback (
			delegate {
						// The first two delegates have the same body. The third only refreshes the
						// buttons and the rank flag.
						ShowBtnsManager.Instance.UpdateShowBtnsPos();
						SkinManager.Instance.guideMissionBtn.SetActive(false);
						SkinManager.Instance.skinDes.text = SkinConfig.Instance.skinDes[SkinManager.Instance.currentSkinNum];
                        print("监听用户状态：登录");

						UserDetailInfo userDetail = UserDetailInfo.JsonToObject(CalvoRo.GetMyUserDetailInfo());
						if(CalvoRo.IsRankingOpened()){
							// Records the per-uid open-rank key without showing the panel. As a
							// result, ShouldShowOpenRankPanel later skips that panel for this uid.
							if(PlayerPrefs.HasKey("is"+userDetail.uid+"OpenRank")){
							}else{
								PlayerPrefs.SetInt("is"+userDetail.uid+"OpenRank",1);
							}
						}else{
							
						}


						// The login reward is granted at most once per device, the first time this
						// key is missing. The flag is set to 1 so the popup appears when the user
						// center closes.
						if(PlayerPrefs.HasKey("alreadyLogin")){
						}else{
							FirstTimeLogInReward();
							PlayerPrefs.SetInt("alreadyLogin",1);
							// Switches the result-screen advert source to 1. If the result screen
							// is already showing, its ads panel is pulled out and pushed in again
							// so it rebuilds from the new source.
							GameManager.Instance.currentResultADPanelLibrary = 1;
							if(GameManager.Instance.currentLayer==1&&GameManager.Instance.isEnd){
								ActionController.Instance.ResultLayerAdsPanelOutAction();
								ActionController.Instance.ResultLayerAdsPanelInAction();
							
							}
							
						}
						// If a round is in progress on layer 1, the user center is hidden so it
						// does not stay over live gameplay.
						if(GameManager.Instance.isStart&&!GameManager.Instance.isEnd&&GameManager.Instance.currentLayer==1){
							CalvoRo.HideUserCenter();
						}
                    },
					delegate {
						ShowBtnsManager.Instance.UpdateShowBtnsPos();
						SkinManager.Instance.guideMissionBtn.SetActive(false);
						SkinManager.Instance.skinDes.text = SkinConfig.Instance.skinDes[SkinManager.Instance.currentSkinNum];
                        print("监听用户状态：注册");

						UserDetailInfo userDetail = UserDetailInfo.JsonToObject(CalvoRo.GetMyUserDetailInfo());
						if(CalvoRo.IsRankingOpened()){
							if(PlayerPrefs.HasKey("is"+userDetail.uid+"OpenRank")){

							}else{
								PlayerPrefs.SetInt("is"+userDetail.uid+"OpenRank",1);
							}
						}else{

						}


						if(PlayerPrefs.HasKey("alreadyLogin")){
						}else{
							FirstTimeLogInReward();
							PlayerPrefs.SetInt("alreadyLogin",1);
							GameManager.Instance.currentResultADPanelLibrary = 1;
							if(GameManager.Instance.currentLayer==1&&GameManager.Instance.isEnd){
								ActionController.Instance.ResultLayerAdsPanelOutAction();
								ActionController.Instance.ResultLayerAdsPanelInAction();
							
							}

						}
						if(GameManager.Instance.isStart&&!GameManager.Instance.isEnd&&GameManager.Instance.currentLayer==1){
							CalvoRo.HideUserCenter();
						}
					},
                    delegate {
						ShowBtnsManager.Instance.UpdateShowBtnsPos();
						UserDetailInfo userDetail = UserDetailInfo.JsonToObject(CalvoRo.GetMyUserDetailInfo());
						if(CalvoRo.IsRankingOpened()){
							if(PlayerPrefs.HasKey("is"+userDetail.uid+"OpenRank")){

							}else{
								PlayerPrefs.SetInt("is"+userDetail.uid+"OpenRank",1);
							}
						}else{

						}
                        print("监听用户状态：注销");
                    }
                );
		
		CalvoRo.InitShakeAShakeCallback (
			delegate (Dictionary<string, int> reward) {
				StringBuilder sb = new StringBuilder("摇一摇监听：\n");
				SkinManager.Instance.guideMissionBtn.SetActive(false);
				SkinManager.Instance.skinDes.text = SkinConfig.Instance.skinDes[SkinManager.Instance.currentSkinNum];

				// The shake reward follows the same once-only pattern, keyed on
				// alreadyShakeWithPeople. It sets ad source 2.
				if(PlayerPrefs.HasKey("alreadyShakeWithPeople")){
				}else{
					PlayerPrefs.SetInt("alreadyShakeWithPeople",1);
					FirstTimeShakeWithPeopleReward();
					GameManager.Instance.currentResultADPanelLibrary = 2;
					if(GameManager.Instance.currentLayer==1&&GameManager.Instance.isEnd){
						ActionController.Instance.ResultLayerAdsPanelOutAction();
						ActionController.Instance.ResultLayerAdsPanelInAction();
					}
				}
			}
		);


		CalvoRo.InitDefaultPageAcceptedChallengeCallback (
			delegate (string json) {
				StringBuilder sb = new StringBuilder("挑战盒默认界面接受挑战的监听：\n");
				                                     
				AcceptChallengeInfo challenge = AcceptChallengeInfo.JsonToObject(json);
				sb.Append("\n");
				sb.Append(challenge.ToString());

				print(sb.ToString());
				
				// A challenge starts a game only when no round is running. isChallengeEnterGame
				// tells GameManager how the round began.
				if(!GameManager.Instance.isStart){
					GameManager.Instance.wholeBlock.SetActive(true);
					GameManager.Instance.isChallengeEnterGame = true;
					EnterGame();
				}
			}
		);
		
		CalvoRo.InitDefaultPageInvitedChallengeCallback (

			delegate (string json) {
				SkinManager.Instance.guideMissionBtn.SetActive(false);
				SkinManager.Instance.skinDes.text = SkinConfig.Instance.skinDes[SkinManager.Instance.currentSkinNum];
				StringBuilder sb = new StringBuilder("排行榜默认界面发起挑战的监听：\n");
				
				InviteChallengeInfo challenge = InviteChallengeInfo.JsonToObject(json);
				sb.Append("\n");
				sb.Append(challenge.ToString());
				
				print(sb.ToString());

				// The first-challenge reward below is granted whether or not a game was entered
				// here.
				if(!GameManager.Instance.isStart){
					GameManager.Instance.wholeBlock.SetActive(true);
					GameManager.Instance.isChallengeEnterGame = true;
					EnterGame();
				}

				if(PlayerPrefs.HasKey("alreadyChallenge")){
				}else{
					FirstTimeChallengeReward();
					PlayerPrefs.SetInt("alreadyChallenge",1);
					GameManager.Instance.currentResultADPanelLibrary = 2;
					if(GameManager.Instance.currentLayer==1&&GameManager.Instance.isEnd){
						ActionController.Instance.ResultLayerAdsPanelOutAction();
						ActionController.Instance.ResultLayerAdsPanelInAction();
						
					}
				}
			}
		);

		CalvoRo.InitPushOpenPageCallback (
			delegate (string type, string message) {
			StringBuilder sb = new StringBuilder("推送消息跳转的监听\n");				
				sb.Append("\n");
				sb.Append("type : ");
				sb.Append(type);
				sb.Append("\n");
				sb.Append("message : ");
				sb.Append(message);


				print(sb.ToString());
				// A push of type "top" opens the ranking and "challenge" opens the challenge list,
				// but only on the same idle screens as the user-center close handler. Any other
				// type is only logged.
				if(type=="top"){
					if(!GameManager.Instance.isStart&&GameManager.Instance.isEnd&&GameManager.Instance.currentLayer==1||GameManager.Instance.currentLayer==0||GameManager.Instance.currentLayer==2&&!GameManager.Instance.isStart){
						ShowRinkingList();
					}
				}
				if(type=="challenge"){
					if(!GameManager.Instance.isStart&&GameManager.Instance.isEnd&&GameManager.Instance.currentLayer==1||GameManager.Instance.currentLayer==0||GameManager.Instance.currentLayer==2&&!GameManager.Instance.isStart){
						ShowChallengeList();
					}
				}
		}
		);

		CalvoRo.InitCoinChangeCallback(
				delegate(int curNum){
				print("当前平台币 : "+curNum);
				// Mirrors the platform's coin count into the on-screen gold label each time it
				// changes.
				GameManager.Instance.CAGoldNumText.text = curNum.ToString();
			}
			);

		CalvoRo.InitAcceptMissionCallback(
        	delegate() {
            	print("接收打小怪兽任务");
				CalvoRo.TriggerBattleStart();
				// EnterGame hides pauseBtn, so the pause button must be re-enabled after that
				// call.
				EnterGame();
				pauseBtn.SetActive(true);
        	}
   		);

		CalvoRo.Init(0, "YOUR_APP_KEY", true, true, true, false, false, CAScreenOrientation.Portrait, false, 20);

		CalvoRo.OnGameLoaded();
	}


	void Start () {
		IsShowMailTip();
		IsShowRankTip();
	}

	public void EnterGame(){
		// From layer 0 or 2 a fresh game starts. From layer 1 the round is replayed and the result
		// layer removed. For any other layer value, only the panels are closed.
		ActionController.Instance.CloseAllPanel ();
		if (GameManager.Instance.currentLayer == 0 || GameManager.Instance.currentLayer == 2) {
			GameManager.Instance.StartGame ();
			GameManager.Instance.currentLayer = 1;
			ActionController.Instance.ScoreTextInAction ();
            		ActionController.Instance.PauseBtnInAction();
					ActionController.Instance.SliderInAction();
					ActionController.Instance.MainSceneOutAction();
					ActionController.Instance.GetEggLayerOutAction();
					// Both branches end on layer 1 with pauseBtn inactive.
					pauseBtn.SetActive(false);
		} else if(GameManager.Instance.currentLayer == 1){
			GameManager.Instance.ReplayGame ();
			GameManager.Instance.currentLayer = 1;
			ActionController.Instance.ResultLayerOutAction();
			ActionController.Instance.ScoreTextInAction ();
			GameManager.Instance.RecoverProgressBar();
            		ActionController.Instance.PauseBtnInAction();
					ActionController.Instance.SliderInAction();
					pauseBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Every id in firstLogInReward is unlocked through an "isSkin&lt;id&gt;Unlock" key. The first
	/// element becomes the highlighted new skin, so the array must not be empty.
	/// </summary>
	public void FirstTimeLogInReward(){
		for(int i=0;i<GameManager.Instance.firstLogInReward.Length;i++){
			PlayerPrefs.SetInt("isSkin"+GameManager.Instance.firstLogInReward[i]+"Unlock",1);
		}
		SkinManager.Instance.unlockSkinID = GameManager.Instance.firstLogInReward[0];
		SkinManager.Instance.UpdateSkinListImage ();
		SkinManager.Instance.UpdateLockUnlockSkinPos();
		SkinManager.Instance.UpdateLockUnLockSkinRealPos();
	}

	/// <summary>
	/// Same refresh sequence as the login reward, but for the single fixed skin id 2.
	/// </summary>
	public void FirstTimeShakeWithPeopleReward(){
		PlayerPrefs.SetInt ("isSkin" + 2 + "Unlock", 1);
		SkinManager.Instance.unlockSkinID = 2;
		SkinManager.Instance.UpdateSkinListImage ();
		SkinManager.Instance.UpdateLockUnlockSkinPos();
		SkinManager.Instance.UpdateLockUnLockSkinRealPos();
	}

	public void FirstTimeChallengeReward(){
		for(int i=0;i<GameManager.Instance.firstChallengeReward.Length;i++){
			PlayerPrefs.SetInt("isSkin"+GameManager.Instance.firstChallengeReward[i]+"Unlock",1);
		}
		SkinManager.Instance.unlockSkinID = GameManager.Instance.firstChallengeReward[0];
		SkinManager.Instance.UpdateSkinListImage ();
		SkinManager.Instance.UpdateLockUnlockSkinPos();
		SkinManager.Instance.UpdateLockUnLockSkinRealPos();
	}
	
	/// <summary>
	/// wholeBlock covers the screen while the platform layer opens. HideWholeBlock removes it 1
	/// second later through a name-based Invoke, so renaming that method silently breaks this.
	/// </summary>
	public void ShowUserCenter() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowUserCenter();
		Invoke("HideWholeBlock",1f);
	}

	public void ShowLoginLayer() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowLoginLayer();
		Invoke("HideWholeBlock",1f);
	}
	
	public void ShowRegisterLayer() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowRegisterLayer();
		Invoke("HideWholeBlock",1f);
	}
	
	public void ShowRinkingList() {
		GameManager.Instance.wholeBlock.SetActive(true);
		Invoke("HideWholeBlock",1f);
		// When ranking is not open, only a log line results. The block is still removed after 1
		// second.
		if (CalvoRo.IsRankingOpened ()) {
						CalvoRo.ShowRankingList ();
			// Rechecks the unclaimed-reward tip 1 second after the ranking list opens.
			Invoke("IsShowRankTip",1f);
		} else {
			print("未开榜");
				}
	}
	public void ShowLBSLayer() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowLBSLayer (CAUIType.LBS);
		Invoke("HideWholeBlock",1f);
	}
	public void ShowShakeOneShakeLayer() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowLBSLayer (CAUIType.ShakeAShake);
		Invoke("HideWholeBlock",1f);
	}
	public void ShowChallengeList() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowChallengeList ();
		// Rechecks the mail tip 1 second after opening, alongside the block removal.
		Invoke("IsShowMailTip",1f);
		Invoke("HideWholeBlock",1f);
	}

	public void ShowRecommendGame() {
		GameManager.Instance.wholeBlock.SetActive(true);
		CalvoRo.ShowRecommendGame();
		Invoke("HideWholeBlock",1f);
	}
	void HideWholeBlock(){
		GameManager.Instance.wholeBlock.SetActive(false);
	}
	public void ShowCAAD() {
		CalvoRo.ShowAd(AdType.platform1);
	}

	//游戏广告
	public void ShowGameAD(){
		CalvoRo.ShowAd(AdType.game1);
	}
	

	//触发分数变化
	public void TriggerScoreChange(int current, int change) {
		CalvoRo.TriggerScoreChange(current,change);
	}
    //检测是否有消息
	public void IsShowMailTip(){
		// Asynchronous. The main-scene and result-layer mail tips are set together from
		// hasChallengeMSG. If the request fails, both tips keep their current state.
		CalvoRo.GetUserBriefInfo(delegate(bool result, string json) {
			if (result) {
				MyUserBriefInfo myUserInfo = MyUserBriefInfo.JsonToObject(json);
				if(myUserInfo.hasChallengeMSG){
						ShowBtnsManager.Instance.mainSceneMailTip.SetActive(true);
						ShowBtnsManager.Instance.resultLayerMailTip.SetActive(true);
				}else{
					ShowBtnsManager.Instance.mainSceneMailTip.SetActive(false);
					ShowBtnsManager.Instance.resultLayerMailTip.SetActive(false);
				}
			}
		}
		);
	}
	//检测是否有积分可领取
	public void IsShowRankTip(){

		// A synchronous query, unlike IsShowMailTip. Both rank tips are switched on or off
		// together.
		if (CalvoRo.HasUnclaimedRankingReward ()) {
						ShowBtnsManager.Instance.mainSceneRankTip.SetActive(true);
						ShowBtnsManager.Instance.resultLayerRankTip.SetActive(true);
				}else{
			ShowBtnsManager.Instance.mainSceneRankTip.SetActive(false);
			ShowBtnsManager.Instance.resultLayerRankTip.SetActive(false);
				}
	}
    //游戏上传分数
	public void SubmitScore() {
		// sb is captured by the callback and completed when the server answers. It is printed
		// once, at the end of the callback.
		StringBuilder sb = new StringBuilder("提交分数:");
		sb.Append (GameManager.Instance.score);
		CalvoRo.SubmitScore( GameManager.Instance.score, delegate(bool result, int category, string json) {
			sb.Append(result? "提交成功" : "提交失败");
			
			if (result) {
				// On both success and failure the loading window and block are cleared before
				// anything else is shown.
				GameManager.Instance.wholeBlock.SetActive(false);
				CalvoRo.CloseLoadingWin();
				sb.Append("\n");
				sb.Append("category:" + category);
					ShowBtnsManager.Instance.UpdateShowBtnsPos();
					// Runs before the brief-info request, so the open-rank panel can appear before
					// the challenge list and the result advert.
					Instance.ShouldShowOpenRankPanel();
					CalvoRo.GetUserBriefInfo(delegate(bool result_, string json_) {
						if(result_){
							MyUserBriefInfo myUserInfo = MyUserBriefInfo.JsonToObject(json_);
							if(myUserInfo.hasChallengeMSG){
								Instance.ShowChallengeList();
								// The result advert from the current source is shown whether or
								// not there are challenge messages. It is not shown if this
								// brief-info request fails.
								ResultADPanelConfig.Instance.ShowResultAD(GameManager.Instance.currentResultADPanelLibrary);
							}else{
								//如果没有挑战消息，则展示广告

								ResultADPanelConfig.Instance.ShowResultAD(GameManager.Instance.currentResultADPanelLibrary);

							}
						}
					}
					);
					// A category of 0 skips parsing the extra submit-score info. Any other
					// category adds it to the log.
					if (category != 0) {
						SubmitScoreInfo info = SubmitScoreInfo.JsonToObject(json);
						if (info != null) {
							sb.Append("\n");
							sb.Append(info.ToString());
						}
					} 
			}else{
				GameManager.Instance.wholeBlock.SetActive(false);
				CalvoRo.CloseLoadingWin();
				ResultADPanelConfig.Instance.ShowResultAD(GameManager.Instance.currentResultADPanelLibrary);
				sb.Append("\n出错：\n");
				sb.Append(json);

			}
			
			print(sb.ToString());
				});


	}
	
	public int GetCurrentCredit(){return CalvoRo.GetCurrentCredit();}
	
	public void GetRecommendGameList() {
		StringBuilder sb = new StringBuilder("查询推荐游戏列表：");
		CalvoRo.GetRecommendGameList(1,delegate(bool result, string json) {
			sb.Append(result? "查询成功" : "查询失败");
			sb.Append("\n");
			if (result) {
				// The response is a JSON array of GameInfo. Only the first entry is used: its id
				// becomes gameID and its icon loads into RecommendADLayerImage. An empty array
				// leaves both unchanged.
				GameInfo[] gameInfos =SimpleJson.SimpleJson.DeserializeObject<GameInfo[]>(json);
				sb.Append("\n数据:\n");
				for (int i = 0; i < gameInfos.Length; i++) {
					sb.Append (gameInfos [i].ToString ());
					sb.Append ("\n");
				}
				if (gameInfos.Length > 0 && gameInfos[0] != null) {
					gameID = gameInfos[0].gameid;
					StartCoroutine(LoadImage(gameInfos [0].icon, RecommendADLayerImage));
				}

			}else{
				sb.Append("\n出错\n");
				sb.Append(json);
			}
			print(sb.ToString());
		});
	}

	public void GotoGame(){

		CalvoRo.GotoGame (gameID);

	}

	/// <summary>
	/// Downloads iconUrl and makes a sprite covering the whole texture with a centred pivot. On a
	/// download error the request is disposed and loadImage keeps its old sprite.
	/// </summary>
	IEnumerator LoadImage (string iconUrl,Image loadImage)
	{
		print("test Image Load");
		WWW www = new WWW (iconUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			www.Dispose();
			yield break;
		}

		Texture2D tex = www.texture;
		www.Dispose();
		
		Sprite sp = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height),new Vector2(0.5f,0.5f));
		loadImage.sprite = sp;
	}



	public bool IsAccountLogin() {return CalvoRo.IsAccountLogin();}

	public void ConsumeCABuyLife(){

		StringBuilder sb = new StringBuilder("消耗平台币：");
		// The revive price is 20. The same literal is used again in the credit check below.
		int num = 20;
		
		if (CalvoRo.IsAccountLogin()) {
			// The local credit balance is checked before spending. Too little credit opens the
			// not-enough-gold panel. Not being logged in opens the login prompt instead, and no
			// request is sent.
			if(GetCurrentCredit() >= 20){
				CalvoRo.ConsumeCredit(num, "复活", delegate(bool result, string json) {
					sb.Append("\n");
					sb.Append(result? "消耗成功" : "消耗失败");
					
					if (result) {
						JsonObject jo =SimpleJson.SimpleJson.DeserializeObject<JsonObject> (json);
						// A successful response carries the remaining "credit", which is only
						// logged. The revive then runs through BuyLifeLayerInOutAction and
						// GameManager.BuyLife.
						int credit = int.Parse (jo ["credit"].ToString ());
						sb.Append("\n");
						sb.Append("credit:" + credit);
						ActionController.Instance.BuyLifeLayerInOutAction();
						GameManager.Instance.BuyLife();
						
					}else{
						JsonObject jo =SimpleJson.SimpleJson.DeserializeObject<JsonObject> (json);
						// A failed response carries a numeric "code". Only 10011 is acted on, by
						// marking the next login as coming from the revive layer.
						int errorCode = int.Parse(jo["code"].ToString());
						if(errorCode==10011){
							isLogInFromReviveLayer = true;
						}else{

						}
						print("isLogInFromReviveLayer"+isLogInFromReviveLayer);
						sb.Append("\n出错：\n");
						sb.Append(json);

					}
					
					print(sb.ToString());
				});
			}else{
				ActionController.Instance.NotEnoughCAGoldPanelInAction();
			}
		} else {
			ActionController.Instance.UseCAGoldLoginPanelInAction();
		}
	}

	public void ConsumeCABuySkin(){
		
		StringBuilder sb = new StringBuilder("消耗平台币：");
		// The price comes from TimeCountManager.currentBuySkinPrice and is checked against the
		// local balance before spending.
		int num = TimeCountManager.Instance.currentBuySkinPrice;
		
		if (CalvoRo.IsAccountLogin()) {
			if(GetCurrentCredit() >= num){
		CalvoRo.ConsumeCredit(num, "买皮肤", delegate(bool result, string json) {
			sb.Append("\n");
			sb.Append(result? "消耗成功" : "消耗失败");
			
			if (result) {
								EggMachineController.Instance.animator.SetTrigger("GetSkin");
								JsonObject jo =SimpleJson.SimpleJson.DeserializeObject<JsonObject> (json);
								int credit = int.Parse (jo ["credit"].ToString ());
								sb.Append("\n");
								sb.Append("credit:" + credit);
								// A paid skin plays the egg-machine animation, rolls a random skin
								// and adds one to getSkinCount (starting at 1 when the key is
								// missing). ResetNewSkinTime then restarts the free-skin countdown
								// from server time.
								SkinManager.Instance.RandomNewSkin(1);
								if(PlayerPrefs.HasKey("getSkinCount")){
									PlayerPrefs.SetInt("getSkinCount",PlayerPrefs.GetInt("getSkinCount")+1);
								}else{
									PlayerPrefs.SetInt("getSkinCount",1);
								}
								ResetNewSkinTime();

			}else{
								GameManager.Instance.wholeBlock.SetActive(false);
				sb.Append("\n出错：\n");
				sb.Append(json);
			}
			
			print(sb.ToString());
		});
			}else{
								GameManager.Instance.wholeBlock.SetActive(false);
				ActionController.Instance.NotEnoughCAGoldPanelInAction();
			}
		} else {
			GameManager.Instance.wholeBlock.SetActive(false);
			ActionController.Instance.UseCAGoldLoginPanelInAction();
		}

	}

	public void ShareToSocial(){
		GameManager.Instance.wholeBlock.SetActive(true);
		ActionController.Instance.ShareLayerInAction();
		// The capture waits 0.8 seconds, so it happens after the share layer has begun showing.
		// InvokeShare is called by name.
		Invoke("InvokeShare",0.8f);
	}

	public void NewSkinShare(){
		GameManager.Instance.wholeBlock.SetActive(true);
		ActionController.Instance.NewSkinShareLayerInAction();
		Invoke("InvokeShare",0.8f);
	}

	public void InvokeShare(){
		string path = CalvoRo.GetWriteFilePath() + "/Share";
		StartCoroutine (
			CaptureScreen (
				        new Rect(Screen.width/2-256*(Screen.height/(float)1136),Screen.height/2-256*(Screen.height/(float)1136),512*(Screen.height/(float)1136),512*(Screen.height/(float)1136)),
						path,
						"share.png", 
						delegate(string imagePath) {
							// When the image is saved, the block and both share layers are removed
							// before the picture is handed to the platform share.
							GameManager.Instance.wholeBlock.SetActive(false);
							ActionController.Instance.NewSkinShareLayerOutAction();
							ActionController.Instance.ShareLayerOutAction();
							StringBuilder sb = new StringBuilder("分了个享:\n");
							sb.Append (imagePath);
							CalvoRo.SharePicture(SocialType.D,imagePath,delegate(bool result) {
								sb.Append(result? "分享成功" : "分享失败");
								
								print(sb.ToString());
							});
						}
				    )
			    );
	}

	IEnumerator CaptureScreen(Rect rect, string path, string name, System.Action<string> action)
	{
		// Waiting for the end of the frame means the screen is read after the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame();
		Texture2D screenShot = Tools.CaptureScreenshot(rect);
		Tools.SaveToDisk(screenShot.EncodeToPNG(),path, name);
		// The callback receives the full file path, built as path + "/" + name.
		action(path + '/' + name);
	}

	public void GetRemoteTime(){
		CalvoRo.GetRemoteTime(delegate(bool result, string json) {
			if(result){
				RemoteTime t = RemoteTime.JsonToObject (json);
				if (t == null) {
					print("解析失败");
					UnConnectNet();
				} else {
					LanguageManager.Instance.resultLayer_ReadyFreeMessage.text = LanguageTextConfig.Instance.Display_Counter;
					IsShowMailTip();
					IsShowRankTip();
					print("网络已连接");
					TimeCountManager.Instance.isConnectToNet = true;
					// The server timestamp ts is in seconds since 1970. The local-time conversion
					// is used only in the log line below.
					System.DateTime dt = new System.DateTime (1970, 1, 1);
					dt = dt.AddSeconds (t.ts).ToLocalTime();
					print("服务器时间：" + dt.ToString("yyyy-MM-dd HH:mm:ss") + " 传输时延：" + Mathf.RoundToInt((float)(t.delay/1000)));
					// The current time is ts plus delay / 1000, rounded. For example, ts 1000000
					// and delay 2400 give 1000002. That same sum is used in the countdown sums
					// below.
					print("当前时间："+(t.ts+Mathf.RoundToInt((float)(t.delay/1000))));
					if(PlayerPrefs.HasKey("getNewSkinLeftTime")){
						// getNewSkinLeftTime holds the server second at which the countdown
						// started. The wait length is getFreeSkinTimeList[getFreeSkinListNum]
						// minutes (index 0 when that key is missing). For example, a start of 1000
						// and a 30-minute entry make the skin free from second 2800 onwards.
						if (t.ts+Mathf.RoundToInt((float)(t.delay/1000)) - PlayerPrefs.GetInt("getNewSkinLeftTime") >= GameConfig.Instance.getFreeSkinTimeList[PlayerPrefs.GetInt("getFreeSkinListNum")]*60) {
							TimeCountManager.Instance.timeCount.text = LanguageTextConfig.Instance.Display_Free;
							TimeCountManager.Instance.haveFreeNewSkin = true;
							TimeCountManager.Instance.freeMessage.SetActive(false);
							
							TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(true);
							TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(false);
							TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(false);
							TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(false);
							TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(true);
							TimeCountManager.Instance.resultLayer_WatchAD.SetActive(false);
							TimeCountManager.Instance.getEggLayer_WatchAD.SetActive(false);
							TimeCountManager.Instance.newSkinLeftTime=0;
							// Once the skin is free, the pending "FreeSkin" push is cancelled and
							// the remaining time is set to 0.
							CalvoRo.CancelPush("FreeSkin");
						} else {
							// Remaining seconds equal the wait minus the elapsed time. For
							// example, a 30-minute wait with 600 seconds elapsed leaves 1800 - 600
							// = 1200.
							TimeCountManager.Instance.newSkinLeftTime= GameConfig.Instance.getFreeSkinTimeList[PlayerPrefs.GetInt("getFreeSkinListNum")]*60-((int)(t.ts+Mathf.RoundToInt((float)(t.delay/1000))) - PlayerPrefs.GetInt("getNewSkinLeftTime"));
							TimeCountManager.Instance.NewSkinLeftTimeCalculate();
							TimeCountManager.Instance.freeMessage.SetActive(true);
							
							TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(false);
							TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(true);
							TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(true);
							
							TimeCountManager.Instance.haveFreeNewSkin = false;
							TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(true);
							TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(false);

									// A reminder push is scheduled only after at least two skins
									// have been bought. getSkinCount reads as 0 when unset.
									if (PlayerPrefs.GetInt ("getSkinCount") >= 2) {
											FreeSkinReadyPush();
									}

						}
						
					}else{
						// If no countdown start is stored yet, the current server second is saved
						// as the start and the full wait is loaded.
						TimeCountManager.Instance.timeCount.text = "00:00:00";
						PlayerPrefs.SetInt("getNewSkinLeftTime",(int)t.ts+Mathf.RoundToInt((float)(t.delay/1000)));
						TimeCountManager.Instance.newSkinLeftTime=GameConfig.Instance.getFreeSkinTimeList[PlayerPrefs.GetInt("getFreeSkinListNum")]*60;
						TimeCountManager.Instance.freeMessage.SetActive(true);

						TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(false);
						TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(true);
						TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(true);
						TimeCountManager.Instance.haveFreeNewSkin = false;
						TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(true);
						TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(false);
					}
				}
			}else{
				print("请求失败");
				UnConnectNet();
			}
		});
	}

	/// <summary>
	/// Restarts the countdown from the current server second. Unlike GetRemoteTime, it leaves the
	/// result-layer countdown objects and the tips untouched.
	/// </summary>
	public void ResetNewSkinTime(){
		CalvoRo.GetRemoteTime(delegate(bool result, string json) {
			if(result){
				RemoteTime t = RemoteTime.JsonToObject (json);
				if (t == null) {
					print("解析失败");
					UnConnectNet();
				} else {
					TimeCountManager.Instance.isConnectToNet = true;
					TimeCountManager.Instance.timeCount.text = "00:00:00";
					PlayerPrefs.SetInt("getNewSkinLeftTime",(int)t.ts+Mathf.RoundToInt((float)(t.delay/1000)));
					TimeCountManager.Instance.newSkinLeftTime=GameConfig.Instance.getFreeSkinTimeList[PlayerPrefs.GetInt("getFreeSkinListNum")]*60;
					TimeCountManager.Instance.freeMessage.SetActive(true);

					TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(false);
					TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(true);
					TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(true);
					TimeCountManager.Instance.haveFreeNewSkin = false;

							if (PlayerPrefs.GetInt ("getSkinCount") >= 2) {
									FreeSkinReadyPush ();
							}
				}
			}else{
				print("请求失败");
				UnConnectNet();
			}
		});
	}

	public void UnConnectNet(){
		// Shows the offline message in all three countdown texts, hides the watch-ad entries and
		// marks TimeCountManager as disconnected, so no free skin is offered while offline.
		TimeCountManager.Instance.haveFreeNewSkin = false;
		TimeCountManager.Instance.timeCount.text = LanguageTextConfig.Instance.unconnect_MainMessage;
		TimeCountManager.Instance.selectSkinTimeCount.text = TimeCountManager.Instance.timeCount.text;
		TimeCountManager.Instance.resultLayer_TimeCount.text = TimeCountManager.Instance.timeCount.text;
		TimeCountManager.Instance.freeMessage.SetActive(false);
		TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(false);
		TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(true);
		TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(false);
		TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(false);
		TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(true);
		TimeCountManager.Instance.resultLayer_WatchAD.SetActive(false);
		TimeCountManager.Instance.getEggLayer_WatchAD.SetActive(false);
		TimeCountManager.Instance.isConnectToNet = false;
		LanguageManager.Instance.resultLayer_ReadyFreeMessage.text = LanguageTextConfig.Instance.Result_Counter;
	}

	public void GetCAAD(){
		// The response must contain at least one platform entry and two games, because indexes 0
		// and 1 are read directly. On failure only a log line results and the advert layer stays
		// closed.
		CalvoRo.GetAd(AdType.platform1,delegate(bool result, string json) {
			if(!result){
				print("平台广告出错");
				return;
			}
			ActionController.Instance.CAADLayerInAction();
			AdData data = AdData.JsonToObject(json);
			StartCoroutine(LoadImage(data.platforms[0].ToString(),ADImage));
			StartCoroutine(LoadImage(data.games[0].icon,Game1Image));
			StartCoroutine(LoadImage(data.games[1].icon,Game2Image));
			Game1Name.text = data.games[0].name;
			Game2Name.text = data.games[1].name;
			Game1Des.text = data.games[0].description;
			Game2Des.text = data.games[1].description;
			// Overwrites the gameID that GetRecommendGameList may have set. game2ID is set only
			// here.
			gameID = data.games[0].gameid;
			game2ID = data.games[1].gameid;
		});

	}

	public void DownLoadGame2(){
		CalvoRo.GotoGame (game2ID);
	}

	public void FreeSkinReadyPush(){

		// A stored isPushOpen other than 1 stops any reminder from being scheduled. When the key
		// is missing or equals 1, device push is turned on if it was off.
		if (PlayerPrefs.HasKey ("isPushOpen")) {
			if(PlayerPrefs.GetInt("isPushOpen")==1){
				if (CalvoRo.IsDevicePushOpened ()) {
					// Any earlier "FreeSkin" push is cancelled first, so only one reminder is
					// pending. The new one fires at local now plus newSkinLeftTime seconds,
					// formatted yyyy-MM-dd HH:mm:ss.
					CalvoRo.CancelPush ("FreeSkin");
					CalvoRo.DelayPush ("FreeSkin", LanguageTextConfig.Instance.push_Message, string.Format ("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now.AddSeconds (TimeCountManager.Instance.newSkinLeftTime)));
						} else {
					CalvoRo.SetDevicePushOnOff (true);
					CalvoRo.CancelPush ("FreeSkin");
					CalvoRo.DelayPush ("FreeSkin", LanguageTextConfig.Instance.push_Message, string.Format ("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now.AddSeconds (TimeCountManager.Instance.newSkinLeftTime)));
						}
			}

		} else {
			if (CalvoRo.IsDevicePushOpened ()) {
				CalvoRo.CancelPush ("FreeSkin");
				CalvoRo.DelayPush ("FreeSkin", LanguageTextConfig.Instance.push_Message, string.Format ("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now.AddSeconds (TimeCountManager.Instance.newSkinLeftTime)));
			} else {
				CalvoRo.SetDevicePushOnOff (true);
				CalvoRo.CancelPush ("FreeSkin");
				CalvoRo.DelayPush ("FreeSkin", LanguageTextConfig.Instance.push_Message, string.Format ("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now.AddSeconds (TimeCountManager.Instance.newSkinLeftTime)));
			}
		}
	}

	public void ShouldShowOpenRankPanel(){
		// Acts only on the finished-game result screen (layer 1). The panel appears the first time
		// ranking is open for this uid, and the per-uid key then stops it from appearing again.
		if (GameManager.Instance.isEnd && GameManager.Instance.currentLayer == 1) {
			UserDetailInfo userDetail = UserDetailInfo.JsonToObject(CalvoRo.GetMyUserDetailInfo());
			if (CalvoRo.IsRankingOpened ()) {
				if (PlayerPrefs.HasKey ("is" + userDetail.uid + "OpenRank")) {
			
				} else {
					PlayerPrefs.SetInt ("is" + userDetail.uid + "OpenRank", 1);
					ActionController.Instance.RankOpenLayerInAction ();
				}
			} else {
			
			}
		}
	}
}
