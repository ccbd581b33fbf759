/*
 * Keeps a music toggle button's sprites in step with the "musicState" preference, where 1 means on
 * and 0 means off. Start restores the saved look, and each click flips the preference, the
 * sprites, ActionController and the background music together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicBtnManager : MonoBehaviour {

	public Sprite musicOff1;
	public Sprite musicOff2;

	public Sprite musicOn1;
	public Sprite musicOn2;

	// Use this for initialization
	void Start () {
	
		if(PlayerPrefs.HasKey("musicState"))
		{
			if(PlayerPrefs.GetInt("musicState")==0)
			{
				print("TurnMusicOff");
				TurnMusicOff();
			}
			
			else if(PlayerPrefs.GetInt("musicState")==1)
			{
				TurnMusicOn();
			}
			
		}
		
		else
		{
			// On first run this stores "on" without changing sprites, so the button keeps the
			// sprites it already has.
			PlayerPrefs.SetInt("musicState",1);
		}
	}
	
	public void MusicBtnOnClick()
	{
		if(PlayerPrefs.GetInt("musicState")==1)
		{
			TurnMusicOff();
			ActionController.Instance.TurnMusicOff();
			PlayerPrefs.SetInt("musicState",0);
			AudioManager.Instance.PauseBGM();
		}
		
		else
		{
			TurnMusicOn();
			ActionController.Instance.TurnMusicOn();
			PlayerPrefs.SetInt("musicState",1);
			
			// Turning music back on resumes the background music if it is reported as playing, and
			// otherwise starts it.
			if(AudioManager.Instance.IsBGMPlaying())
			{
				AudioManager.Instance.UnPauseBGM();
			}else
			{
				AudioManager.Instance.TurnOnBGM();
			}
		}
	}
	
	//关闭音乐
	void TurnMusicOff()
	{
		gameObject.GetComponent<Image>().sprite = musicOff1;
		// A fresh SpriteState holds only the pressed sprite, so any other state sprites on the
		// button are cleared.
		SpriteState spriteState = new SpriteState();
		spriteState.pressedSprite = musicOff2;
		gameObject.GetComponent<Button>().spriteState = spriteState;
	}
	
	//开启音乐
	void TurnMusicOn()
	{
		gameObject.GetComponent<Image>().sprite = musicOn1;
		SpriteState spriteState = new SpriteState();
		spriteState.pressedSprite = musicOn2;
		gameObject.GetComponent<Button>().spriteState = spriteState;
	}
}
