/*
 * Holds localized UI strings as public fields and fills them once in Awake: the English set for
 * any language CalvoRo reports other than LanguageType.zh, the Chinese set for zh. Other scripts
 * read the strings through the static Instance, and LanguageManager.UpdateLanguageText, called at
 * the end of Awake, copies many of them into UI labels. Many strings carry Unity rich-text size
 * and color tags, so the labels showing them need rich text enabled for the tags to render rather
 * than appear literally.
 */
using System.Collections.Generic;
using Dranovex.CalvoRo;
using UnityEngine;
using UnityEngine.UI;

public class LanguageTextConfig : MonoBehaviour {

    /// <summary>
    /// Null until this component's Awake runs; LanguageManager.UpdateLanguageText reads through it,
    /// so it must be set before the call at the end of Awake.
    /// </summary>
    private static LanguageTextConfig _instance;
    public static LanguageTextConfig Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Fills the strings and then pushes them to the labels; since these are public serialized
    /// fields, each one assigned below replaces whatever value the Inspector holds.
    /// </summary>
    void Awake () {
        _instance = this;

        // Any language other than LanguageType.zh gets the English branch, matching the check in
        // LanguageManager.GetLanguageImage that picks _EN or _CN art, so text and images agree.
        if (CalvoRo.GetLanguage() != LanguageType.zh)
        {
            push_Message = "Get your free Gashapon!";
            unconnect_MainMessage = "Error";

			// Replace the Gashapon button and result messages in
			// LanguageManager.UpdateLanguageText when the PlayerPrefs key isAllSkinUnlock exists.
			collectAllSkin_Btn = "<size=50>Sold out</size>";
			collectAllSkin_Result= "Tap to change a dish!";

            // The English branch sets guideMissionBtn before the guides while the Chinese branch
            // sets it after; order within a branch has no effect since nothing reads the fields
            // until Awake ends.
            guideMissionBtn= "GO";
            guide_1= "It Drags caps!Drag to rotate!";
            guide_2 = "Match 3 or more to crush caps!";
			PauseLayer_Title= "Paused";
            TimeCount_FreeMessage= "Free Gashapon!";
			TimeCount_FreeTitle= "Free Gashapon";
			TimeCount_FreeBtn= "Free!";
			TimeCount_Short= "-20%Wait!";
			// SameDish_Btn feeds four different buttons in LanguageManager, so this one value
			// labels all four.
			SameDish_Body= "You've got it!\nView ADs for another free Gashapon?";
			SameDish_Btn= "OK";

			NewDish_Body= "U GOT A NEW DISH!";
			NewDish_Btn= "SHARE";

			Setting_Title= "SETTINGS";
			MusicOn= "Music:ON  ";
			MusicOff= "Music:OFF";
			NotificationOn= "Notification:ON  ";
			NotificationOff= "Notification:OFF";
			Credits= "CREDITS";
			// Credit names are joined with newline characters so each name takes its own line in a
			// single label; the Chinese branch wraps the same lists in a size tag.
			ProducerName= "Alex";
			Producer= "Producer";
			DesignerName = "Casey\nJordan\nMorgan";
			Designer= "Designers";
			ArtistName = "Riley\nTaylor\nQuinn\nAvery\nRowan";
			Artist= "Artists";
			CoderName= "Jamie";
			Coder= "Coder";
			MusicName = "Drew\nSkyler";
			Music = "Music";


			// The Display strings hold rich-text markup: each line break starts a new line and
			// each size or color tag styles only the text it encloses, so the layout of the
			// result-layer cards is set by these strings, not by the labels.
			Display_Highest= "New Highest";
			Display_Counter= "Free gashapon is ready!";
            Result_Counter = "NetWork Error";
            Display_Free= "Free Gashapon";
			Display_PeopleNearby= "<color=#f97896><size=52>Challenge</size></color>\n<color=#fff3df><size=32>people nearby</size></color>";
			Display_MoreGames= "<color=#fff3df><size=32>This game</size></color>\n<color=#fff3df><size=32>is awesome</size></color>\n<color=#f97896><size=44>Check it out!</size></color>";
			Display_Rate= "<color=#fff3df><size=32>Had a good time?</size></color>\n<color=#f97896><size=44>Show us</size></color>\n<color=#f97896><size=44>some love!</size></color>";
			Display_LogIn1= "<color=#f97896><size=44>Log in</size></color>";
			Display_LogIn2= "<color=#fff3df><size=36>to get us!</size></color>";
			Display_RemoveAds= "<color=#f97896><size=44>Remove Ads</size></color>\n<color=#fff3df><size=36>for better</size></color>\n<color=#fff3df><size=36>experience</size></color>";
			Display_HighestShare= "<color=#f97896><size=52>Woooo!</size></color>\n<color=#fff3df><size=32>Let your friends</size></color>\n<color=#fff3df><size=32>know this!</size></color>";
			Display_Challenge= "<color=#f97896><size=52>Challenge</size></color>\n<color=#fff3df><size=32>anyone to</size></color>\n<color=#fff3df><size=32>get me!</size></color>";
			Display_Shake= "<color=#f97896><size=52>Shake</size></color>\n<color=#fff3df><size=32>to match</size></color>\n<color=#fff3df><size=36>to get me!</size></color>";
			Display_Btn_Share= "<color=#fff3df><size=40>Tell others</size></color>";
			Display_Btn_LogIn= "<color=#fff3df><size=42>Log in</size></color>";
			Display_Btn_Rate= "<color=#fff3df><size=40>Rate us</size></color>";
			// Display_Btn_Ok labels five result-layer buttons at once.
			Display_Btn_Ok= "<color=#fff3df><size=48>OK</size></color>";

			Textbox_LogIn1= "LOG IN";
			Textbox_LogIn2= "TO GET ALL OF THEM!";
			Textbox_LogIn3= "Log in";
			Textbox_LogIn4= "Sign up";
			Textbox_Revive1= "REVIVE?";
			Textbox_Revive2= "VIEW ADS";
			// Textbox_RankingStart1 is also copied into ReduceTime_Title by LanguageManager.
			Textbox_RankingStart1= "CONGRATS";
			Textbox_RankingStart2= "You‘ve made into Ranking List!\nRemember to get your bonus everyday～";

			Textbox_Push1= "Notifications";
			Textbox_Push2= "Get a reminder\nfor free dishes?";
			Textbox_Push3= "OK";

			noADTitle= "Buffering";
			noADMessage= "Video Ads is not ready. Please wait a moment.";
			noADBtn= "OK";

			Textbox_LackOfCA= "<size=60>LACK OF CA COINS!</size>";

			// Textbox_ThisIsCA is the title of both the desGold and LogInToUse panels.
			Textbox_ThisIsCA= "<size=60>THIS IS CA COINS!</size>";

			Textbox_GashaponTime1= "<size=72>HEY</size>";
			Textbox_GashaponTime2= "<size=30>Gashapon time\ndecreased</size>";
			Textbox_GashaponTime3= "<color=#fff3df><size=48>OK</size></color>";

			Textbox_NoADs1= "<size=60>HEY</size>";
			Textbox_NoADs2= "<size=30>Video Ads is not ready\nPlease try again later</size>";
			Textbox_NoADs3= "<color=#fff3df><size=48>OK</size></color>";

		}
        else
        {
            // The Chinese branch assigns the same fields with Chinese text; a field set in only
            // one branch would keep its Inspector value for the other language.
            push_Message = "免费扭蛋准备好了!";
            unconnect_MainMessage = "未联网";
            collectAllSkin_Btn = "<size=48>已集齐</size>";
            collectAllSkin_Result = "点击换一个盘子!";

            guide_1 = "滑动来旋转!吸住瓶盖!";
            guide_2 = "<size=36>三个或以上同色瓶盖相连即消除!</size>";
            guideMissionBtn = "好的";
            PauseLayer_Title= "暂停";
			TimeCount_FreeMessage= "免费扭蛋机会!";
			TimeCount_FreeTitle= "<size=32>免费领取</size>";
			TimeCount_FreeBtn= "免费";
			TimeCount_Short= "-20%等待!";
			SameDish_Body= "你已经拥有它了\n看视频免费再抽一次?";
			SameDish_Btn= "好的";
			NewDish_Body= "你获得了一个新盘子～";
			NewDish_Btn= "<size=45>告诉朋友</size>";
			Setting_Title= "设置";
			MusicOn= "音乐:开";
			MusicOff= "音乐:关";
			NotificationOn= "推送:开";
			NotificationOff= "推送:关";
			Credits= "制作人员";
			ProducerName= "Alex";
			Producer= "制作人";
			// Chinese credit lists add a size tag that the English ones lack, shrinking the text
			// in those labels.
			DesignerName = "<size=30>Casey\nJordan\nMorgan</size>";
			Designer= "策划";
			ArtistName = "<size=30>Riley\nTaylor\nQuinn\nAvery\nRowan</size>";
			Artist= "美术";
			CoderName= "<size=30>Jamie</size>";
			Coder= "程序";
			MusicName = "<size=30>Drew\nSkyler</size>";
			Music = "音乐";

			Display_Highest= "破纪录啦";
			Display_Counter= "免费扭蛋准备好啦!";
            Result_Counter = "未连接网络";
            Display_Free= "免费领取";
			Display_PeopleNearby= "<color=#fff3df><size=42>找</size></color><color=#fff3df><size=36>附近的人</size></color>\n<color=#f97896><size=64>决战</size></color>";
			Display_MoreGames= "<color=#fff3df><size=36>这个游戏也很</size></color><color=#fff3df><size=42>好玩</size></color>\n<color=#f97896><size=64>来玩一下</size></color>";
			Display_Rate= "<color=#fff3df><size=36>玩的</size></color><color=#fff3df><size=42>开心</size></color><color=#fff3df><size=36>嘛</size></color>\n<color=#f97896><size=64>求表扬</size></color>";
			Display_LogIn1= "<color=#f97896><size=64>登录</size></color>";
			Display_LogIn2= "<color=#fff3df><size=36>精美盘子</size></color><color=#fff3df><size=42>等你哦</size></color>";
			Display_RemoveAds= "<color=#f97896><size=64>去除广告</size></color>\n<color=#fff3df><size=42>畅快</size></color><color=#fff3df><size=36>游戏</size></color>";
			Display_HighestShare= "<color=#f97896><size=64>这么厉害</size></color>\n<color=#fff3df><size=36>要让大家都</size></color><color=#fff3df><size=42>知道</size></color>";
			Display_Challenge= "<color=#f97896><size=64>去挑战</size></color>\n<color=#fff3df><size=36>获取精美</size></color><color=#fff3df><size=42>皮肤</size></color>";
			Display_Shake= "<color=#f97896><size=64>摇一摇</size></color>\n<color=#fff3df><size=42>和</size></color><color=#fff3df><size=36>好友一起获得皮肤</size></color>";
			Display_Btn_Share= "<color=#fff3df><size=38>告诉朋友</size></color>";
			Display_Btn_LogIn = "<color=#fff3df><size=48>登录</size></color>";
			Display_Btn_Rate= "<color=#fff3df><size=38>五星好评</size></color>";
			Display_Btn_Ok= "<color=#fff3df><size=48>好的</size></color>";

			Textbox_LogIn1 = "登录";
			Textbox_LogIn2 = "就能获得这些盘子!";
			Textbox_LogIn3 = "登录";
			Textbox_LogIn4 = "注册";
			Textbox_Revive1 = "复活?";
			Textbox_Revive2 = "看广告";

			Textbox_RankingStart1= "恭喜你";
			Textbox_RankingStart2 = "进入了排行榜～比分数～拿奖励～\n每天来看看哦～";

			Textbox_Push1= "推送通知";
			Textbox_Push2 = "获得免费扭蛋\n提醒一下?";
			Textbox_Push3= "好的";

			noADTitle = "广告缓冲中";
			noADMessage = "视频广告还在路上~等它一下~";
			noADBtn = "好的";

			Textbox_LackOfCA= "<size=60>蚁币不足!</size>";

			Textbox_ThisIsCA= "<size=60>这是蚁币!</size>";

			Textbox_GashaponTime1= "<size=60>提示</size>";
			Textbox_GashaponTime2= "<size=30>离下一次领取扭蛋\n减少了</size>";
			Textbox_GashaponTime3= "<color=#fff3df><size=48>知道啦</size></color>";

			Textbox_NoADs1= "<size=60>提示</size>";
			Textbox_NoADs2= "<size=30>视频广告还在路上～\n稍后重试～</size>";
			Textbox_NoADs3= "<color=#fff3df><size=48>知道啦</size></color>";

		}

		// Must stay after both branches: run earlier, it would copy the Inspector values instead
		// of the localized strings. It also needs LanguageManager.Instance already set, which
		// depends on that object's Awake having run before this one; otherwise the call throws
		// NullReferenceException.
		LanguageManager.Instance.UpdateLanguageText();
	}

	/// <summary>
	/// Public so other scripts can read them through Instance; values typed in the Inspector are
	/// overwritten in Awake for every field the active branch assigns.
	/// </summary>
	public string PauseLayer_Title;
	public string TimeCount_FreeMessage;
	public string TimeCount_FreeTitle;
	public string TimeCount_FreeBtn;
	public string TimeCount_Short;
	public string SameDish_Body;
	public string SameDish_Btn;
	public string NewDish_Body;
	public string NewDish_Btn;
	public string Setting_Title;
	public string MusicOn;
	public string MusicOff;
	public string NotificationOn;
	public string NotificationOff;
	public string Credits;
	public string ProducerName;
	public string Producer;
	public string DesignerName;
	public string Designer;
	public string ArtistName;
	public string Artist;
	public string CoderName;
	public string Coder;
	public string MusicName;
	public string Music;
	public string Display_Highest;
	public string Display_Counter;
    public string Result_Counter;
    public string Display_Free;
	public string Display_PeopleNearby;
	public string Display_MoreGames;
	public string Display_Rate;
	public string Display_LogIn1;
	public string Display_LogIn2;
	public string Display_RemoveAds;
	public string Display_HighestShare;
	public string Display_Challenge;
	public string Display_Shake;
	public string Display_Btn_Share;
	public string Display_Btn_LogIn;
	public string Display_Btn_Rate;
	public string Display_Btn_Ok;
	public string Textbox_LogIn1;
	public string Textbox_LogIn2;
	public string Textbox_LogIn3;
	public string Textbox_LogIn4;
	public string Textbox_Revive1;
	public string Textbox_Revive2;
	public string Textbox_RankingStart1;
	public string Textbox_RankingStart2;
	public string Textbox_Push1;
	public string Textbox_Push2;
	public string Textbox_Push3;
	/// <summary>
	/// noADTitle, noADMessage and noADBtn are separate from the Textbox_NoADs strings that
	/// LanguageManager puts on the NoADs panel.
	/// </summary>
	public string noADTitle;
	public string noADMessage;
	public string noADBtn;
	public string Textbox_LackOfCA;
	public string Textbox_ThisIsCA;
	public string Textbox_GashaponTime1;
	public string Textbox_GashaponTime2;
	public string Textbox_GashaponTime3;
	public string Textbox_NoADs1;
	public string Textbox_NoADs2;
	public string Textbox_NoADs3;
    public string guide_1;
    public string guide_2;
    public string guideMissionBtn;

	public string collectAllSkin_Btn;
	public string collectAllSkin_Result;
    public string unconnect_MainMessage;
    public string push_Message;
}
