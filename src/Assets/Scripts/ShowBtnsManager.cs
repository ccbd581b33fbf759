/*
 * Lays out the main scene and result layer buttons for four states, which UpdateShowBtnsPos
 * chooses from CalvoRo's login and ranking flags. Each state shows or hides the rank and mail
 * buttons and sets their horizontal anchors. A lone button sits at 0, two buttons sit on either
 * side of centre, and three buttons sit at the centre and both sides. Start applies the layout
 * once, so later changes need another call.
 */
using UnityEngine;
using DG.Tweening;
using Dranovex.CalvoRo;

public class ShowBtnsManager : MonoBehaviour {

	private static ShowBtnsManager _instance;

	public static ShowBtnsManager Instance{
		get{
			return _instance;
		}
	}

	public GameObject mainSceneSettingBtn;
	public GameObject mainSceneRankBtn;
	public GameObject mainSceneRankTip;
	public GameObject mainSceneMailBtn;
	public GameObject mainSceneMailTip;

	public GameObject resultLayerReplayBtn;
	public GameObject resultLayerRankBtn;
	public GameObject resultLayerRankTip;
	public GameObject resultLayerMailBtn;
	public GameObject resultLayerMailTip;

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {	
		UpdateShowBtnsPos();
	}

	//已登录,未读榜
	public void AccountLogInNoRankingOpen()
	{
		(mainSceneSettingBtn.transform as RectTransform).DOAnchorPosX(100,0);
		(mainSceneMailBtn.transform as RectTransform).DOAnchorPosX(-100,0);
		// The moves above use duration 0, so they snap into place instead of animating.
		mainSceneRankBtn.SetActive(false);
		mainSceneMailBtn.SetActive(true);

		(resultLayerReplayBtn.transform as RectTransform).DOAnchorPosX(80,0);
		(resultLayerMailBtn.transform as RectTransform).DOAnchorPosX(-150,0);
		resultLayerRankBtn.SetActive(false);
		resultLayerMailBtn.SetActive(true);
	}

	//未登录,未读榜
	public void AccountNotLogInNoRankingOpen()
	{
		// With neither feature, only the setting and replay buttons remain, centred at 0.
		mainSceneMailBtn.SetActive(false);
		mainSceneRankBtn.SetActive(false);
		resultLayerRankBtn.SetActive(false);
		resultLayerMailBtn.SetActive(false);

		(mainSceneSettingBtn.transform as RectTransform).DOAnchorPosX(0,0);
		(resultLayerReplayBtn.transform as RectTransform).DOAnchorPosX(0,0);
	}

	//未登录,已读榜
	public void AccountNotLogInRankingOpen()
	{
		// Rank takes the spot mail has in the logged-in layout: 100 and -100 on the main scene, 80
		// and -150 on the result layer.
		mainSceneMailBtn.SetActive(false);
		mainSceneRankBtn.SetActive(true);
		(mainSceneSettingBtn.transform as RectTransform).DOAnchorPosX(100,0);
		(mainSceneRankBtn.transform as RectTransform).DOAnchorPosX(-100,0);

		(resultLayerReplayBtn.transform as RectTransform).DOAnchorPosX(80,0);
		(resultLayerRankBtn.transform as RectTransform).DOAnchorPosX(-150,0);
		resultLayerRankBtn.SetActive(true);
		resultLayerMailBtn.SetActive(false);
	}

	//已登录,已读榜
	public void AccountLogInRankingOpen()
	{
		// All three buttons show: setting and replay centred, rank at 200 and 229, mail at -200
		// and -229.
		mainSceneMailBtn.SetActive(true);
		mainSceneRankBtn.SetActive(true);
		(mainSceneSettingBtn.transform as RectTransform).DOAnchorPosX(0,0);
		(mainSceneRankBtn.transform as RectTransform).DOAnchorPosX(200,0);
		(mainSceneMailBtn.transform as RectTransform).DOAnchorPosX(-200,0);

		(resultLayerReplayBtn.transform as RectTransform).DOAnchorPosX(0,0);
		(resultLayerRankBtn.transform as RectTransform).DOAnchorPosX(229,0);
		(resultLayerMailBtn.transform as RectTransform).DOAnchorPosX(-229,0);
		resultLayerRankBtn.SetActive(true);
		resultLayerMailBtn.SetActive(true);
	}

	public void UpdateShowBtnsPos()
	{
		// Login is checked first and ranking second, which gives the four layouts.
		if(CalvoRo.IsAccountLogin())
		{
			if(CalvoRo.IsRankingOpened())
			{
				AccountLogInRankingOpen();
			}else
			{
				AccountLogInNoRankingOpen();
			}
		}else
		{
			if(CalvoRo.IsRankingOpened())
			{
				AccountNotLogInRankingOpen();
			}else
			{
				AccountNotLogInNoRankingOpen();
			}
		}
	}
}
