/*
 * Drives every UI transition in the game's scenes with DOTween: main menu, result screen, egg and
 * skin screens, guide, settings and purchase popups, pause panel, plus the squash, highlight and
 * fly-away effects on caps. Nearly every method builds a Sequence whose Insert calls place each
 * tween at an absolute start time, so timings inside one method overlap rather than chain. Most
 * "In" methods slide or fade elements to an on-screen anchor, and the matching "Out" method moves
 * them back to the anchor the next "In" starts from. GameManager.Instance.wholeBlock is switched
 * on at the start of long transitions and switched off in a completion callback, so input is
 * blocked until the motion settles. The looping light and guide tweens are kept in fields so the
 * matching Out method can kill them, and the result score count-up is shared between a tween and
 * Update through three fields.
 */
using UnityEngine;
using DG.Tweening;
using Dranovex.CalvoRo;
using UnityEngine.UI;

/// <summary>
/// Scene-wide animation controller; other scripts reach it through Instance and call paired In/Out
/// methods, relying on the anchor values below matching between each pair.
/// </summary>
public class ActionController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null for any caller that runs before this component has awoken;
    /// if two instances exist, the last one to awake wins.
    /// </summary>
    private static ActionController _instance;
    public static ActionController Instance
    {
        get { return _instance; }
    }

    public GameObject slider;
    public GameObject mainLogo;
    public GameObject mainLogoBG;
    public GameObject mainBtns;
    public GameObject startBtns;
    public GameObject scoreText;
    public GameObject pauseBtn;
    public GameObject pausePanel;
    public GameObject pausePanelBG;
    public GameObject pausePanel_Btn;
    public GameObject pausePanel_Title;
    public GameObject pausePanel_Continue;
    public GameObject CABtn;
    public GameObject CAGoldPanel;
    public GameObject mainTimeCountAndTips;
    public GameObject settingLayer;
    public GameObject windowBlackBlock;
    public GameObject blockTouchLayer;
    public GameObject resultBtnPanel;
    public GameObject resultEggPanel;
    /// <summary>
    /// One panel per index; the index comes from ResultADPanelConfig.calculateShowPanel, so every
    /// value it can return must be a valid slot here.
    /// </summary>
    public GameObject[] resultAdsPanel;
    /// <summary>
    /// Remembers which ads panel was slid in, so ResultLayerOutAction and
    /// ResultLayerAdsPanelOutAction move that same panel out rather than choosing again.
    /// </summary>
    private int currentResultAdsPanelNum;
    public Text resultScoreText;
    public GameObject getEggLayerButton;
    public GameObject getEggLayer_WatchADBtn;
    public GameObject getEggLayerMachine;
    public GameObject getEggLayerSelectSkinWidget;
    public GameObject getEggLayerSkinName;
    public GameObject getEggLayerHowToGet;
    public GameObject resultLayerBestScoreIcon;
    public GameObject resultLayerBestScoreFX;
    public GameObject resultLayerBestScoreFX1;
    public Text resultLayerBestScoreText;
    public GameObject ListLayer;
    public GameObject ListLayerBG;
    public GameObject ListLayerBG1;
    public GameObject[] ListLayerCaps;
    public GameObject ListLayerTitle;
    public GameObject ListLayerAllCap;
    public GameObject BuyLifeLayer;
    public GameObject shareLayer;
    public GameObject newSkinLayerBG;
    public GameObject newSkinLayerSkin;
    public GameObject newSkinLayerPanel;
    public GameObject newSkinLayerLight;
    /// <summary>
    /// Endless rotation of the new-skin light, saved when the loop is built so
    /// NewSkinLayerOutAction can kill it; the rotation would otherwise keep running after the layer
    /// leaves.
    /// </summary>
    Sequence newSkinLayerLightLoop;
    public GameObject getEggLayer_NewSkinBlur;
    public GameObject newSkinShareLayer;
    public GameObject CAADLayer;
    public GameObject pushOpenLayer;
    public GameObject rankOpenLayer;
    public GameObject getRepeatSkinLayerBG;
    public GameObject getRepeatSkinLayerSkin;
    public GameObject getRepeatSkinLayerPanel;
    public GameObject getRepeatSkinLayerLight;
    Sequence getRepeatSkinLayerLightLoop;
    public GameObject getRepeatSkinLayer_NewSkinBlur;
    public GameObject settingLayer_pushBtn;
    public Text settingLayer_PushMessgae;
    public GameObject settingLayer_MusicBtn;
    public Text settingLayer_MusicMessgae;
    public GameObject energyHighLight;
    public GameObject mainScene_BtnBG;
    public GameObject TitleBomb;
    public GameObject result_WatchADBtn;

    public GameObject cameraBG;
    public GameObject getEggLayerBG;

    public GameObject noADsPanel;

    /// <summary>
    /// These two sprites serve as the on/off look for both the push button and the music button in
    /// the setting layer.
    /// </summary>
    public Sprite setting_PushON;
    public Sprite setting_PushOFF;

    public GameObject CAGoldMessagePanel;
    public GameObject notEnoughCAGoldPanel;
    public GameObject UseCAGoldLoginPanel;

    public GameObject ReduceNextGetSkinTimePanel;
    public Text ReduceNextGetSkinTimePanelText;


    public GameObject guidePanle;
    public GameObject guideHand;
    public GameObject guideArrow;
    public GameObject guideArrowParent;
    public GameObject guideAnimation;
    public Text guideMessage;


    public GameObject BestScoreCrown;
    public GameObject mainScene_BottomCAAD;
    
    /// <summary>
    /// Registers the singleton before any Start runs, so Start methods elsewhere can use Instance
    /// safely within the same scene load.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The main menu plays its entrance once when the scene starts; later returns to the menu
        // call MainSceneInAction directly.
        MainSceneInAction();
    }

    /// <summary>
    /// Builds the main-menu entrance: the title drops in at 1.0s, the logo background, buttons and
    /// logo slide into place between 0.25s and 0.7s, the CA controls arrive by 1.0s and the timer
    /// by 1.15s. Input stays blocked until the title finishes moving at 1.2s.
    /// </summary>
    public void MainSceneInAction()
    {
        // Blocks input at once; only the title tween's completion below switches this off again.
        GameManager.Instance.wholeBlock.SetActive(true);

        Sequence mainInActionSequence = DOTween.Sequence();

        RectTransform TitleBombTrans = TitleBomb.transform as RectTransform;
        // Chinese text uses a smaller, repositioned title (scale 0.72 at a different anchor), so
        // both the start pose and the drop target differ by language.
        if (CalvoRo.GetLanguage() == LanguageType.zh)
        {
            TitleBomb.transform.DOScale(0.72f, 0);
            TitleBombTrans.DOAnchorPos(new Vector2(28.8f, 81.8f), 0);
            // The zero-duration tweens above snap the title to its start pose, and this 0.2s tween
            // then drops it, so the finish at 1.2s is the moment input is released.
            mainInActionSequence.Insert(1.0f, TitleBombTrans.DOAnchorPosY(-196.7f, 0.2f).SetEase(Ease.Linear).OnComplete(() => 
            { 
                GameManager.Instance.wholeBlock.SetActive(false); 
            }));
        }
        else
        {
            TitleBombTrans.DOAnchorPos(new Vector2(-152.4f, 54.6f), 0);
            mainInActionSequence.Insert(1.0f, TitleBombTrans.DOAnchorPos(new Vector2(-152.4f, -224f), 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                GameManager.Instance.wholeBlock.SetActive(false);
            }));
        }

        RectTransform mainBtnsTrans = mainBtns.transform as RectTransform;
        RectTransform mainScene_BtnBGTrans = mainScene_BtnBG.transform as RectTransform;
        // A zero-duration tween at time 0 resets the button background's height before its fade-in
        // at 0.25s, so it always fades in at -483 whatever position the last exit left it at.
        mainInActionSequence.Insert(0.0f, mainScene_BtnBGTrans.DOAnchorPosY(-483f, 0).SetEase(Ease.Linear));
        mainInActionSequence.Insert(0.25f, mainScene_BtnBG.GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
        mainInActionSequence.Insert(0.3f, mainBtnsTrans.DOAnchorPosY(152.0f, 0.3f).SetEase(Ease.Linear));
        RectTransform mainLogoTrans = mainLogo.transform as RectTransform;
        mainInActionSequence.Insert(0.35f, mainLogoTrans.DOAnchorPosY(-221f, 0.35f).SetEase(Ease.Linear));
        RectTransform mainLogoBGTrans = mainLogoBG.transform as RectTransform;
        mainInActionSequence.Insert(0.0f, mainLogoBGTrans.DOAnchorPosY(-221f, 0f).SetEase(Ease.Linear));
        mainInActionSequence.Insert(0.25f, mainLogoBG.GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
        RectTransform startBtnsTrans = startBtns.transform as RectTransform;
        // The start buttons finish at 0.7s; only then are the bottom CA ad widget and the banner
        // shown, so neither appears over half-animated buttons.
        mainInActionSequence.Insert(0.35f, startBtnsTrans.DOAnchorPosY(330.5f, 0.35f).SetEase(Ease.Linear).OnComplete(() => 
        {
            mainScene_BottomCAAD.SetActive(true);

            AdmobManager.Instance.ShowBanner();

        }));
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        // The CA button and gold panel share the same entrance (y -62 over 0.3s from 0.7s);
        // MainSceneOutAction, ResultLayerOutAction and the CA out methods send both back to y 87.
        mainInActionSequence.Insert(0.7f, CABtnTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        mainInActionSequence.Insert(0.7f, CAGoldPanelTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));
        mainInActionSequence.Insert(0.85f, mainTimeCountAndTips.transform.DOScale(1.0f, 0.3f).SetEase(Ease.Linear));
        // The two setting buttons are refreshed from PlayerPrefs each time the menu appears, and
        // each initializer writes a default of 1 when its key is missing.
        InitializeSettingLayerPushAction();
        InitializeSettingLayerMusicAction();
        // The sequence grows the magnet to full size from 0.25s to 0.5s.
        mainInActionSequence.Insert(0.25f, GameManager.Instance.centerMagnet.transform.DOScale(1.0f, 0.25f).SetEase(Ease.Linear));
        // Runs outside the sequence and starts at once, so the magnet first shrinks to 0 during
        // the first 0.25s; the sequence tween then grows it from 0, giving a shrink-then-pop.
        GameManager.Instance.centerMagnet.transform.DOScale(0, 0.25f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Reverse of MainSceneInAction: every menu element leaves together at 0.3s over 0.25s, then
    /// the magnet regrows to 0.67 from 0.55s, and input is released at 0.8s.
    /// </summary>
    public void MainSceneOutAction()
    {
        // Input stays blocked until the magnet finishes at 0.8s, the last tween in this sequence.
        GameManager.Instance.wholeBlock.SetActive(true);

        Sequence mainOutActionSequence = DOTween.Sequence();

        RectTransform TitleBombTrans = TitleBomb.transform as RectTransform;
        if (CalvoRo.GetLanguage() == LanguageType.zh)
        {
            mainOutActionSequence.Insert(0.3f, TitleBombTrans.DOAnchorPosY(124.3f, 0.25f).SetEase(Ease.Linear));
        }
        else
        {
            mainOutActionSequence.Insert(0.3f, TitleBombTrans.DOAnchorPosY(97f, 0.25f).SetEase(Ease.Linear));
        }

        RectTransform mainBtnsTrans = mainBtns.transform as RectTransform;
        RectTransform mainScene_BtnBGTrans = mainScene_BtnBG.transform as RectTransform;
        // When the button background is off screen it is also made fully transparent and the
        // bottom CA widget is hidden, so the next entrance can fade it back in from alpha 0.
        mainOutActionSequence.Insert(0.3f, mainScene_BtnBGTrans.DOAnchorPosY(-683f, 0.25f).SetEase(Ease.Linear).OnComplete(() => 
        {
            mainScene_BtnBG.GetComponent<Image>().DOFade(0, 0);
            mainScene_BottomCAAD.SetActive(false);
        }));
        mainOutActionSequence.Insert(0.3f, mainBtnsTrans.DOAnchorPosY(-73f, 0.25f).SetEase(Ease.Linear));
        RectTransform mainLogoTrans = mainLogo.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, mainLogoTrans.DOAnchorPosY(100f, 0.25f).SetEase(Ease.Linear));
        RectTransform mainLogoBGTrans = mainLogoBG.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, mainLogoBGTrans.DOAnchorPosY(100f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            mainLogoBG.GetComponent<Image>().DOFade(0, 0);
        }));
        RectTransform startBtnsTrans = startBtns.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, startBtnsTrans.DOAnchorPosY(-61.5f, 0.25f).SetEase(Ease.Linear));
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        // The CA button and gold panel start leaving at once instead of at 0.3s, because these two
        // tweens are not inserted into the sequence.
        CABtnTrans.DOAnchorPosY(87f, 0.25f);
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        CAGoldPanelTrans.DOAnchorPosY(87f, 0.25f);
        mainOutActionSequence.Insert(0.3f, mainTimeCountAndTips.transform.DOScale(0, 0.25f).SetEase(Ease.Linear));
        mainOutActionSequence.Insert(0.3f, GameManager.Instance.centerMagnet.transform.DOScale(0, 0.25f).SetEase(Ease.Linear));
        // Starts when the shrink at 0.3–0.55s ends, so the magnet goes to 0 and then settles at
        // 0.67.
        mainOutActionSequence.Insert(0.55f, GameManager.Instance.centerMagnet.transform.DOScale(0.67f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            GameManager.Instance.wholeBlock.SetActive(false);
        }));
    }

    /// <summary>
    /// Shows the result screen: the egg and ads panels slide in over 0.4s, and the buttons, CA
    /// controls and texts arrive at 0.45s. The score then counts up from runScore to the final
    /// score, and the watch-ad button grows in at 0.75s.
    /// </summary>
    public void ResultLayerInAction()
    {
        // Input stays blocked until the score text has faded in at 0.46s; the count-up then runs
        // with input allowed.
        GameManager.Instance.wholeBlock.SetActive(true);

        Sequence resultInActionSequence = DOTween.Sequence();
        RectTransform resultEggPanelTrans = resultEggPanel.transform as RectTransform;
        // The egg panel and the chosen ads panel are tweened directly rather than through the
        // sequence, so they start moving at once.
        resultEggPanelTrans.DOAnchorPosX(0, 0.4f);
        // Picks which result ads panel to show from the current library and stores the index for
        // the matching out action.
        currentResultAdsPanelNum = ResultADPanelConfig.Instance.calculateShowPanel(GameManager.Instance.currentResultADPanelLibrary);
        print(currentResultAdsPanelNum);
        RectTransform resultAdsPanelTrans = resultAdsPanel[currentResultAdsPanelNum].transform as RectTransform;
        resultAdsPanelTrans.DOAnchorPosX(0, 0.4f);
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        resultInActionSequence.Insert(0.45f, CABtnTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        resultInActionSequence.Insert(0.45f, CAGoldPanelTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));

        RectTransform resultBtnPanelTrans = resultBtnPanel.transform as RectTransform;
        resultInActionSequence.Insert(0.45f, resultBtnPanelTrans.DOAnchorPosY(202f, 0.25f).SetEase(Ease.Linear));

        var resultScoreTextTrans = resultScoreText.transform as RectTransform;
        // The score text snaps to its visible height and shows "0" before it fades in, so the
        // count-up always starts from a visible zero.
        resultScoreTextTrans.DOAnchorPosY(-216f, 0);
        resultScoreText.text = "0";

        // A 0.01s fade is used here mainly as a timer at 0.45s; its completion starts the
        // count-up.
        resultInActionSequence.Insert(0.45f, resultScoreText.DOFade(1.0f, 0.01f).SetEase(Ease.Linear).OnComplete(() => 
        {
            startRunScore = true;
            GameManager.Instance.wholeBlock.SetActive(false);
            // Interpolates the int runScore toward the final score over 0.3s while Update copies
            // it to the text. For example, with runScore 0 and score 30, the text climbs 0…30 by
            // about 0.76s and then stops updating.
            DOTween.To(() => runScore, x => runScore = x, GameManager.Instance.score, 0.3f).SetEase(Ease.Linear).OnComplete(() => 
            {
                startRunScore = false;
            });
        }));
        var resultLayerBestScoreTextTrans = resultLayerBestScoreText.transform as RectTransform;
        resultLayerBestScoreTextTrans.DOAnchorPosY(-317f, 0);
        resultInActionSequence.Insert(0.45f, resultLayerBestScoreText.DOFade(1.0f, 0.25f).SetEase(Ease.Linear));

        resultInActionSequence.Insert(0.75f, result_WatchADBtn.transform.DOScale(0.8f, 0.3f).SetEase(Ease.Linear));
        RectTransform result_WatchADBtnTrans = result_WatchADBtn.transform as RectTransform;
        result_WatchADBtnTrans.DOAnchorPosY(45, 0);
        // Insert returns the Sequence, so this OnComplete belongs to the whole result sequence and
        // fires when its last tween ends at 1.05s.
        resultInActionSequence.Insert(0.75f, result_WatchADBtnTrans.DOAnchorPosY(65, 0.3f).SetEase(Ease.Linear)).OnComplete(() => 
        {
            // The text is set once more from the real score after the count-up has finished, and
            // currentScore is cleared so the next count-up plays its tick sound again from the
            // first changed value.
            resultScoreText.text = GameManager.Instance.score.ToString();
            currentScore = 0;
        });
    }
    /// <summary>
    /// True only while the count-up tween runs; Update writes the text only during that window.
    /// </summary>
    bool startRunScore;
    /// <summary>
    /// Value driven by the count-up tween. ResultLayerOutAction resets it to 0, so the next result
    /// screen counts from zero.
    /// </summary>
    int runScore;
    /// <summary>
    /// Last value already shown by Update, used to play one tick sound per change of runScore.
    /// </summary>
    int currentScore;
    /// <summary>
    /// During the count-up, mirrors runScore into the result text each frame and plays Eff_Score
    /// each time the value has moved since the last frame. Several steps within one frame give a
    /// single sound.
    /// </summary>
    void Update()
    {
        if (startRunScore)
        {
            resultScoreText.text = runScore.ToString();
            if (runScore != currentScore)
            {
                AudioManager.Instance.SoundPlay("Eff_Score");
                currentScore = runScore;
            }
        }
    }
    /// <summary>
    /// Adds the best-score celebration on top of the result entrance. The crown icon appears at
    /// 0.75s, the wings at 1.0s, and the best-score line is replaced with the highlight text once
    /// the sequence ends at 1.05s.
    /// </summary>
    public void ResultBestScoreIconInAction()
    {
        Sequence resultBestScoreSequence = DOTween.Sequence();
        // Tints the score text to the same colour used for the best-score text below; the
        // components are given on a 0–255 scale and divided by 255.
        resultBestScoreSequence.Insert(0.95f, resultScoreText.DOColor(new Color(254f / 255f, 224f / 255f, 83f / 255f), 0.1f).SetEase(Ease.Linear));
        // Fading an already opaque text to 1 changes nothing visible; the tween works as a timer,
        // and its completion at 0.75s shows the crown, plays Eff_NewHighest and fires the icon's
        // Animator trigger.
        resultBestScoreSequence.Insert(0.70f, resultScoreText.DOFade(1.0f, 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            resultLayerBestScoreIcon.SetActive(true);
            BestScoreCrown.GetComponent<Image>().DOFade(1, 0);
            AudioManager.Instance.SoundPlay("Eff_NewHighest");
            resultLayerBestScoreIcon.GetComponent<Animator>().SetTrigger("HighestScore");
        }));
        // A second timer at 0.95s turns on the two wing effects, placed to flank the score's
        // width.
        resultBestScoreSequence.Insert(0.95f, resultScoreText.DOFade(1.0f, 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            resultLayerBestScoreFX.SetActive(true);
            resultLayerBestScoreFX1.SetActive(true);
            RectTransform resultLayerBestScoreFXTrans = resultLayerBestScoreFX.transform as RectTransform;
            RectTransform resultLayerBestScoreFX1Trans = resultLayerBestScoreFX1.transform as RectTransform;
            // Wing offset follows the score's digit count: below 10 gives ±75, 10–99 gives ±117,
            // and 100 or more gives ±158. For example, a score of 42 places the wings at 117 and
            // -117.
            if (GameManager.Instance.score < 10)
            {
                resultLayerBestScoreFXTrans.DOAnchorPosX(75f, 0);
                resultLayerBestScoreFX1Trans.DOAnchorPosX(-75f, 0);
            }
            else if (GameManager.Instance.score >= 10 && GameManager.Instance.score < 100)
            {
                resultLayerBestScoreFXTrans.DOAnchorPosX(117f, 0);
                resultLayerBestScoreFX1Trans.DOAnchorPosX(-117f, 0);
            }
            else if (GameManager.Instance.score >= 100)
            {
                resultLayerBestScoreFXTrans.DOAnchorPosX(158f, 0);
                resultLayerBestScoreFX1Trans.DOAnchorPosX(-158f, 0);
            }
            resultLayerBestScoreFX.GetComponent<Animator>().SetTrigger("wingsIn");
            resultLayerBestScoreFX1.GetComponent<Animator>().SetTrigger("wingsIn");
        }));
        // Attached to the whole sequence through Insert's return value, so it runs after the 0.1s
        // fade-out of the best-score text ends at 1.05s.
        resultBestScoreSequence.Insert(0.95f, resultLayerBestScoreText.DOFade(0, 0.1f).SetEase(Ease.Linear)).OnComplete(() => 
        {
            // The old best-score line is replaced with the highlight text from LanguageTextConfig,
            // then shown at full alpha in the tint colour.
            resultLayerBestScoreText.text = LanguageTextConfig.Instance.Display_Highest;

           // Snapping to scale 0 first lets the sequence below pop the text in: 0 to 1.1 during
           // 0.1–0.25s, then settling to 1.0 by 0.35s.
           resultLayerBestScoreText.transform.DOScale(0, 0);
            resultLayerBestScoreText.DOFade(1, 0);
            resultLayerBestScoreText.DOColor(new Color(254f / 255f, 224f / 255f, 83f / 255f), 0);

            Sequence HigestSequence = DOTween.Sequence();
            HigestSequence.Insert(0.1f,resultLayerBestScoreText.transform.DOScale(1.1f, 0.15f).SetEase(Ease.Linear));
            HigestSequence.Insert(0.25f,resultLayerBestScoreText.transform.DOScale(1.0f, 0.1f).SetEase(Ease.Linear));
        });
    }
    /// <summary>
    /// Slides the best-score icon up to y 220 over 0.7s; it does not hide the icon, which
    /// ResultLayerOutAction does.
    /// </summary>
    public void ResultBestScoreIconOutAction()
    {
        RectTransform resultLayerBestScoreIconTrans = resultLayerBestScoreIcon.transform as RectTransform;
        resultLayerBestScoreIconTrans.DOAnchorPosY(220, 0.7f);
    }
    /// <summary>
    /// Clears the result screen: the CA controls, buttons and texts leave at 0s over 0.25s, and the
    /// egg and ads panels leave in opposite directions from 0.20s. The completion callbacks reset
    /// positions, colours and effects so the next ResultLayerInAction starts from a known state.
    /// </summary>
    public void ResultLayerOutAction()
    {
        GameManager.Instance.wholeBlock.SetActive(true);

        Sequence resultOutActionSequence = DOTween.Sequence();

        RectTransform resultEggPanelTrans = resultEggPanel.transform as RectTransform;
        // The egg panel finishes last, at 0.45s, so its completion is where the watch-ad button's
        // scale is reset and input is released.
        resultOutActionSequence.Insert(0.20f, resultEggPanelTrans.DOAnchorPosX(-746, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            result_WatchADBtn.transform.DOScale(0, 0);
            GameManager.Instance.wholeBlock.SetActive(false);
        }));
        // Uses the index stored by the last result ads in action, so the panel that leaves is the
        // one that was shown.
        RectTransform resultAdsPanelTrans = resultAdsPanel[currentResultAdsPanelNum].transform as RectTransform;
        resultOutActionSequence.Insert(0.20f, resultAdsPanelTrans.DOAnchorPosX(753, 0.25f).SetEase(Ease.Linear));
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        resultOutActionSequence.Insert(0.0f, CABtnTrans.DOAnchorPosY(87f, 0.25f).SetEase(Ease.Linear));
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        resultOutActionSequence.Insert(0.0f, CAGoldPanelTrans.DOAnchorPosY(87f, 0.25f).SetEase(Ease.Linear));


        RectTransform resultBtnPanelTrans = resultBtnPanel.transform as RectTransform;
        resultOutActionSequence.Insert(0.0f, resultBtnPanelTrans.DOAnchorPosY(-117f, 0.25f).SetEase(Ease.Linear));
        var resultScoreTextTrans = resultScoreText.transform as RectTransform;
        // After the score text has faded out, it is moved back above the screen and the best-score
        // effects are turned off, ready for the next entrance.
        resultOutActionSequence.Insert(0.0f, resultScoreText.DOFade(0.0f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            resultScoreTextTrans.DOAnchorPosY(115f, 0);
            // Resets the count-up source so the next result screen counts from 0 rather than from
            // this round's score.
            runScore = 0;
            // Restores the plain score colour with alpha 0, undoing the best-score tint and
            // keeping the text invisible until the next fade-in.
            resultScoreText.DOColor(new Color(63f / 255f, 84f / 255f, 104f / 255f, 0), 0);
            resultLayerBestScoreIcon.GetComponent<Animator>().SetTrigger("ExitResult");
            resultLayerBestScoreIcon.SetActive(false);
            resultLayerBestScoreFX.SetActive(false);
            resultLayerBestScoreFX1.SetActive(false);
            resultLayerBestScoreFX.GetComponent<Animator>().SetTrigger("wingsOut");
            resultLayerBestScoreFX1.GetComponent<Animator>().SetTrigger("wingsOut");
        }));
        // The crown and wing images fade over the same 0.25s but outside the sequence, so they
        // start at once.
        BestScoreCrown.GetComponent<Image>().DOFade(0, 0.25f);
        resultLayerBestScoreFX.GetComponent<Image>().DOFade(0, 0.25f);
        resultLayerBestScoreFX1.GetComponent<Image>().DOFade(0, 0.25f);
        var resultLayerBestScoreTextTrans = resultLayerBestScoreText.transform as RectTransform;
        // The best-score text's completion moves it back to y 22, the position ResultLayerInAction
        // expects to snap from.
        resultOutActionSequence.Insert(0.0f, resultLayerBestScoreText.DOFade(0, 0.25f).SetEase(Ease.Linear).OnComplete(() => 
        {
            resultLayerBestScoreTextTrans.DOAnchorPosY(22f, 0);
        }));
    }
    /// <summary>
    /// Shows the new-skin reward popup unless the game was entered through the challenge flow. The
    /// background fades in, the panel slides in at 0.1s, the skin drops in at 0.4s, and the
    /// rotating light starts at 0.7s. Gameplay is paused until NewSkinLayerOutAction runs.
    /// </summary>
    public void NewSkinLayerInAction()
    {
        print("任务获得的皮肤");
        // When entered through the challenge flow, nothing here runs: no popup appears and isPause
        // is left as it was.
        if (!GameManager.Instance.isChallengeEnterGame)
        {
            Sequence NewSkinLayerInActionSequence = DOTween.Sequence();
            newSkinLayerBG.SetActive(true);
            AudioManager.Instance.SoundPlay("Eff_NewDish2");
            NewSkinLayerInActionSequence.Insert(0, newSkinLayerBG.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear));

            RectTransform newSkinLayerPanelTrans = newSkinLayerPanel.transform as RectTransform;
            NewSkinLayerInActionSequence.Insert(0.1f, newSkinLayerPanelTrans.DOAnchorPosX(0, 0.3f).SetEase(Ease.Linear));

            RectTransform newSkinLayerSkinTrans = newSkinLayerSkin.transform as RectTransform;
            // Zero-duration tween at time 0 puts the skin high above its slot (y 497) so it can
            // drop to y 20 later.
            NewSkinLayerInActionSequence.Insert(0, newSkinLayerSkinTrans.DOAnchorPosY(497, 0).SetEase(Ease.Linear));
            NewSkinLayerInActionSequence.Insert(0.4f, newSkinLayerSkinTrans.DOAnchorPosY(20, 0.3f).SetEase(Ease.Linear));

            RectTransform newSkinLayerLightTrans = newSkinLayerLight.transform as RectTransform;
            // Moving the light to x 0 over 0.7s doubles as a timer; it becomes visible only once
            // the panel and skin have settled.
            newSkinLayerLightTrans.DOAnchorPosX(0, 0.7f).OnComplete(() =>
            {
                newSkinLayerLight.SetActive(true);
            });
            // A 0.01s rotation at 0.7s serves as a trigger, and its completion builds the separate
            // endless light rotation.
            NewSkinLayerInActionSequence.Insert(0.7f, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0.45f), 0.01f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Each loop snaps the light's rotation to 0 and then turns it to 180 over 4s.
                Sequence mySequence = DOTween.Sequence();
                mySequence.Insert(0, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.Linear));
                mySequence.Insert(0.01f, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 180f), 4f).SetEase(Ease.Linear));
                // SetLoops(-1) repeats forever, so the sequence stops only when it is killed
                // through newSkinLayerLightLoop.
                mySequence.SetLoops(-1);
                newSkinLayerLightLoop = mySequence;
            }));
            // The popup's skin image is filled in through SkinManager right away, while the panel
            // is still off screen.
            SkinManager.Instance.SetNewSkinLayerSkin();
            // Gameplay is paused right away, not after the animation; NewSkinLayerOutAction clears
            // the flag.
            GameManager.Instance.isPause = true;
        }
    }
    /// <summary>
    /// Same popup as NewSkinLayerInAction but shown after an egg opening, so everything is delayed
    /// by 2.28s and starts with a short blur flash. Each later offset is the plain version's plus
    /// 2.28: the panel at 2.38, the skin at 2.68 and the light at 2.98.
    /// </summary>
    public void GetEggLayerNewSkinLayerInAction()
    {
        Sequence NewSkinLayerInActionSequence = DOTween.Sequence();

        RectTransform getEggLayer_NewSkinBlurTrans = getEggLayer_NewSkinBlur.transform as RectTransform;
        // This 2.28s tween is a timer; on completion the blur is shown and the sound plays.
        getEggLayer_NewSkinBlurTrans.DOAnchorPosY(146, 2.28f).OnComplete(() =>
        {
            getEggLayer_NewSkinBlur.SetActive(true);
            AudioManager.Instance.SoundPlay("Eff_NewDish2");
        });
        // At the same moment the sequence moves the blur to y 669 over 0.1s and hides it, so the
        // blur is visible for about 0.1s.
        NewSkinLayerInActionSequence.Insert(2.28f, getEggLayer_NewSkinBlurTrans.DOAnchorPosY(669, 0.1f).SetEase(Ease.Linear).OnComplete(() => 
        {
            getEggLayer_NewSkinBlur.SetActive(false);
        }));

        // Turned on immediately but faded in only from 2.28s, so it stays at whatever alpha the
        // last exit left it at until then.
        newSkinLayerBG.SetActive(true);
        NewSkinLayerInActionSequence.Insert(2.28f, newSkinLayerBG.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear));

        RectTransform newSkinLayerPanelTrans = newSkinLayerPanel.transform as RectTransform;
        NewSkinLayerInActionSequence.Insert(2.38f, newSkinLayerPanelTrans.DOAnchorPosX(0, 0.3f).SetEase(Ease.Linear));

        RectTransform newSkinLayerSkinTrans = newSkinLayerSkin.transform as RectTransform;
        newSkinLayerSkinTrans.DOAnchorPosY(497, 0);
        NewSkinLayerInActionSequence.Insert(2.68f, newSkinLayerSkinTrans.DOAnchorPosY(20, 0.3f).SetEase(Ease.Linear));

        RectTransform newSkinLayerLightTrans = newSkinLayerLight.transform as RectTransform;
        newSkinLayerLightTrans.DOAnchorPosX(0, 2.98f).OnComplete(() =>
        {
            newSkinLayerLight.SetActive(true);
        });
        NewSkinLayerInActionSequence.Insert(2.98f, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0.45f), 0.01f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Sequence mySequence = DOTween.Sequence();
            mySequence.Insert(0, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.Linear));
            mySequence.Insert(0.01f, newSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 180f), 4f).SetEase(Ease.Linear));
            mySequence.SetLoops(-1);
            newSkinLayerLightLoop = mySequence;
        }));
        // Unlike NewSkinLayerInAction, this version has no challenge check, so it always shows and
        // pauses.
        SkinManager.Instance.SetNewSkinLayerSkin();
        GameManager.Instance.isPause = true;
    }
    /// <summary>
    /// Hides either new-skin popup: stops the light loop, fades the background and slides the panel
    /// and light off to x -1000. After the light has left, it may open the next queued new-skin
    /// popup.
    /// </summary>
    public void NewSkinLayerOutAction()
    {
        // Stops the endless rotation started by either in action; without this the loop would keep
        // tweening the hidden light.
        newSkinLayerLightLoop.Kill();
        Sequence NewSkinLayerOutActionSequence = DOTween.Sequence();
        NewSkinLayerOutActionSequence.Insert(0, newSkinLayerBG.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            newSkinLayerBG.SetActive(false);
        }));
        RectTransform newSkinLayerPanelTrans = newSkinLayerPanel.transform as RectTransform;
        NewSkinLayerOutActionSequence.Insert(0, newSkinLayerPanelTrans.DOAnchorPosX(-1000, 0.5f).SetEase(Ease.Linear));

        RectTransform newSkinLayerLightTrans = newSkinLayerLight.transform as RectTransform;
        // The light's 0.5s slide is also the hook for chaining the next reward popup.
        newSkinLayerLightTrans.DOAnchorPosX(-1000, 0.5f).OnComplete(() =>
        {
            newSkinLayerLight.SetActive(false);
            // By C# precedence this reads as (not started, ended and on layer 1) or layer 0 or
            // (layer 2 and not started); only in those states is another popup chained.
            if (GameManager.Instance.isStart == false && GameManager.Instance.isEnd && GameManager.Instance.currentLayer == 1 || (GameManager.Instance.currentLayer == 0 || (GameManager.Instance.currentLayer == 2 && GameManager.Instance.isStart == false)))
            {
                // A value of 1 marks a pending reward. Each branch sets its key to 2, so it is
                // shown only once, and at most one popup is chained per close; closing that one
                // checks the next key.
                if (PlayerPrefs.GetInt("alreadyLogin") == 1)
                {
                    print("连续获得新皮肤的弹窗");
                    // Sets which skin the chained popup shows before NewSkinLayerInAction fills
                    // the popup through SkinManager.
                    SkinManager.Instance.unlockSkinID = 1;
                    PlayerPrefs.SetInt("alreadyLogin", 2);
                    NewSkinLayerInAction();
                }
                else if (PlayerPrefs.GetInt("alreadyChallenge") == 1)
                {
                    print("连续获得新皮肤的弹窗");
                    SkinManager.Instance.unlockSkinID = 3;
                    PlayerPrefs.SetInt("alreadyChallenge", 2);
                    NewSkinLayerInAction();
                }
                else if (PlayerPrefs.GetInt("alreadyShakeWithPeople") == 1)
                {
                    print("连续获得新皮肤的弹窗");
                    SkinManager.Instance.unlockSkinID = 2;
                    PlayerPrefs.SetInt("alreadyShakeWithPeople", 2);
                    NewSkinLayerInAction();
                }
            }
        });

        // Gameplay resumes as soon as the close starts, before the slide finishes; a chained popup
        // pauses it again.
        GameManager.Instance.isPause = false;

    }
    /// <summary>
    /// Shows the popup for a skin that was already owned, on the same 2.28s egg-opening schedule as
    /// GetEggLayerNewSkinLayerInAction but with its own objects. It does not change isPause.
    /// </summary>
    public void RepeatSkinLayerInAction()
    {
        SkinManager.Instance.SetNewSkinLayerSkin();
        Sequence getRepeatSkinLayerSequence = DOTween.Sequence();

        RectTransform getRepeatSkinLayer_NewSkinBlurTrans = getRepeatSkinLayer_NewSkinBlur.transform as RectTransform;
        // Timer for the blur flash: on completion at 2.28s the sound plays and the blur is shown,
        // and the sequence below moves it away and hides it within 0.1s.
        getRepeatSkinLayer_NewSkinBlurTrans.DOAnchorPosY(146, 2.28f).OnComplete(() =>
        {
            AudioManager.Instance.SoundPlay("Eff_NewDish2");
            getRepeatSkinLayer_NewSkinBlur.SetActive(true);
        });
        getRepeatSkinLayerSequence.Insert(2.28f, getRepeatSkinLayer_NewSkinBlurTrans.DOAnchorPosY(669, 0.1f).SetEase(Ease.Linear).OnComplete(() =>
        {
            getRepeatSkinLayer_NewSkinBlur.SetActive(false);
        }));

        getRepeatSkinLayerBG.SetActive(true);
        getRepeatSkinLayerSequence.Insert(2.28f, getRepeatSkinLayerBG.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear));

        RectTransform getRepeatSkinLayerPanelTrans = getRepeatSkinLayerPanel.transform as RectTransform;
        getRepeatSkinLayerSequence.Insert(2.38f, getRepeatSkinLayerPanelTrans.DOAnchorPosX(0, 0.3f).SetEase(Ease.Linear));

        RectTransform getRepeatSkinLayerSkinTrans = getRepeatSkinLayerSkin.transform as RectTransform;
        getRepeatSkinLayerSkinTrans.DOAnchorPosY(497, 0);
        getRepeatSkinLayerSequence.Insert(2.68f, getRepeatSkinLayerSkinTrans.DOAnchorPosY(20, 0.3f).SetEase(Ease.Linear));

        RectTransform getRepeatSkinLayerLightTrans = getRepeatSkinLayerLight.transform as RectTransform;
        getRepeatSkinLayerLightTrans.DOAnchorPosX(0, 2.98f).OnComplete(() =>
        {
            getRepeatSkinLayerLight.SetActive(true);
        });
        getRepeatSkinLayerSequence.Insert(2.98f, getRepeatSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0.45f), 0.01f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Sequence mySequence = DOTween.Sequence();
            mySequence.Insert(0, getRepeatSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 0f), 0f).SetEase(Ease.Linear));
            mySequence.Insert(0.01f, getRepeatSkinLayerLight.transform.DORotate(new Vector3(0f, 0f, 180f), 4f).SetEase(Ease.Linear));
            mySequence.SetLoops(-1);
            getRepeatSkinLayerLightLoop = mySequence;
        }));
    }
    public void RepeatSkinLayerOutAction()
    {
        // Stops the repeat-skin light rotation before the popup leaves; the pattern is the same as
        // NewSkinLayerOutAction but nothing is chained and isPause is left alone.
        getRepeatSkinLayerLightLoop.Kill();
        Sequence getRepeatSkinLayerSequence = DOTween.Sequence();
        getRepeatSkinLayerSequence.Insert(0, getRepeatSkinLayerBG.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            getRepeatSkinLayerBG.SetActive(false);
        }));
        RectTransform getRepeatSkinLayerPanelTrans = getRepeatSkinLayerPanel.transform as RectTransform;
        getRepeatSkinLayerSequence.Insert(0, getRepeatSkinLayerPanelTrans.DOAnchorPosX(-1000, 0.5f).SetEase(Ease.Linear));

        RectTransform getRepeatSkinLayerLightTrans = getRepeatSkinLayerLight.transform as RectTransform;
        getRepeatSkinLayerLightTrans.DOAnchorPosX(-1000, 0.5f).OnComplete(() =>
        {
            getRepeatSkinLayerLight.SetActive(false);
        });
    }
    /// <summary>
    /// Opens the egg screen: marks layer 2, fades the camera background colour to transparent and
    /// shows the egg texts, buttons and CA controls at 0.55s. The magnet and its shadow shrink away
    /// at 0.44s. Input is released at 0.8s.
    /// </summary>
    public void GetEggLayerInAction()
    {
        GameManager.Instance.wholeBlock.SetActive(true);
        // currentLayer 2 is one of the states NewSkinLayerOutAction and GuidePart2InAction test.
        GameManager.Instance.currentLayer = 2;
        cameraBG.SetActive(true);
        getEggLayerBG.SetActive(true);
        getEggLayerMachine.SetActive(true);
        Sequence getEggLayerSequence = DOTween.Sequence();
        // Camera.main's background colour and the full-screen cameraBG image fade together to
        // alpha 0 over 0.25s from 0.3s, and the overlay is then turned off.
        getEggLayerSequence.Insert(0.3f, Camera.main.DOColor(new Color(245f / 255f, 111 / 255f, 74f / 255f, 0), 0.25f).SetEase(Ease.Linear));
        getEggLayerSequence.Insert(0.3f, cameraBG.GetComponent<Image>().DOColor(new Color(245f / 255f, 111 / 255f, 74f / 255f, 0), 0.25f).SetEase(Ease.Linear).OnComplete(() => 
        {
            cameraBG.SetActive(false);
        }));

        getEggLayerSkinName.SetActive(true);
        getEggLayerSequence.Insert(0.55f, getEggLayerSkinName.GetComponent<Text>().DOFade(1.0f, 0.25f).SetEase(Ease.Linear));

        getEggLayerHowToGet.SetActive(true);
        getEggLayerSequence.Insert(0.55f, getEggLayerHowToGet.GetComponent<Text>().DOFade(1.0f, 0.25f).SetEase(Ease.Linear));

        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        // The CA button's arrival at 0.8s is the point where input is released.
        getEggLayerSequence.Insert(0.55f, CABtnTrans.DOAnchorPosY(-62f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            GameManager.Instance.wholeBlock.SetActive(false);
        }));
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        getEggLayerSequence.Insert(0.55f, CAGoldPanelTrans.DOAnchorPosY(-62f, 0.25f).SetEase(Ease.Linear));

        RectTransform getEggLayerButtonTrans = getEggLayerButton.transform as RectTransform;
        getEggLayerSequence.Insert(0.55f, getEggLayerButtonTrans.DOAnchorPosY(202f, 0.25f).SetEase(Ease.Linear));

        getEggLayerSequence.Insert(0.85f, getEggLayer_WatchADBtn.transform.DOScale(0.8f, 0.3f).SetEase(Ease.Linear));
        RectTransform getEggLayer_WatchADBtnTrans = getEggLayer_WatchADBtn.transform as RectTransform;
        getEggLayer_WatchADBtnTrans.DOAnchorPosY(67.1f, 0);
        // Attached to the whole sequence through Insert's return value; when it ends at 1.15s the
        // magnet's scale is set to 0 once more, after the magnet was already disabled.
        getEggLayerSequence.Insert(0.85f, getEggLayer_WatchADBtnTrans.DOAnchorPosY(87.1f, 0.3f).SetEase(Ease.Linear)).OnComplete(() => 
        {
            GameManager.Instance.centerMagnet.transform.DOScale(0, 0);
        });
        // The main skin-select button is hidden at once, without animation.
        GameManager.Instance.mainSelectSkinBtn.SetActive(false);

        // The magnet and its shadow shrink to 0 over 0.25s from 0.44s and are then deactivated, so
        // they are gone before the egg buttons finish arriving.
        getEggLayerSequence.Insert(0.44f, GameManager.Instance.centerMagnet.transform.DOScale(0, 0.25f).OnComplete(() =>
        {
            GameManager.Instance.centerMagnet.SetActive(false);
        }));
        getEggLayerSequence.Insert(0.44f, GameManager.Instance.centerMagnetShadow.transform.DOScale(0, 0.25f).OnComplete(() =>
        {
            GameManager.Instance.centerMagnetShadow.SetActive(false);
        }));
    }
    /// <summary>
    /// Leaves the egg screen: the texts fade and the button slides down at once, the magnet and its
    /// shadow are reactivated, and the camera colour returns to opaque over 0.3s. The overlay is
    /// then hidden and input released.
    /// </summary>
    public void GetEggLayerOutAction()
    {
        GameManager.Instance.wholeBlock.SetActive(true);
        Sequence getEggLayerSequence = DOTween.Sequence();
        getEggLayerSequence.Insert(0, getEggLayerSkinName.GetComponent<Text>().DOFade(0.0f, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            getEggLayerSkinName.SetActive(false);
            getEggLayerMachine.SetActive(false);
        }));
        getEggLayerSequence.Insert(0, getEggLayerHowToGet.GetComponent<Text>().DOFade(0.0f, 0.25f).SetEase(Ease.Linear).OnComplete(() => 
        {
            getEggLayerHowToGet.SetActive(false);
            RectTransform getEggLayerSelectSkinWidgetTrans = getEggLayerSelectSkinWidget.transform as RectTransform;
            // Once the how-to-get text has faded, the skin-select strip is snapped off screen to x
            // 1000.
            getEggLayerSelectSkinWidgetTrans.DOAnchorPosX(1000, 0f).SetEase(Ease.Linear).OnComplete(() =>
            {
            });
        }));
        RectTransform getEggLayerButtonTrans = getEggLayerButton.transform as RectTransform;
        getEggLayerSequence.Insert(0, getEggLayerButtonTrans.DOAnchorPosY(-217f, 0.25f).SetEase(Ease.Linear));
        // The magnet objects are reactivated immediately but keep the scale 0 they were left at,
        // so they stay invisible until something rescales them.
        GameManager.Instance.centerMagnet.SetActive(true);
        GameManager.Instance.centerMagnetShadow.SetActive(true);
        cameraBG.SetActive(true);
        getEggLayerBG.SetActive(true);
        Sequence getEggLayerCameraColorSequence = DOTween.Sequence();
        // The camera colour keeps its RGB and only its alpha returns to 1, the reverse of the fade
        // in GetEggLayerInAction.
        getEggLayerCameraColorSequence.Insert(0, Camera.main.DOColor(new Color(245f / 255f, 111 / 255f, 74f / 255f, 1), 0.3f).SetEase(Ease.Linear));
        getEggLayerCameraColorSequence.Insert(0, cameraBG.GetComponent<Image>().DOColor(new Color(245f / 255f, 111 / 255f, 74f / 255f, 1), 0.3f).SetEase(Ease.Linear).OnComplete(() => 
        {
            cameraBG.SetActive(false);
            getEggLayerBG.SetActive(false);
            getEggLayer_WatchADBtn.transform.DOScale(0, 0);
            GameManager.Instance.wholeBlock.SetActive(false);
        }));
    }
    /// <summary>
    /// Starts the first tutorial step: sets the first guide text, slides the panel in and fades in
    /// the hand and arrow. An endless loop then swings the hand and arrow back and forth.
    /// </summary>
    public void GuidePanleInAction()
    {
        guideAnimation.SetActive(true);
        guideMessage.text = LanguageTextConfig.Instance.guide_1;
        RectTransform guidePanleTrans = guidePanle.transform as RectTransform;
        guidePanleTrans.DOAnchorPosX(0, 0.5f);
        Sequence guideTipsSequence = DOTween.Sequence();
        guideTipsSequence.Insert(0, guideArrow.GetComponent<Image>().DOFade(1f, 0.25f).SetEase(Ease.Linear));
        guideTipsSequence.Insert(0, guideHand.GetComponent<Image>().DOFade(1f, 0.25f).SetEase(Ease.Linear));
        // The hand grows to scale 1 from the 1.2 that GuidePanleOutAction leaves it at.
        guideTipsSequence.Insert(0.1f, guideHand.transform.DOScale(1f, 0.25f).SetEase(Ease.Linear));
        RectTransform guideHandTrans = guideHand.transform as RectTransform;
        // Each loop pass lasts 2.8s: the hand moves out to (180,-166) while the arrow turns to 60°
        // over 0.2–1.4s, waits 0.2s, and returns to (30,-192) and 0° over 1.6–2.8s.
        Sequence loop = DOTween.Sequence();
        loop.Insert(0.2f, guideHandTrans.DOAnchorPos(new Vector2(180, -166), 1.2f).SetEase(Ease.Linear));
        // 0.2 + 1.2 + 0.2 = 1.6s: the return starts 0.2s after the outward move ends.
        loop.Insert(0.2f + 1.20f+0.2f, guideHandTrans.DOAnchorPos(new Vector2(30, -192), 1.2f).SetEase(Ease.Linear));
        loop.Insert(0.2f, guideArrowParent.transform.DORotate(new Vector3(0f, 0f, 60f), 1.2f).SetEase(Ease.Linear));
        loop.Insert(0.2f + 1.20f + 0.2f, guideArrowParent.transform.DORotate(new Vector3(0, 0, 0), 1.2f).SetEase(Ease.Linear));
        loop.SetLoops(-1);
        // Stored so GuidePanleOutAction can kill the endless loop; without that it would keep
        // moving the hidden hand.
        this.loop = loop;
    }
    /// <summary>
    /// Endless tutorial hand/arrow loop from GuidePanleInAction, killed by GuidePanleOutAction.
    /// </summary>
    Sequence loop;
    /// <summary>
    /// Slides the guide panel out and fades the hand and arrow. After the fade it resets the hand's
    /// scale and position and the arrow's rotation to the loop's start pose, then kills the loop,
    /// so a later GuidePanleInAction starts clean.
    /// </summary>
    public void GuidePanleOutAction()
    {
        RectTransform guidePanleTrans = guidePanle.transform as RectTransform;
        guidePanleTrans.DOAnchorPosX(-1000, 0.5f);
        Sequence guideTipsSequence = DOTween.Sequence();
        guideTipsSequence.Insert(0, guideArrow.GetComponent<Image>().DOFade(0, 0.25f));
        guideTipsSequence.Insert(0, guideHand.GetComponent<Image>().DOFade(0, 0.25f).OnComplete(()=> 
        {
            // Leaving the hand at 1.2 is what lets the next entrance scale it down to 1.
            guideHand.transform.DOScale(1.2f, 0);
            guideAnimation.SetActive(false);
            guideArrowParent.transform.DORotate(new Vector3(0, 0, 0), 0);
            RectTransform guideHandTrans = guideHand.transform as RectTransform;
            guideHandTrans.DOAnchorPos(new Vector2(30, -192), 0);
            loop.Kill();
        }));
    }
    /// <summary>
    /// Shows the second tutorial text after a 2s delay, only while a game is running on layer 1 and
    /// the stored Guide progress is below 3.
    /// </summary>
    public void GuidePart2InAction()
    {
        // A missing Guide key reads as 0 through PlayerPrefs.GetInt, so it passes the below-3
        // check.
        if (GameManager.Instance.isStart == true && GameManager.Instance.currentLayer == 1 && PlayerPrefs.GetInt("Guide") < 3)
        {
            guideMessage.text = LanguageTextConfig.Instance.guide_2;
            RectTransform guidePanleTrans = guidePanle.transform as RectTransform;
            Sequence guideTipsSequence = DOTween.Sequence();
            // Insert at time 2 in a fresh sequence makes the slide start 2s after the call.
            guideTipsSequence.Insert(2, guidePanleTrans.DOAnchorPosX(0, 0.5f).SetEase(Ease.Linear));
        }
    }
    public void GuidePart2OutAction()
    {
        RectTransform guidePanleTrans = guidePanle.transform as RectTransform;
        guidePanleTrans.DOAnchorPosX(-1000, 0.5f);
    }
    /// <summary>
    /// Moves the egg machine to its on-screen x 0 over 0.7s; GetEggLayerMachineOutAction sends it
    /// back to x -1000.
    /// </summary>
    public void GetEggLayerMachineInAction()
    {
        RectTransform getEggLayerMachineTrans = getEggLayerMachine.transform as RectTransform;
        getEggLayerMachineTrans.DOAnchorPosX(0, 0.7f);
    }
    public void GetEggLayerMachineOutAction()
    {
        RectTransform getEggLayerMachineTrans = getEggLayerMachine.transform as RectTransform;
        getEggLayerMachineTrans.DOAnchorPosX(-1000, 0.7f);
    }
    /// <summary>
    /// Opens the skin-select strip scrolled to the skin in use. Each item is 84 units apart, so the
    /// strip goes to x = -84 × index of usingSkin in mapList; index 3, for example, lands at -252.
    /// </summary>
    public void GetEggLayerSelectSkinWidgetInAction()
    {
        SkinManager.Instance.UpdateSkinListImage();
        RectTransform getEggLayerSelectSkinWidgetTrans = getEggLayerSelectSkinWidget.transform as RectTransform;
        // isTouching stays true for the whole slide, and the completion clears it and calls
        // correctPos once the strip is in place.
        SkinManager.Instance.isTouching = true;
        // Every skin item is reset to 0.65 scale before the strip appears.
        for (int i = 0; i < SkinManager.Instance.skinList.Length; i++)
        {
            SkinManager.Instance.skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
        }
        // Stays 0 when usingSkin matches no mapList entry, so the strip then scrolls to the first
        // item.
        int skinCount = 0;
        for (int i = 0; i < SkinManager.Instance.mapList.Length; i++)
        {
            if (SkinManager.Instance.mapList[i] == PlayerPrefs.GetInt("usingSkin"))
            {
                skinCount = i;
                break;
            }
        }
        // Without a stored usingSkin the strip always goes to x 0, even if the search above
        // matched entry 0 through GetInt's default value.
        if (PlayerPrefs.HasKey("usingSkin"))
        {
            getEggLayerSelectSkinWidgetTrans.DOAnchorPosX((0 - 84 * skinCount), 0.7f).SetEase(Ease.Linear).OnComplete(() =>
            {
                SkinManager.Instance.isTouching = false;
                SkinManager.Instance.correctPos();
            });
        }
        else
        {
            getEggLayerSelectSkinWidgetTrans.DOAnchorPosX(0, 0.7f).SetEase(Ease.Linear).OnComplete(() => 
            {
                SkinManager.Instance.isTouching = false;
                SkinManager.Instance.correctPos();
            });
        }
    }
    /// <summary>
    /// Sends the skin-select strip off to x 1000 in 0.1s, keeping isTouching true until it arrives.
    /// </summary>
    public void GetEggLayerSelectSkinWidgetOutAction()
    {
        SkinManager.Instance.isTouching = true;
        RectTransform getEggLayerSelectSkinWidgetTrans = getEggLayerSelectSkinWidget.transform as RectTransform;
        getEggLayerSelectSkinWidgetTrans.DOAnchorPosX(1000, 0.1f).SetEase(Ease.Linear).OnComplete(() => 
        {
            SkinManager.Instance.isTouching = false;
        });
    }
    public void GetEggLayerSkinNameOutAction()
    {
        RectTransform getEggLayerSkinNameTrans = getEggLayerSkinName.transform as RectTransform;
        getEggLayerSkinNameTrans.DOAnchorPosY(148f, 0.7f);
    }
    /// <summary>
    /// Standalone pieces of MainSceneInAction/OutAction with the same times and anchors; change the
    /// values in both places together.
    /// </summary>
    public void MainBtnsInAction()
    {
        Sequence mainBtnsInActionSequence = DOTween.Sequence();
        RectTransform mainBtnsTrans = mainBtns.transform as RectTransform;
        RectTransform mainScene_BtnBGTrans = mainScene_BtnBG.transform as RectTransform;
        mainBtnsInActionSequence.Insert(0f, mainScene_BtnBGTrans.DOAnchorPosY(-483f, 0).SetEase(Ease.Linear));
        mainBtnsInActionSequence.Insert(0.25f, mainScene_BtnBG.GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
        mainBtnsInActionSequence.Insert(0.3f, mainBtnsTrans.DOAnchorPosY(152.0f, 0.3f).SetEase(Ease.Linear));
    }
    public void MainBtnsOutAction()
    {
        Sequence mainOutActionSequence = DOTween.Sequence();
        RectTransform mainBtnsTrans = mainBtns.transform as RectTransform;
        RectTransform mainScene_BtnBGTrans = mainScene_BtnBG.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, mainScene_BtnBGTrans.DOAnchorPosY(-683f, 0.25f).SetEase(Ease.Linear));
        mainOutActionSequence.Insert(0.3f, mainBtnsTrans.DOAnchorPosY(-73f, 0.25f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// The logo's own in/out pair, with the same timing and targets as in the full main-scene
    /// transitions.
    /// </summary>
    public void MainLogoInAction()
    {
        Sequence mainInActionSequence = DOTween.Sequence();
        RectTransform mainLogoTrans = mainLogo.transform as RectTransform;
        mainInActionSequence.Insert(0.35f, mainLogoTrans.DOAnchorPosY(-221f, 0.35f).SetEase(Ease.Linear));
    }
    public void MainLogoOutAction()
    {
        Sequence mainOutActionSequence = DOTween.Sequence();
        RectTransform mainLogoTrans = mainLogo.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, mainLogoTrans.DOAnchorPosY(100f, 0.25f).SetEase(Ease.Linear));
    }
    public void MainLogoBGInAction()
    {
        Sequence mainInActionSequence = DOTween.Sequence();
        RectTransform mainLogoBGTrans = mainLogoBG.transform as RectTransform;
        mainInActionSequence.Insert(0f, mainLogoBGTrans.DOAnchorPosY(-221f, 0f).SetEase(Ease.Linear));
        mainInActionSequence.Insert(0.25f, mainLogoBG.GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
    }
    public void MainLogoBGOutAction()
    {
        Sequence mainOutActionSequence = DOTween.Sequence();
        RectTransform mainLogoBGTrans = mainLogoBG.transform as RectTransform;
        mainOutActionSequence.Insert(0.3f, mainLogoBGTrans.DOAnchorPosY(100f, 0.25f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// The CA button and gold panel in/out pieces use the same -62/87 targets as the scene
    /// transitions, with the in tweens delayed 0.7s.
    /// </summary>
    public void CABtnInAction()
    {
        Sequence CABtnActionSequence = DOTween.Sequence();
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        CABtnActionSequence.Insert(0.7f, CABtnTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));
    }
    public void CABtnOutAction()
    {
        RectTransform CABtnTrans = CABtn.transform as RectTransform;
        CABtnTrans.DOAnchorPosY(87f, 0.25f);
    }
    public void CAGoldPanelInAction()
    {
        Sequence CAGoldPanelInActionSequence = DOTween.Sequence();
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        CAGoldPanelInActionSequence.Insert(0.7f, CAGoldPanelTrans.DOAnchorPosY(-62f, 0.3f).SetEase(Ease.Linear));
    }
    public void CAGoldPanelOutAction()
    {
        RectTransform CAGoldPanelTrans = CAGoldPanel.transform as RectTransform;
        CAGoldPanelTrans.DOAnchorPosY(87f, 0.3f);
    }
    public void MainTimeCountInAction()
    {
        Sequence mainTimeCanInActionSequence = DOTween.Sequence();
        mainTimeCanInActionSequence.Insert(0.85f, mainTimeCountAndTips.transform.DOScale(1.0f, 0.3f).SetEase(Ease.Linear));
    }
    public void MainTimeCountOutAction()
    {
        Sequence mainTimeCanOutActionSequence = DOTween.Sequence();
        mainTimeCanOutActionSequence.Insert(0.3f, mainTimeCountAndTips.transform.DOScale(0, 0.25f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Modal popups share one pattern: blockTouchLayer and windowBlackBlock are turned on, the
    /// black block fades in over 0.15s and the panel slides from off screen to x 0 over 0.3s.
    /// </summary>
    public void SettingLayerInAction()
    {
        // blockTouchLayer stays on while the popup is open; the matching Out method switches it
        // off.
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform settingLayerTrans = settingLayer.transform as RectTransform;
        settingLayerTrans.DOAnchorPosX(0, 0.3f);
    }
    /// <summary>
    /// windowBlackBlock is a single object shared by every popup here, so closing any one of them
    /// fades and hides it.
    /// </summary>
    public void SettingLayerOutAction()
    {
        // Touch blocking ends at once, but the black block is deactivated only after its 0.15s
        // fade, so it is never hidden mid-fade.
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform settingLayerTrans = settingLayer.transform as RectTransform;
        settingLayerTrans.DOAnchorPosX(-1000, 0.3f);
    }
    /// <summary>
    /// Same modal pattern as the setting layer, for the no-ads panel, which leaves to x -1000.
    /// </summary>
    public void NOADsPanelInAction()
    {
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform noADsPanelTrans = noADsPanel.transform as RectTransform;
        noADsPanelTrans.DOAnchorPosX(0, 0.3f);
    }
    public void NOADsPanelOutAction()
    {
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform noADsPanelTrans = noADsPanel.transform as RectTransform;
        noADsPanelTrans.DOAnchorPosX(-1000, 0.3f);
    }
    public void CAGoldMessagePanelInAction()
    {
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform CAGoldMessagePanelTrans = CAGoldMessagePanel.transform as RectTransform;
        CAGoldMessagePanelTrans.DOAnchorPosX(0, 0.3f);
    }
    public void CAGoldMessagePanelOutAction()
    {
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform CAGoldMessagePanelTrans = CAGoldMessagePanel.transform as RectTransform;
        CAGoldMessagePanelTrans.DOAnchorPosX(-1000, 0.3f);
    }
    public void NotEnoughCAGoldPanelInAction()
    {
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform notEnoughCAGoldPanelTrans = notEnoughCAGoldPanel.transform as RectTransform;
        notEnoughCAGoldPanelTrans.DOAnchorPosX(0, 0.3f);
    }
    public void NotEnoughCAGoldPanelOutAction()
    {
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform notEnoughCAGoldPanelTrans = notEnoughCAGoldPanel.transform as RectTransform;
        notEnoughCAGoldPanelTrans.DOAnchorPosX(-1000, 0.3f);
    }
    public void UseCAGoldLoginPanelInAction()
    {
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform UseCAGoldLoginPanelTrans = UseCAGoldLoginPanel.transform as RectTransform;
        UseCAGoldLoginPanelTrans.DOAnchorPosX(0, 0.3f);
    }
    public void UseCAGoldLoginPanelOutAction()
    {
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform UseCAGoldLoginPanelTrans = UseCAGoldLoginPanel.transform as RectTransform;
        UseCAGoldLoginPanelTrans.DOAnchorPosX(-1000, 0.3f);
    }
    public void ReduceNextGetSkinTimePanelInAction()
    {
        blockTouchLayer.SetActive(true);
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform ReduceNextGetSkinTimePanelTrans = ReduceNextGetSkinTimePanel.transform as RectTransform;
        ReduceNextGetSkinTimePanelTrans.DOAnchorPosX(0, 0.3f);
    }
    public void ReduceNextGetSkinTimePanelOutAction()
    {
        blockTouchLayer.SetActive(false);
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform ReduceNextGetSkinTimePanelTrans = ReduceNextGetSkinTimePanel.transform as RectTransform;
        ReduceNextGetSkinTimePanelTrans.DOAnchorPosX(-1000, 0.3f);
    }
    /// <summary>
    /// Standalone result-screen pieces; their targets match ResultLayerInAction/OutAction, but the
    /// egg and ads panels here leave to ±1000 instead of -746/753.
    /// </summary>
    public void ResultLayerButtonPanelInAction()
    {
        Sequence resultLayerButtonPanelInActionSequence = DOTween.Sequence();
        RectTransform resultBtnPanelTrans = resultBtnPanel.transform as RectTransform;
        resultLayerButtonPanelInActionSequence.Insert(0.25f, resultBtnPanelTrans.DOAnchorPosY(202f, 0.25f).SetEase(Ease.Linear));
    }
    public void ResultLayerButtonPanelInOutAction()
    {
        RectTransform resultBtnPanelTrans = resultBtnPanel.transform as RectTransform;
        resultBtnPanelTrans.DOAnchorPosY(-117f, 0.25f);
    }
    public void ResultLayerEggPanelInAction()
    {
        RectTransform resultEggPanelTrans = resultEggPanel.transform as RectTransform;
        resultEggPanelTrans.DOAnchorPosX(0, 0.4f);
    }
    public void ResultLayerEggPanelOutAction()
    {
        RectTransform resultEggPanelTrans = resultEggPanel.transform as RectTransform;
        resultEggPanelTrans.DOAnchorPosX(-1000, 0.4f);
    }
    /// <summary>
    /// Chooses an ads panel again and stores its index, exactly as ResultLayerInAction does, so it
    /// also changes which panel the out action removes.
    /// </summary>
    public void ResultLayerAdsPanelInAction()
    {
        currentResultAdsPanelNum = ResultADPanelConfig.Instance.calculateShowPanel(GameManager.Instance.currentResultADPanelLibrary);
        print(currentResultAdsPanelNum);
        RectTransform resultAdsPanelTrans = resultAdsPanel[currentResultAdsPanelNum].transform as RectTransform;
        resultAdsPanelTrans.DOAnchorPosX(0, 0.4f);
    }
    public void ResultLayerAdsPanelOutAction()
    {
        RectTransform resultAdsPanelTrans = resultAdsPanel[currentResultAdsPanelNum].transform as RectTransform;
        resultAdsPanelTrans.DOAnchorPosX(1000, 0.4f);
    }
    /// <summary>
    /// Copies the in-game score label's current text instead of counting up.
    /// </summary>
    public void ResultScoreTextInAction()
    {
        resultScoreText.text = GameManager.Instance.scoreText.text;
        var resultScoreTextTrans = resultScoreText.transform as RectTransform;
        resultScoreTextTrans.DOAnchorPosY(-216f, 0.7f);
    }
    public void ResultScoreTextOutAction()
    {
        var resultScoreTextTrans = resultScoreText.transform as RectTransform;
        resultScoreTextTrans.DOAnchorPosY(115f, 0.7f);
    }
    public void ResultBestScoreTextInAction()
    {
        var resultLayerBestScoreTextTrans = resultLayerBestScoreText.transform as RectTransform;
        resultLayerBestScoreTextTrans.DOAnchorPosY(-317f, 0.7f);
    }
    public void ResultBestScoreTextOutAction()
    {
        var resultLayerBestScoreTextTrans = resultLayerBestScoreText.transform as RectTransform;
        resultLayerBestScoreTextTrans.DOAnchorPosY(22f, 0.7f);
    }
    public void GetEggLayerButtonInAction()
    {
        RectTransform getEggLayerButtonTrans = getEggLayerButton.transform as RectTransform;
        getEggLayerButtonTrans.DOAnchorPosY(202f, 0.7f);
    }
    public void GetEggLayerButtonOutAction()
    {
        RectTransform getEggLayerButtonTrans = getEggLayerButton.transform as RectTransform;
        getEggLayerButtonTrans.DOAnchorPosY(-217f, 0.7f);
    }
    public void GetEggLayerHowToGetInAction()
    {
        RectTransform getEggLayerHowToGetTrans = getEggLayerHowToGet.transform as RectTransform;
        getEggLayerHowToGetTrans.DOAnchorPosX(0, 0.7f);
    }
    public void GetEggLayerHowToGetOutAction()
    {
        RectTransform getEggLayerHowToGetTrans = getEggLayerHowToGet.transform as RectTransform;
        getEggLayerHowToGetTrans.DOAnchorPosX(1000, 0.7f);
    }
    /// <summary>
    /// Shows the list screen: both backgrounds fade in over 0.25s, the title drops at 0.1s, and
    /// each cap pops in 0.05s after the previous one.
    /// </summary>
    public void ListLayerInAction()
    {
        ListLayerBG.SetActive(true);
        Sequence ListLayerInActionSequence = DOTween.Sequence();
        ListLayerInActionSequence.Insert(0, ListLayerBG.GetComponent<Image>().DOFade(1, 0.25f));
        ListLayerBG1.SetActive(true);
        ListLayerInActionSequence.Insert(0, ListLayerBG1.GetComponent<Image>().DOFade(1, 0.25f));
        RectTransform ListLayerTitleTrans = ListLayerTitle.transform as RectTransform;
        ListLayerInActionSequence.Insert(0.1f, ListLayerTitleTrans.DOAnchorPosY(-139, 0.25f).SetEase(Ease.Linear));
        ListLayerAllCap.SetActive(true);
        // Cap i starts at 0.35 + 0.05 × i, so with six caps the last one starts at 0.6s and
        // finishes at 0.95s.
        for (int i = 0; i < ListLayerCaps.Length; i++)
        {
            ListLayerInActionSequence.Insert(0.35f + 0.05f * i, ListLayerCaps[i].transform.DOScale(1, 0.35f).SetEase(Ease.Linear));
        }
    }
    /// <summary>
    /// Hides the list screen: backgrounds fade and the title rises from 0.1s, while caps shrink in
    /// pairs 0.05s apart. Everything is deactivated once the whole sequence ends.
    /// </summary>
    public void ListLayerOutAction()
    {
        Sequence ListLayerOutActionSequence = DOTween.Sequence();
        ListLayerOutActionSequence.Insert(0.1f, ListLayerBG.GetComponent<Image>().DOFade(0, 0.3f));
        // This OnComplete belongs to the whole sequence through Insert's return value, so the
        // objects are turned off only after the last cap and fade have finished, at 0.4s.
        ListLayerOutActionSequence.Insert(0.1f, ListLayerBG1.GetComponent<Image>().DOFade(0, 0.3f)).OnComplete(() =>
        {
            ListLayerBG.SetActive(false);
            ListLayerBG1.SetActive(false);
            ListLayerAllCap.SetActive(false);
        });
        RectTransform ListLayerTitleTrans = ListLayerTitle.transform as RectTransform;
        ListLayerOutActionSequence.Insert(0.1f, ListLayerTitleTrans.DOAnchorPosY(116, 0.3f).SetEase(Ease.Linear));
        // Caps 0–1 start at 0s, 2–3 at 0.05s and 4–5 at 0.10s; any index above 5 keeps the last
        // value, 2.
        int scaleTime = 0;
        for (int i = 0; i < ListLayerCaps.Length; i++)
        {
            if (i == 0 || i == 1)
            {
                scaleTime = 0;
            }
            else if (i == 2 || i == 3)
            {
                scaleTime = 1;
            }
            else if (i == 4 || i == 5)
            {
                scaleTime = 2;
            }
            ListLayerOutActionSequence.Insert(0.05f * scaleTime, ListLayerCaps[i].transform.DOScale(0, 0.3f).SetEase(Ease.Linear));
        }
    }
    /// <summary>
    /// The slider arrives at 0.8s; its completion at 1.05s releases wholeBlock, so callers that
    /// blocked input count on this.
    /// </summary>
    public void SliderInAction()
    {
        Sequence SliderInActionSequence = DOTween.Sequence();
        RectTransform sliderTrans = slider.transform as RectTransform;
        SliderInActionSequence.Insert(0.8f, sliderTrans.DOAnchorPosX(66, 0.25f).SetEase(Ease.Linear).OnComplete(() => 
        {
            GameManager.Instance.wholeBlock.SetActive(false);
        }));
    }
    public void SliderOutAction()
    {
        RectTransform sliderTrans = slider.transform as RectTransform;
        sliderTrans.DOAnchorPosX(-66, 0.25f);
    }
    public void StartBtnsInAction()
    {
        Sequence startBtnInActionSequence = DOTween.Sequence();
        RectTransform startBtnsTrans = startBtns.transform as RectTransform;
        startBtnInActionSequence.Insert(0.35f, startBtnsTrans.DOAnchorPosY(330.5f, 0.35f).SetEase(Ease.Linear));
    }
    public void StartBtnsAction()
    {
        Sequence startBtnInActionSequence = DOTween.Sequence();
        RectTransform startBtnsTrans = startBtns.transform as RectTransform;
        startBtnInActionSequence.Insert(0.3f, startBtnsTrans.DOAnchorPosY(-61.5f, 0.25f).SetEase(Ease.Linear));
    }
    public void ScoreTextInAction()
    {
        Sequence scoreTextInActionSequence = DOTween.Sequence();
        RectTransform scoreTextTrans = scoreText.transform as RectTransform;
        scoreTextInActionSequence.Insert(0.8f, scoreTextTrans.DOAnchorPosY(-80f, 0.25f).SetEase(Ease.Linear));
    }
    public void ScoreTextOutAction()
    {
        RectTransform scoreTextTrans = scoreText.transform as RectTransform;
        scoreTextTrans.DOAnchorPosY(56f, 0.25f);
    }
    public void PauseBtnInAction()
    {
        Sequence pauseBtnInActionSequence = DOTween.Sequence();
        RectTransform pauseBtnTrans = pauseBtn.transform as RectTransform;
        pauseBtnInActionSequence.Insert(0.8f, pauseBtnTrans.DOAnchorPosX(-59, 0.25f).SetEase(Ease.Linear));
    }
    public void PauseBtnOutAction()
    {
        RectTransform pauseBtnTrans = pauseBtn.transform as RectTransform;
        pauseBtnTrans.DOAnchorPosX(59, 0.25f);
    }
    /// <summary>
    /// Opens the pause panel only while the game has not ended. The background is made opaque at
    /// once, the buttons and title slide in over 0.25s, and the continue button grows in from 0.2s.
    /// </summary>
    public void PausePanelInAction()
    {
        if (GameManager.Instance.isEnd == false)
        {
            pausePanel.SetActive(true);
            Sequence pausePanelInActionSequence = DOTween.Sequence();
            RectTransform pausePanel_TitleTrans = pausePanel_Title.transform as RectTransform;
            RectTransform pausePanel_BtnTrans = pausePanel_Btn.transform as RectTransform;
            pausePanelInActionSequence.Insert(0.0f, pausePanelBG.GetComponent<Image>().DOFade(1, 0f).SetEase(Ease.Linear));
            pausePanelInActionSequence.Insert(0.0f, pausePanel_BtnTrans.DOAnchorPosY(202f, 0.25f).SetEase(Ease.Linear));
            pausePanelInActionSequence.Insert(0.0f, pausePanel_TitleTrans.DOAnchorPosY(914f, 0.25f).SetEase(Ease.Linear));
            pausePanelInActionSequence.Insert(0.2f, pausePanel_Continue.transform.DOScale(1f, 0.25f).SetEase(Ease.Linear));
        }
    }
    /// <summary>
    /// Reverse of the pause panel entrance, all over 0.25s. The panel object is deactivated only
    /// when the whole sequence ends, so the exit stays visible.
    /// </summary>
    public void PausePanelOutAction()
    {
            Sequence pausePanelOutActionSequence= DOTween.Sequence();
            RectTransform pausePanel_TitleTrans = pausePanel_Title.transform as RectTransform;
            RectTransform pausePanel_BtnTrans = pausePanel_Btn.transform as RectTransform;
            pausePanelOutActionSequence.Insert(0.0f, pausePanelBG.GetComponent<Image>().DOFade(0, 0.25f).SetEase(Ease.Linear));
            pausePanelOutActionSequence.Insert(0.0f, pausePanel_BtnTrans.DOAnchorPosY(-77f, 0.25f).SetEase(Ease.Linear));
            pausePanelOutActionSequence.Insert(0.0f, pausePanel_TitleTrans.DOAnchorPosY(1300f, 0.25f).SetEase(Ease.Linear));
            // Insert returns the Sequence, so pausePanel is hidden after every exit tween has
            // finished, not just the continue button's.
            pausePanelOutActionSequence.Insert(0.0f, pausePanel_Continue.transform.DOScale(0, 0.25f).SetEase(Ease.Linear)).OnComplete(()=> 
            {
                pausePanel.SetActive(false);
            });
    }
    /// <summary>
    /// The buy-life, CA ad, push and rank popups use the black block but not blockTouchLayer.
    /// </summary>
    public void BuyLifeLayerInAction()
    {
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform BuyLifeLayerTrans = BuyLifeLayer.transform as RectTransform;
        BuyLifeLayerTrans.DOAnchorPosX(0, 0.3f);
    }
    public void BuyLifeLayerInOutAction()
    {
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(()=> 
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform BuyLifeLayerTrans = BuyLifeLayer.transform as RectTransform;
        BuyLifeLayerTrans.DOAnchorPosX(-1000, 0.3f);
    }
    /// <summary>
    /// ShareManager fills in the current skin and score before the share layer slides in, so the
    /// panel is never shown with stale content.
    /// </summary>
    public void ShareLayerInAction()
    {
        ShareManager.Instance.SetCurrentSkin();
        ShareManager.Instance.SetScore();
        RectTransform shareLayerTrans = shareLayer.transform as RectTransform;
        shareLayerTrans.DOAnchorPosX(0, 0.5f);
    }
    public void ShareLayerOutAction()
    {
        RectTransform shareLayerTrans = shareLayer.transform as RectTransform;
        shareLayerTrans.DOAnchorPosX(1000, 0.7f);
    }
    public void NewSkinShareLayerInAction()
    {
        ShareManager.Instance.SetNewSkin();
        RectTransform newSkinShareLayerTrans = newSkinShareLayer.transform as RectTransform;
        newSkinShareLayerTrans.DOAnchorPosX(0, 0.5f);
    }
    public void NewSkinShareLayerOutAction()
    {
        RectTransform newSkinShareLayerTrans = newSkinShareLayer.transform as RectTransform;
        newSkinShareLayerTrans.DOAnchorPosX(1000, 0.7f);
    }
    /// <summary>
    /// The CA ad layer comes in like the other popups, but its Out method sends it to the right (x
    /// 1000) instead of the left.
    /// </summary>
    public void CAADLayerInAction()
    {
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform CAADLayerTrans = CAADLayer.transform as RectTransform;
        CAADLayerTrans.DOAnchorPosX(0, 0.3f);
    }
    public void CAADLayerOutAction()
    {
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() => 
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform CAADLayerTrans = CAADLayer.transform as RectTransform;
        CAADLayerTrans.DOAnchorPosX(1000, 0.3f);
    }
    public void PushOpenLayerInAction()
    {
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform pushOpenLayerTrans = pushOpenLayer.transform as RectTransform;
        pushOpenLayerTrans.DOAnchorPosX(0, 0.3f);
    }
    public void PushOpenLayerOutAction()
    {
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform pushOpenLayerTrans = pushOpenLayer.transform as RectTransform;
        pushOpenLayerTrans.DOAnchorPosX(-1000, 0.3f);
    }
    public void RankOpenLayerInAction()
    {
        windowBlackBlock.SetActive(true);
        windowBlackBlock.GetComponent<Image>().DOFade(1, 0.15f).SetEase(Ease.Linear);
        RectTransform rankOpenLayerTrans = rankOpenLayer.transform as RectTransform;
        rankOpenLayerTrans.DOAnchorPosX(0, 0.3f);
    }
    public void RankOpenLayerOutAction()
    {
        windowBlackBlock.GetComponent<Image>().DOFade(0, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
        {
            windowBlackBlock.SetActive(false);
        });
        RectTransform rankOpenLayerTrans = rankOpenLayer.transform as RectTransform;
        rankOpenLayerTrans.DOAnchorPosX(-1000, 0.3f);
    }
    /// <summary>
    /// Title-only version of the drop in MainSceneInAction, including the language-specific pose,
    /// but it does not touch wholeBlock.
    /// </summary>
    public void TitleBombInAction()
    {
        Sequence mainInActionSequence = DOTween.Sequence();

        RectTransform TitleBombTrans = TitleBomb.transform as RectTransform;
        if (CalvoRo.GetLanguage() == LanguageType.zh)
        {
            TitleBomb.transform.DOScale(0.72f, 0);
            TitleBombTrans.DOAnchorPos(new Vector2(28.8f, 81.8f), 0);
            mainInActionSequence.Insert(1.0f, TitleBombTrans.DOAnchorPosY(-196.7f, 0.2f).SetEase(Ease.Linear));
        }
        else
        {
            TitleBombTrans.DOAnchorPos(new Vector2(-152.4f, 54.6f), 0);
            mainInActionSequence.Insert(1.0f, TitleBombTrans.DOAnchorPos(new Vector2(-152.4f, -224f), 0.2f).SetEase(Ease.Linear));
        }
    }
    public void TitleBombOutAction()
    {
        Sequence mainOutActionSequence = DOTween.Sequence();

        RectTransform TitleBombTrans = TitleBomb.transform as RectTransform;
        if (CalvoRo.GetLanguage() == LanguageType.zh)
        {
            mainOutActionSequence.Insert(0.3f, TitleBombTrans.DOAnchorPosY(124.3f, 0.25f).SetEase(Ease.Linear));
        }
        else
        {
            mainOutActionSequence.Insert(0.3f, TitleBombTrans.DOAnchorPosY(97f, 0.25f).SetEase(Ease.Linear));
        }
    }

    /// <summary>
    /// Chooses the displayed music state from the stored musicState: 1 shows the off look, and any
    /// other value, including a missing key, shows the on look.
    /// </summary>
    public void SettingLayerMusicAction()
    {
        if (PlayerPrefs.GetInt("musicState") == 1)
        {
            TurnMusicOff();
        }
        else
        {
            TurnMusicOn();
        }
    }
    /// <summary>
    /// Syncs the push button with the stored isPushOpen. A missing key counts as on and is saved as
    /// 1, so later reads take the HasKey branch.
    /// </summary>
    public void InitializeSettingLayerPushAction()
    {
        if (PlayerPrefs.HasKey("isPushOpen"))
        {
            if (PlayerPrefs.GetInt("isPushOpen") == 1)
            {
                TurnPushOn();
            }
            else
            {
                TurnPushOff();
            }
        }
        else
        {
            TurnPushOn();
            PlayerPrefs.SetInt("isPushOpen", 1);
        }
    }
    /// <summary>
    /// Same default-on rule as the push initializer, for musicState.
    /// </summary>
    public void InitializeSettingLayerMusicAction()
    {
        if (PlayerPrefs.HasKey("musicState"))
        {
            if (PlayerPrefs.GetInt("musicState") == 1)
            {
                TurnMusicOn();
            }
            else
            {
                TurnMusicOff();
            }
        }
        else
        {
            TurnMusicOn();
            PlayerPrefs.SetInt("musicState", 1);
        }
    }

    /// <summary>
    /// The music button reuses the push on/off sprites, while the label comes from
    /// LanguageTextConfig.
    /// </summary>
    public void TurnMusicOff()
    {
        settingLayer_MusicBtn.GetComponent<Image>().sprite = setting_PushOFF;
        settingLayer_MusicMessgae.text = LanguageTextConfig.Instance.MusicOff;
    }
    public void TurnMusicOn()
    {
        settingLayer_MusicBtn.GetComponent<Image>().sprite = setting_PushON;
        settingLayer_MusicMessgae.text = LanguageTextConfig.Instance.MusicOn;
    }


    /// <summary>
    /// Toggles push notifications: 1 becomes 0, the pending "FreeSkin" push is cancelled through
    /// CalvoRo and the off look is shown; any other stored value becomes 1. A missing key is
    /// treated as a first switch to on.
    /// </summary>
    public void SettingLayerPushAction()
    {
        if (PlayerPrefs.HasKey("isPushOpen"))
        {
            if (PlayerPrefs.GetInt("isPushOpen") == 1)
            {
                print("TurnPushOff");
                PlayerPrefs.SetInt("isPushOpen", 0);
                CalvoRo.CancelPush("FreeSkin");
                TurnPushOff();
            }
            else
            {
                PlayerPrefs.SetInt("isPushOpen", 1);
                print("TurnPushOn");
                TurnPushOn();
            }
        }
        else
        {
            PlayerPrefs.SetInt("isPushOpen", 1);
            TurnPushOn();
        }
    }
    public void TurnPushOff()
    {
        settingLayer_pushBtn.GetComponent<Image>().sprite = setting_PushOFF;
        settingLayer_PushMessgae.text = LanguageTextConfig.Instance.NotificationOff;
    }
    public void TurnPushOn()
    {
        settingLayer_pushBtn.GetComponent<Image>().sprite = setting_PushON;
        settingLayer_PushMessgae.text = LanguageTextConfig.Instance.NotificationOn;
    }
    /// <summary>
    /// Squashes a dropped cap (1 → 0.85 → 1.1 → 1 over 0.2s) and gives a softer bounce to every
    /// other cap in capsList closer than 0.59 world units.
    /// </summary>
    public void DropCapActionSequence(GameObject cap)
    {
        float jumpTime = 0.2f;
        Sequence dropCapActionSequence = DOTween.Sequence();
        dropCapActionSequence.Append(cap.transform.DOScale(0.85f, 0.05f).SetEase(Ease.Linear));
        dropCapActionSequence.Insert(0.05f, cap.transform.DOScale(1.1f, 0.1f).SetEase(Ease.Linear));
        dropCapActionSequence.Insert(0.15f, cap.transform.DOScale(1f, 0.05f).SetEase(Ease.Linear));


        var CapsLength = GameManager.Instance.capsList.Count;
        for (int i = 0; i < CapsLength; i++)
        {
            float distance = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);
            // The distance must be above 0, which excludes the dropped cap itself and any cap at
            // exactly the same position.
            if (distance > 0f && distance < 0.59)
            {
                ConnectCapActionSequence(GameManager.Instance.capsList[i]);
            }
        }
    }
    /// <summary>
    /// Neighbour bounce, milder than the drop: 0.9 → 1.05 → 1 over 0.2s.
    /// </summary>
    public void ConnectCapActionSequence(GameObject cap)
    {
        float jumpTime = 0.2f;
        Sequence dropCapActionSequence = DOTween.Sequence();
        dropCapActionSequence.Append(cap.transform.DOScale(0.9f, 0.05f).SetEase(Ease.Linear));
        dropCapActionSequence.Insert(0.05f, cap.transform.DOScale(1.05f, 0.1f).SetEase(Ease.Linear));
        dropCapActionSequence.Insert(0.15f, cap.transform.DOScale(1f, 0.05f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Grows the cap to 1.2 while fading it out over 0.35s.
    /// </summary>
    public void CapHighLightActionSequence(GameObject cap)
    {
        float jumpTime = 0.35f;
        Sequence CapHightLightSequence = DOTween.Sequence();
        CapHightLightSequence.Append(cap.transform.DOScale(1.2f, 0.35f).SetEase(Ease.Linear));
        CapHightLightSequence.Insert(0, cap.GetComponent<SpriteRenderer>().DOFade(0, 0.35f).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Destroy is delayed 1s past the end of the fade, so the cap object outlives its
            // visible fade.
            Destroy(cap, 1f);
        }));
    }
    /// <summary>
    /// Sends a cleared cap to its slot in the bomb energy column. It shrinks, flies there over
    /// capsMoveTotalTime, then grows to 1.2 and fades from 1.1s before being destroyed. Sounds play
    /// only when dropCapsCount is 3 or less.
    /// </summary>
    public void CapEnergyActionSequence(GameObject cap, int dropNum, int dropCapsCount)
    {
        // The threshold is createBombNum at index alreadyCreateBombNumCount. dropNum is clamped to
        // threshold − 1 so the cap never targets a slot past the column; for example, threshold 5
        // and dropNum 7 give 4.
        if(dropNum>=GameConfig.Instance.createBombNum[GameManager.Instance.alreadyCreateBombNumCount])
        {
            dropNum = GameConfig.Instance.createBombNum[GameManager.Instance.alreadyCreateBombNumCount] - 1;
        }
        // With more than three caps dropping at once, the born, fly and add sounds are all
        // skipped.
        if (dropCapsCount <= 3)
        {
            AudioManager.Instance.SoundPlay("Eff_DianBorn");
        }
        print("dropNum" + dropNum);
        float jumpTime = 1.35f;
        Sequence CapHightLightSequence = DOTween.Sequence();
        CapHightLightSequence.Append(cap.transform.DOScale(0.6f, 0.1f).SetEase(Ease.Linear).OnComplete(() => 
        {
            if (dropCapsCount <= 3)
            {
                AudioManager.Instance.SoundPlay("Eff_DianFly");
            }
        }));
        // The shrink to 0.4 ends at 1.1s, which is when the energy highlight is spawned at the
        // cap's current position.
        CapHightLightSequence.Insert(0.1f, cap.transform.DOScale(0.4f, 1.0f).SetEase(Ease.Linear).OnComplete(()=> 
        {
            GameObject energy_HighLight = Instantiate(energyHighLight, new Vector3(cap.transform.position.x, cap.transform.position.y, 0), Quaternion.identity);
            // The highlight's fade is added at 1.1s; its completion destroys the highlight after
            // 1s and sets shouldCreateBomb once bombCapDropNum has reached the threshold.
            CapHightLightSequence.Insert(1.1f, energy_HighLight.GetComponent<SpriteRenderer>().DOFade(0, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(energy_HighLight, 1f);
                if (GameManager.Instance.bombCapDropNum >= GameConfig.Instance.createBombNum[GameManager.Instance.alreadyCreateBombNumCount])
                {
                    GameManager.Instance.shouldCreateBomb = true;
                }
            }));
        }));
        // With s = orthographicSize / 5, the target y is s × (0.163 + 0.2 × (7 − threshold) +
        // 0.386 × dropNum), and x is the world x of a screen point 65.75865 × Screen.height / 1136
        // pixels from the left. For example, threshold 5, dropNum 2 and size 5 give y = 0.163 +
        // 0.4 + 0.772 = 1.335.
        CapHightLightSequence.Insert(0.1f, cap.transform.DOMove(new Vector2((Camera.main.ScreenToWorldPoint(new Vector2(65.75865f * (Screen.height / 1136f), Screen.height)).x), 0.163f * (Camera.main.orthographicSize / 5f) + ((7 - GameConfig.Instance.createBombNum[GameManager.Instance.alreadyCreateBombNumCount]) * 0.2f * (Camera.main.orthographicSize / 5f) + 0.386f * dropNum * (Camera.main.orthographicSize / 5f))), GameManager.Instance.capsMoveTotalTime).SetEase(Ease.Linear));
        // At 1.1s the cap grows to 1.2 and fades over 0.25s; the fade's completion plays the add
        // sound and destroys the cap 1s later.
        CapHightLightSequence.Insert(1.1f, cap.transform.DOScale(1.2f, 0.25f).SetEase(Ease.Linear));
        CapHightLightSequence.Insert(1.1f, cap.GetComponent<SpriteRenderer>().DOFade(0, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (dropCapsCount <= 3)
            {
                AudioManager.Instance.SoundPlay("Eff_DianAdd");
            }
            Destroy(cap, 1f);
        }));
    }
    /// <summary>
    /// Plays at once without a sequence, growing the magnet to full size over 0.25s.
    /// </summary>
    public void CenterMagnetInAction()
    {
        GameManager.Instance.centerMagnet.transform.DOScale(1.0f, 0.25f).SetEase(Ease.Linear);
    }
    /// <summary>
    /// Shrinks the magnet to 0.67 after a 0.44s delay, the same resting size MainSceneOutAction
    /// ends on.
    /// </summary>
    public void CenterMagnetOutAction()
    {
        Sequence CenterMagnetSequence = DOTween.Sequence();
        CenterMagnetSequence.Insert(0.44f, GameManager.Instance.centerMagnet.transform.DOScale(0.67f, 0.25f).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Opens a fixed external address through Application.OpenURL, leaving the app for the system
    /// handler.
    /// </summary>
    public void JumpToCommand()
    {
        Application.OpenURL("http://appurl.example/d?app=10019");
    }
    /// <summary>
    /// Runs the out action of every popup and layer listed here whether or not it is open. The
    /// NewSkinLayerOutAction call also clears isPause and may chain a pending new-skin popup after
    /// its 0.5s slide.
    /// </summary>
    public void CloseAllPanel()
    {
        SettingLayerOutAction();
        ShareLayerOutAction();
        NewSkinLayerOutAction();
        PushOpenLayerOutAction();
        RankOpenLayerOutAction();
        RepeatSkinLayerOutAction();
        NOADsPanelOutAction();
        CAGoldMessagePanelOutAction();
        NotEnoughCAGoldPanelOutAction();
        UseCAGoldLoginPanelOutAction();
        ReduceNextGetSkinTimePanelOutAction();
        ListLayerOutAction();

    }

    /// <summary>
    /// These three helpers only write their argument to the log with a fixed prefix.
    /// </summary>
    private void AnimationUpdate(bool f)
    {
        Debug.Log("update :" + f);
    }
    private void AnimationStart(float f)
    {
        Debug.Log("start :" + f);
    }

    private void AnimationEnd(string f)
    {
        Debug.Log("end : " + f);
    }

}
