/*
 * Holds a five-step countdown display: leftTime drives a number label and a fill image.
 * ResetTimeCount restores it to 5 and disables both the ad and ca buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveManager : MonoBehaviour {

	private static ReviveManager _instance;

	public static ReviveManager Instance{
		get{
			return _instance;
		}
	}

	public Text timeCountNumText;

	public Image timeCountBG;

	public bool shouldStartTimeCount;

	private float currentTime = 1f;
	public int leftTime = 5;

	public Button ad;
	public Button ca;
		
	void Awake()
	{
		_instance = this;
	}

	void setTimeCount()
	{
		timeCountNumText.text =leftTime.ToString();

		// The fill equals leftTime/5, so 3 gives 0.6; using 1f keeps the division in floats.
		timeCountBG.GetComponent<Image>().fillAmount = 1-(1f/5*(5-leftTime));
	}


	#region 重置倒计时
	public void ResetTimeCount()
	{
		ad.interactable = false;
		ca.interactable = false;
		shouldStartTimeCount = false;
		currentTime=1;
		leftTime = 5;
		setTimeCount();
	}
	#endregion
}
