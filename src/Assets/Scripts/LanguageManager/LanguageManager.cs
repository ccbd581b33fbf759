/*
 * Swaps language-specific UI art and text on scene objects wired in the Inspector, choosing
 * Chinese assets when CalvoRo reports LanguageType.zh and English ones for every other language.
 * Images are set in Start through UpdateLanguageImage, which builds a Resources path for each
 * Image with GetLanguageImage. Text labels are not filled here at startup; LanguageTextConfig
 * fills its string fields in its own Awake and then calls UpdateLanguageText, which copies those
 * strings into the labels, so this object's Awake must have set Instance before that call. Other
 * scripts reach the component through the static Instance.
 */
using Dranovex.CalvoRo;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the most recently awakened instance; reads null until some LanguageManager
    /// has run Awake, so callers such as LanguageTextConfig.Awake depend on this object waking
    /// first.
    /// </summary>
    private static LanguageManager _instance;
    public static LanguageManager Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Only the images are refreshed here; the text labels are filled when LanguageTextConfig calls
    /// UpdateLanguageText during its Awake, which Unity runs before any Start in the loaded scene.
    /// </summary>
    void Start()
    {
        UpdateLanguageImage();
    }


    /// <summary>
    /// Inspector-assigned Images whose sprites UpdateLanguageImage replaces; an unassigned one
    /// makes that method throw at its line and skip every assignment after it.
    /// </summary>
    public Image ShareNewSkin_Title;
    public Image ShareNewSkin_BottomTitle;
    public Image ShareNewSkin_2DBarcode;
    public Image ShareNewSkin_SupportCAGold;
    public Image MainScene_Logo;
    public Image MainScene_AD;
    public Image NotEnoughGold_CAGoldMessage;
    public Image CAGoldDes_CAGoldMessage;
    public Image Share_Title;
    public Image Share_BottomTitle;
    public Image Share_2DBarcode;

    /// <summary>
    /// Returns the sprite at the Resources path pngName plus a language suffix:
    /// "Sprites/Share/Share_Title" becomes "Sprites/Share/Share_Title_CN" under zh and
    /// "Sprites/Share/Share_Title_EN" otherwise; the path is relative to a Resources folder and has
    /// no file extension.
    /// </summary>
    public Sprite GetLanguageImage(string pngName)
    {
        string pngNameStr = string.Empty;
        // Only zh selects the Chinese art; every other language, including ones with no art of
        // their own, falls back to the _EN files.
        if (CalvoRo.GetLanguage() != LanguageType.zh)
        {
            pngNameStr = pngName + "_EN";
        }
        else
        {
            pngNameStr = pngName + "_CN";
        }
        // Resources.Load returns null when no sprite sits at that path, and the caller then
        // assigns null, leaving the Image without a sprite.
        Sprite sprite = Resources.Load<Sprite>(pngNameStr);
        return sprite;
    }

    /// <summary>
    /// Applies GetLanguageImage to each Image, including the result-layer and prompt Images
    /// declared further down; each path passed in omits the suffix, so both a _CN and an _EN file
    /// must exist under Resources for every path listed.
    /// </summary>
    public void UpdateLanguageImage()
    {
        ShareNewSkin_Title.sprite = GetLanguageImage("Sprites/ShareNewSkin/ShareNewSkin_Title");
        ShareNewSkin_BottomTitle.sprite = GetLanguageImage("Sprites/ShareNewSkin/ShareNewSkin_BottomTitle");
        ShareNewSkin_2DBarcode.sprite = GetLanguageImage("Sprites/ShareNewSkin/ShareNewSkin_2DBarcode");
        ShareNewSkin_SupportCAGold.sprite = GetLanguageImage("Sprites/ShareNewSkin/ShareNewSkin_SupportCAGold");
        MainScene_Logo.sprite = GetLanguageImage("Sprites/MainScene/MainScene_Logo");
        MainScene_AD.sprite = GetLanguageImage("Sprites/MainScene/MainScene_MoreCAGold");
        Share_Title.sprite = GetLanguageImage("Sprites/Share/Share_Title");
        Share_BottomTitle.sprite = GetLanguageImage("Sprites/Share/Share_BottomTitle");
        Share_2DBarcode.sprite = GetLanguageImage("Sprites/Share/Share_2DBarcode");
        //resultLayer.AdsPanel.AD_Message

        resultLayer_LogIn_Message.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/LogIn");
        resultLayer_ShareMessage1.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/Share");
        resultLayer_ShakeMessage1.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/ShakeOneShake");
        resultLayer_RecommandMessage1.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/MoreGame");
        resultLayer_ChallengeMessage1.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/Challenge");
        resultLayer_ChallengeNearByMessage1.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/NearBy");
        resultLayer_EvaluateMessage.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/Evaluate");
        resultLayer_RemoveADMessage.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/RemoveAD");
        resultLayer_LittleMonsterMessage.sprite = GetLanguageImage("Sprites/ResultLayer/AdsPanel/AD_Message/LittleMonster");

        // Both Images load the same CAGoldDes art, so replacing that one pair of files changes
        // both panels.
        NotEnoughGold_CAGoldMessage.sprite = GetLanguageImage("Sprites/NewPanel/CAGoldDes");
        CAGoldDes_CAGoldMessage.sprite = GetLanguageImage("Sprites/NewPanel/CAGoldDes");

        // LogInToUse_Message is declared among the prompt fields below but is set here with the
        // other Images.
        LogInToUse_Message.sprite = GetLanguageImage("Sprites/NewPanel/LogInToUse");
    }


    /// <summary>
    /// Inspector-assigned labels filled by UpdateLanguageText; like the Images, any unassigned
    /// field makes that method throw and leaves every later label untouched.
    /// </summary>
    public Text pauseLayer_Title;
    public Text mainScene_TimeCountFreeMessage;
    public Text resultLayer_TimeCountFreeMessage;
    public Text resultLayer_ReadyFreeMessage;
    public Text resultLayer_WatchAD;
    public Text getEggLayer_TimeCountFreeMessage;
    public Text getEggLayer_WatchAD;
    public Text getEggBtn;
    public Text sameDaskLayer_Message;
    public Text sameDashLayer_Btn;
    public Text newDashLayer_Message;
    public Text newDashLayer_Btn;
    //ADlayer
    public Text resultLayer_BestScore;
    public Text resultLayer_LogIn_Message1;
    public Text resultLayer_LogIn_Message2;
    public Text resultLayer_LogIn_Btn;
    /// <summary>
    /// The Image fields mixed into this text block are set by UpdateLanguageImage, not
    /// UpdateLanguageText.
    /// </summary>
    public Image resultLayer_LogIn_Message;
    public Text resultLayer_ShareMessage;
    public Text resultLayer_Share_Btn;
    public Image resultLayer_ShareMessage1;
    public Text resultLayer_ShakeMessage;
    public Image resultLayer_ShakeMessage1;
    public Text resultLayer_Shake_Btn;
    public Text resultLayer_RecommandMessage;
    public Image resultLayer_RecommandMessage1;
    public Text resultLayer_Recommand_Btn;
    public Text resultLayer_ChallengeMessage;
    public Image resultLayer_ChallengeMessage1;
    public Text resultLayer_Challenge_Btn;
    public Text resultLayer_ChallengeNearByMessage;
    public Image resultLayer_ChallengeNearByMessage1;
    public Text resultLayer_ChallengeNearBy_Btn;
    public Image resultLayer_EvaluateMessage;
    public Text resultLayer_EvaluateBtn;
    public Image resultLayer_RemoveADMessage;
    public Image resultLayer_LittleMonsterMessage;
    public Text resultLayer_LittleMonsterBtn;
    //ADlayer end
    //PromtLayer
    public Text buyLifeLayer_Title;
    public Text buyLifelayer_ADBtn;
    public Text enterRankLayer_Title;
    public Text enterRankLayer_Message;

    public Text pushLayer_Title;
    public Text pushLayer_Message;
    public Text pushLayer_Btn;
    public Text Credits;
    public Text ProducerName;
    public Text Producer;
    public Text DesignerName;
    public Text Designer;
    public Text ArtistName;
    public Text Artist;
    public Text CoderName;
    public Text Coder;
    public Text MusicName;
    public Text Music;
    public Text notEnoughGold_Title;
    public Text notEnoughGold_Btn;
    public Text desGold_Title;
    public Text desGold_Btn;
    public Text ReduceTime_Title;
    public Text ReduceTime_Btn;
    public Text LogInToUse_Title;
    public Image LogInToUse_Message;
    public Text LogInToUse_BtnLog;
    public Text LogInToUse_BtnReg;
    public Text NoADs_Title;
    public Text NoADs_Message;
    public Text NoADs_Btn;
    public Text guide_Text;
    public Text gudieMissionBtn;
    public Text Setting_Title;
    public Text madeByGalriniaBanner_Btn;
    //PromtLayer end
    public void UpdateLanguageText()
    {
        // Copies strings from LanguageTextConfig.Instance into the labels, so it must run after
        // that component has filled its fields; LanguageTextConfig calls it as the last step of
        // its Awake, which meets that order.
        pauseLayer_Title.text = LanguageTextConfig.Instance.PauseLayer_Title;
        mainScene_TimeCountFreeMessage.text = LanguageTextConfig.Instance.TimeCount_FreeMessage;
        resultLayer_TimeCountFreeMessage.text = LanguageTextConfig.Instance.TimeCount_FreeMessage;
        resultLayer_ReadyFreeMessage.text = LanguageTextConfig.Instance.Display_Counter;
        resultLayer_WatchAD.text = LanguageTextConfig.Instance.TimeCount_Short;
        getEggLayer_TimeCountFreeMessage.text = LanguageTextConfig.Instance.TimeCount_FreeMessage;
        getEggLayer_WatchAD.text = LanguageTextConfig.Instance.TimeCount_Short;
        getEggBtn.text = LanguageTextConfig.Instance.TimeCount_FreeBtn;
        // Only the key's presence is checked, not its value; when present, the two labels set a
        // few lines above are overwritten with the collected-all-skins strings.
        if (PlayerPrefs.HasKey("isAllSkinUnlock"))
        {
            getEggBtn.text = LanguageTextConfig.Instance.collectAllSkin_Btn;
            resultLayer_ReadyFreeMessage.text = LanguageTextConfig.Instance.collectAllSkin_Result;
        }
        sameDaskLayer_Message.text = LanguageTextConfig.Instance.SameDish_Body;
        sameDashLayer_Btn.text = LanguageTextConfig.Instance.SameDish_Btn;
        newDashLayer_Message.text = LanguageTextConfig.Instance.NewDish_Body;
        newDashLayer_Btn.text = LanguageTextConfig.Instance.NewDish_Btn;
        //ADlayer
        resultLayer_BestScore.text = LanguageTextConfig.Instance.Display_Highest;
        resultLayer_LogIn_Message1.text = LanguageTextConfig.Instance.Display_LogIn1;
        resultLayer_LogIn_Message2.text = LanguageTextConfig.Instance.Display_LogIn2;
        resultLayer_LogIn_Btn.text = LanguageTextConfig.Instance.Display_Btn_LogIn;
        resultLayer_ShareMessage.text = LanguageTextConfig.Instance.Display_HighestShare;
        resultLayer_Share_Btn.text = LanguageTextConfig.Instance.Display_Btn_Share;
        resultLayer_ShakeMessage.text = LanguageTextConfig.Instance.Display_Shake;
        // Display_Btn_Ok backs the Shake, Recommand, Challenge, ChallengeNearBy and LittleMonster
        // buttons, so editing that one string changes all five.
        resultLayer_Shake_Btn.text = LanguageTextConfig.Instance.Display_Btn_Ok;
        resultLayer_RecommandMessage.text = LanguageTextConfig.Instance.Display_MoreGames;
        resultLayer_Recommand_Btn.text = LanguageTextConfig.Instance.Display_Btn_Ok;
        resultLayer_ChallengeMessage.text = LanguageTextConfig.Instance.Display_Challenge;
        resultLayer_Challenge_Btn.text = LanguageTextConfig.Instance.Display_Btn_Ok;
        resultLayer_ChallengeNearByMessage.text = LanguageTextConfig.Instance.Display_PeopleNearby;
        resultLayer_ChallengeNearBy_Btn.text = LanguageTextConfig.Instance.Display_Btn_Ok;
        resultLayer_LittleMonsterBtn.text = LanguageTextConfig.Instance.Display_Btn_Ok;
        resultLayer_EvaluateBtn.text = LanguageTextConfig.Instance.Display_Btn_Rate;
        //ADlayer end

        //PromtLayer
        buyLifeLayer_Title.text = LanguageTextConfig.Instance.Textbox_Revive1;
        buyLifelayer_ADBtn.text = LanguageTextConfig.Instance.Textbox_Revive2;
        enterRankLayer_Title.text = LanguageTextConfig.Instance.Textbox_RankingStart1;
        enterRankLayer_Message.text = LanguageTextConfig.Instance.Textbox_RankingStart2;
        pushLayer_Title.text = LanguageTextConfig.Instance.Textbox_Push1;
        pushLayer_Message.text = LanguageTextConfig.Instance.Textbox_Push2;
        pushLayer_Btn.text = LanguageTextConfig.Instance.Textbox_Push3;

        Credits.text = LanguageTextConfig.Instance.Credits;
        ProducerName.text = LanguageTextConfig.Instance.ProducerName;
        Producer.text = LanguageTextConfig.Instance.Producer;
        DesignerName.text = LanguageTextConfig.Instance.DesignerName;
        Designer.text = LanguageTextConfig.Instance.Designer;
        ArtistName.text = LanguageTextConfig.Instance.ArtistName;
        Artist.text = LanguageTextConfig.Instance.Artist;
        CoderName.text = LanguageTextConfig.Instance.CoderName;
        Coder.text = LanguageTextConfig.Instance.Coder;
        MusicName.text = LanguageTextConfig.Instance.MusicName;
        Music.text = LanguageTextConfig.Instance.Music;

        notEnoughGold_Title.text = LanguageTextConfig.Instance.Textbox_LackOfCA;
        // SameDish_Btn is shared by the SameDish, notEnoughGold, desGold and madeByGalriniaBanner
        // buttons; changing it changes all four.
        notEnoughGold_Btn.text = LanguageTextConfig.Instance.SameDish_Btn;

        desGold_Title.text = LanguageTextConfig.Instance.Textbox_ThisIsCA;
        desGold_Btn.text = LanguageTextConfig.Instance.SameDish_Btn;

        // ReduceTime_Title reuses Textbox_RankingStart1, the same string as enterRankLayer_Title,
        // and its button uses Textbox_GashaponTime3.
        ReduceTime_Title.text = LanguageTextConfig.Instance.Textbox_RankingStart1;
        ReduceTime_Btn.text = LanguageTextConfig.Instance.Textbox_GashaponTime3;

        // LogInToUse_Title shares Textbox_ThisIsCA with desGold_Title.
        LogInToUse_Title.text = LanguageTextConfig.Instance.Textbox_ThisIsCA;
        LogInToUse_BtnLog.text = LanguageTextConfig.Instance.Textbox_LogIn3;
        LogInToUse_BtnReg.text = LanguageTextConfig.Instance.Textbox_LogIn4;

        NoADs_Title.text = LanguageTextConfig.Instance.Textbox_NoADs1;
        NoADs_Message.text = LanguageTextConfig.Instance.Textbox_NoADs2;
        NoADs_Btn.text = LanguageTextConfig.Instance.Textbox_NoADs3;

        // Only guide_1 is shown here; guide_2 is filled by LanguageTextConfig but not read in this
        // method.
        guide_Text.text = LanguageTextConfig.Instance.guide_1;
        gudieMissionBtn.text = LanguageTextConfig.Instance.guideMissionBtn;

        Setting_Title.text= LanguageTextConfig.Instance.Setting_Title;
        madeByGalriniaBanner_Btn.text = LanguageTextConfig.Instance.SameDish_Btn;
        
        //PromtLayer end
    }
}
