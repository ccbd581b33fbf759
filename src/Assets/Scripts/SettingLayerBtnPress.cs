/*
 * Gives a button press feedback through its BtnTouchHandle. Touch down plays "Eff_Btn" and widens
 * the button to 89 by 84. Touch up, or leaving the button, restores it to 74 by 84.
 */
using UnityEngine;

public class SettingLayerBtnPress : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		gameObject.GetComponent<BtnTouchHandle> ().AddOnTouchDown (delegate() {
			AudioManager.Instance.SoundPlay("Eff_Btn");
			BtnDownAction();
		});

		gameObject.GetComponent<BtnTouchHandle> ().AddOnTouchUp (delegate() {
			BtnOnAction();
		});

		gameObject.GetComponent<BtnTouchHandle> ().AddOnTouchExit (delegate() {
			BtnOnAction();
		});
	}
	
	public void BtnDownAction()
	{
		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(89,84);
	}

	public void BtnOnAction()
	{
		transform.GetComponent<RectTransform>().sizeDelta = new Vector2(74,84);
	}
}
