/*
 * Fills a share panel with the current skin sprite, the score and a newly unlocked skin sprite,
 * each read at the time of the call; Start sets only the current skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour {

	private static ShareManager _instance;

	public static ShareManager Instance{
		get{
			return _instance;
		}
	}

	public Image currentSkin;

	public Image newSkin;

	public Text score;

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		SetCurrentSkin();
	}

	#region 设定当前皮肤
	public void SetCurrentSkin()
	{
		// GetInt returns 0 for a missing key, so skin 0 is shown in that case.
		currentSkin.sprite = SkinManager.Instance.SkinImages[PlayerPrefs.GetInt("usingSkin")];
	}
	#endregion

	#region 设定得分
	public void SetScore()
	{
		score.text = GameManager.Instance.score.ToString();
	}
	#endregion

	#region 设定解锁皮肤
	public void SetNewSkin()
	{
		newSkin.sprite = SkinManager.Instance.SkinImages[SkinManager.Instance.unlockSkinID];
	}
	#endregion
}
