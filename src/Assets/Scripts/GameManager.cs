/*
 * Runs one round of a Unity arcade game as a scene-wide singleton. Update counts down a per-level
 * timer, and createCaps spawns caps, bombs and linked multi-cap shapes on a circle around the
 * origin, with odds and speeds read from GameConfig by level. Each frame GameOver scans
 * gameOverCapsList for a colliding cap near a screen edge, which leads to the buy-life panel or,
 * through GameOverPrepareAction, to a staggered death animation and GameOverAction.
 * ScreenChangeBigger and ScreenChangeNormal zoom the camera and move the spawn radius, and the
 * lose checks only act while zoomed out. StartGame, ReplayGame, BackHome and BuyLife reset the
 * shared flags, counters and object lists between these phases.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Key handed to Tianti.AppLogger.init in Awake, together with the channel name.
    /// </summary>
    public const string loggerKey = "YOUR_LOGGER_KEY";
    /// <summary>
    /// Cap prefabs indexed by createCaps: entries 5 and 6 are the two prop caps, and plain caps are
    /// drawn only from indices 0 up to Length - 3, so the last two entries are never picked as
    /// plain caps.
    /// </summary>
    public GameObject[] capsArray;
    public GameObject bomb;
    /// <summary>
    /// Backing field for Instance; Awake overwrites it, so the most recently awakened GameManager
    /// wins.
    /// </summary>
    private static GameManager _instance;
    /// <summary>
    /// Counts spawns since the last reset in StartGame, ReplayGame or BackHome; GameOver,
    /// ChangeCameraToBiggerSize and GameOverPrepareAction each declare a local count that shadows
    /// it.
    /// </summary>
    private int count;
    /// <summary>
    /// Caps spawned by createCaps; the reset methods destroy and clear them, and ScreenChangeNormal
    /// scans this list to decide whether the camera may zoom back.
    /// </summary>
    public List<GameObject> capsList = new List<GameObject>();
    /// <summary>
    /// Live bombs spawned by createCaps, destroyed and cleared on every reset and on game over.
    /// </summary>
    public List<GameObject> boomList = new List<GameObject>();
    public List<GameObject> rootCapsList = new List<GameObject>();
    /// <summary>
    /// Caps tested each frame by GameOver for reaching a screen edge; erased entries are pruned
    /// there, and the list is emptied after each zoom change.
    /// </summary>
    public List<GameObject> gameOverCapsList = new List<GameObject>();
    /// <summary>
    /// Scratch list holding only the caps of the group being spawned, so createCaps can link them
    /// to each other; it is cleared right after linking.
    /// </summary>
    public List<GameObject> specialShapeList = new List<GameObject>();
    /// <summary>
    /// Together with isPause, isStart and isEnd this gates the spawn loop in Update; PauseGame
    /// clears it and ContinueGame sets it.
    /// </summary>
    public bool isContinue = true;
    /// <summary>
    /// Delay step between successive caps turning dead in GameOverPrepareAction, 0.07 s per cap.
    /// </summary>
    private float capsDeadTime = 0.07f;
    public float capsMoveTotalTime = 1;
    public int score;

    public Text scoreText;
    /// <summary>
    /// Shown as the left number of bombText; createCaps resets it to 0 after spawning a bomb.
    /// </summary>
    public int bombCapDropNum;
    public Text bombText;
    /// <summary>
    /// Bar segments; SetBombText hides those past the current bomb target and RecoverProgressBar
    /// shows them all again.
    /// </summary>
    public GameObject[] progressBarEnergys;
    public GameObject progressBarBG;
    public Sprite progressBarTopEnergy;
    public Sprite progressBarMiddleEnergy;
    /// <summary>
    /// When set, the next spawn tick creates a bomb instead of caps and then clears this flag.
    /// </summary>
    public bool shouldCreateBomb;
    

    /// <summary>
    /// Index into the per-level arrays of GameConfig; createCaps raises it and clamps it to the
    /// last index of dropCapNum.
    /// </summary>
    public int level;
    /// <summary>
    /// Index into GameConfig.createBombNum, advanced once per bomb and clamped to the last element
    /// both in createCaps and in SetBombText.
    /// </summary>
    public int alreadyCreateBombNumCount;
    /// <summary>
    /// Set in Start to 1 or 2 from saved login and challenge flags; left unchanged when the login
    /// key is absent.
    /// </summary>
    public int currentResultADPanelLibrary;

    /// <summary>
    /// Set to 1 while in a round or on the result layer, and to 0 by BackHome.
    /// </summary>
    public int currentLayer;

    public Text CAGoldNumText;

    public Text resultLayerBestScoreText;

    public Text levelText;

    /// <summary>
    /// Together with capSupplementCount, compared against the current level's thresholds in
    /// createCaps to decide a level-up.
    /// </summary>
    public int dropCapCount;
    public int capSupplementCount;

    public GameObject touchHandle;
    public GameObject centerMagnet;
    public GameObject centerMagnetShadow;
    public GameObject mainSelectSkinBtn;
    public GameObject pauseBtn;

    private BoxCollider2D rightWall;
    private BoxCollider2D leftWall;
    private BoxCollider2D upWall;
    private BoxCollider2D downWall;

    /// <summary>
    /// Returns whichever instance last ran Awake; it is null before any Awake has run.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// Registers the singleton, caps the frame rate at 60 and picks the zoomed camera size from the
    /// screen aspect ratio before any Start runs, then starts the logger and crash reporting.
    /// </summary>
    private void Awake()
    {

        _instance = this;


        // Fixes the home-scene background panel to 852 by 80 UI units regardless of its size in
        // the scene.
        RectTransform BGRect = mainScene_AGBG.transform as RectTransform;
        BGRect.sizeDelta = new Vector2(852, 80);


        Application.targetFrameRate = 60;

        // Screens taller than 4:3 get zoom size 8: for example 1920 by 1080 gives about 1.78 and
        // takes this branch, while a square 1024 by 1024 screen gives 1.0 and takes the else
        // branch.
        if ((float)Screen.height / (float)Screen.width > 1.3333334f)
        {
            摄像机的放大后尺寸 = 8;
        }
        else
        {
            摄像机的放大后尺寸 = 6;
            // The ring overlay is scaled to 1.32 at once, since a DOTween duration of 0 applies
            // the end value immediately.
            ChangeCameraSizeRender.transform.DOScale(1.32f, 0);
        }

        Tianti.AppLogger.init(loggerKey, Dranovex.CalvoRo.CalvoRo.GetChannelNAME());
        Tianti.AppLogger.enableCrashReport();
    }
    void Start()
    {
        // Concatenating with string.Empty turns the credit value into text.
        CAGoldNumText.text = string.Empty + CAFunction.Instance.GetCurrentCredit();
        SetBombText();
        // Chooses the result-panel variant: 2 when the login flag exists together with either the
        // challenge or the shake flag, 1 when only the login flag exists.
        if (PlayerPrefs.HasKey("alreadyLogin"))
        {
            if (PlayerPrefs.HasKey("alreadyChallenge") || PlayerPrefs.HasKey("alreadyShakeWithPeople"))
            {
                currentResultADPanelLibrary = 2;
            }
            else
            {
                currentResultADPanelLibrary = 1;
            }
        }

        //进入游戏后关闭皮肤解锁通知消息推送
        Dranovex.CalvoRo.CalvoRo.CancelPush("FreeSkin");
        // The skin selection button becomes interactable one second after Start, through
        // SetSelectSkinBtnEnable.
        Invoke("SetSelectSkinBtnEnable",1f);
    }
    public Button selectSkinBtn;
    void SetSelectSkinBtnEnable()
    {
        selectSkinBtn.interactable = true;
    }
    /// <summary>
    /// Invoked by name from BackHome one second after returning home, so the string passed to
    /// Invoke must match this method name.
    /// </summary>
    void SetSelectSkinBtnActive()
    {
        mainSelectSkinBtn.SetActive(true);
    }

    /// <summary>
    /// Escape quits at once. During play, started and neither paused nor ended, it runs the lose
    /// check every frame and then a countdown: when currentTime reaches zero it is reset to this
    /// level's createCapInterval and one spawn happens.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        // The condition is evaluated once per frame, so if GameOver sets isPause the countdown
        // below still runs in that same frame.
        if (isStart && isContinue && !isPause && !isEnd)
        {
            GameOver();
            if (currentTime <= 0)
            {
                currentTime = GameConfig.Instance.createCapInterval[level];
                count++;
                createCaps();
            }
            else
            {
                currentTime -= Time.deltaTime;
            }
        }
    }
    private void createCaps()
    {
        // Picks a whole-degree angle from 0 to 359; every spawn point lies originalLength units
        // from the origin in that direction, for example angle 90 with originalLength 7 gives (0,
        // 7), and GuideCapComing is turned to the same angle instantly.
        int angle = UnityEngine.Random.Range(0, 360);
        float rotateZ = Mathf.Deg2Rad * angle;
        // Bomb branch: increments the bomb step index, clamps it to the last createBombNum index,
        // spawns one bomb with this level's speed and resets the drop counter.
        if (shouldCreateBomb)
        {
            alreadyCreateBombNumCount++;
            if (alreadyCreateBombNumCount >= GameConfig.Instance.createBombNum.Length)
            {
                alreadyCreateBombNumCount = GameConfig.Instance.createBombNum.Length - 1;
            }
            RectTransform t = GuideCapComing.transform as RectTransform;
            t.DORotate(new Vector3(0, 0, angle), 0);

            GameObject bombcap = Instantiate(bomb, new Vector3(originalLength * Mathf.Cos(rotateZ), originalLength * Mathf.Sin(rotateZ), 0), Quaternion.identity);
            bombcap.GetComponent<BombManager>().Init(rotateZ, GameConfig.Instance.capSpeed[level]);
            boomList.Add(bombcap);
            shouldCreateBomb = false;
            bombCapDropNum = 0;
        }
        else
        {
            //创建弹球
            capSupplementCount++;
            // The level-up test uses the thresholds of the current level; either counter reaching
            // its threshold advances level by one per spawn, and the clamp keeps it a valid index
            // into the per-level arrays.
            if (capSupplementCount >= GameConfig.Instance.supplementNum[level] || dropCapCount >= GameConfig.Instance.dropCapNum[level])
            {
                level++;
                if (level >= GameConfig.Instance.dropCapNum.Length)
                {
                    level = GameConfig.Instance.dropCapNum.Length - 1;
                }
                SetLevelText();
            }
            // Random.Range with integers excludes the upper bound, so this draws 1 to 100 and the
            // proportions act as percentages. For example, propA 10 and propB 5 give prop A for 1
            // to 10, prop B for 11 to 15, and 16 to 100 fall through to the group roll.
            int propOrNormal = Random.Range(1, 101);
            GuideCapComing.SetActive(true);
            RectTransform t = GuideCapComing.transform as RectTransform;
            t.DORotate(new Vector3(0, 0, angle), 0);
            //触发道具球的概率
            if (propOrNormal <= GameConfig.Instance.propAProportion[level])
            {
                // Prop A uses capsArray entry 5; Init receives capsList.Count after the add, so
                // the first cap of a round gets 1.
                GameObject propACap = Instantiate(capsArray[5], new Vector3(originalLength * Mathf.Cos(rotateZ), originalLength * Mathf.Sin(rotateZ), 0), Quaternion.identity);
                capsList.Add(propACap);
                propACap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level],false);
            }
            else if (propOrNormal > GameConfig.Instance.propAProportion[level] && propOrNormal <= GameConfig.Instance.propAProportion[level] + GameConfig.Instance.propBProportion[level])
            {
                // Prop B uses capsArray entry 6 with the same position and speed rules as prop A.
                GameObject propBCap = Instantiate(capsArray[6], new Vector3(originalLength * Mathf.Cos(rotateZ), originalLength * Mathf.Sin(rotateZ), 0), Quaternion.identity);
                capsList.Add(propBCap);
                propBCap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level],false);
            }
            else
            {
                //触发组合球的概率
                int capsGroup = Random.Range(1, 101);
                //普通球概率
                if (capsGroup <= GameConfig.Instance.oneCapProportion[level])
                {
                    // Single plain cap: the type index runs from 0 to capsArray.Length - 3, for
                    // example 0 to 4 for a seven-entry array.
                    int capsType = Random.Range(0, capsArray.Length - 2);
                    GameObject newCap = Instantiate(capsArray[capsType], new Vector3(originalLength * Mathf.Cos(rotateZ), originalLength * Mathf.Sin(rotateZ), 0), Quaternion.identity);
                    capsList.Add(newCap);
                    newCap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level],false);
                }
                else if (capsGroup > GameConfig.Instance.oneCapProportion[level] && capsGroup <= GameConfig.Instance.oneCapProportion[level] + GameConfig.Instance.twoCapProportion[level])
                {
                    //选出几个球建立的一个形状
                    int capsGroupShapeIndex = Random.Range(0, ShapeConfig.Instance.doubleCapsList.Count);
                    // Two-cap group: one shape is drawn from ShapeConfig.doubleCapsList, and each
                    // of its offsets, scaled by 0.55, is added to the spawn point; every cap gets
                    // a random plain type and true as the last Init argument, and goes into both
                    // capsList and specialShapeList.
                    for (int i = 0; i < ShapeConfig.Instance.doubleCapsList[capsGroupShapeIndex].Count; i++)
                    {
                        int capsType = Random.Range(0, capsArray.Length - 2);
                        GameObject newCap = Instantiate(capsArray[capsType], new Vector3(originalLength * Mathf.Cos(rotateZ) + 0.55f * ShapeConfig.Instance.doubleCapsList[capsGroupShapeIndex][i].x, originalLength * Mathf.Sin(rotateZ) + 0.55f * ShapeConfig.Instance.doubleCapsList[capsGroupShapeIndex][i].y, 0), Quaternion.identity);
                        capsList.Add(newCap);
                        specialShapeList.Add(newCap);
                        newCap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level],true);
                    }
                }
                else if (capsGroup > GameConfig.Instance.oneCapProportion[level] + GameConfig.Instance.twoCapProportion[level] && capsGroup <= GameConfig.Instance.oneCapProportion[level] + GameConfig.Instance.twoCapProportion[level] + GameConfig.Instance.threeCapProportion[level])
                {
                    //选出几个球建立的一个形状
                    int capsGroupShapeIndex = Random.Range(0, ShapeConfig.Instance.threeCapsList.Count);
                    // Three-cap group, chosen when the roll lies above the one- and two-cap shares
                    // but within the three-cap share; built the same way from threeCapsList.
                    for (int i = 0; i < ShapeConfig.Instance.threeCapsList[capsGroupShapeIndex].Count; i++)
                    {
                        int capsType = Random.Range(0, capsArray.Length - 2);
                        GameObject newCap = Instantiate(capsArray[capsType], new Vector3(originalLength * Mathf.Cos(rotateZ) + 0.55f * ShapeConfig.Instance.threeCapsList[capsGroupShapeIndex][i].x, originalLength * Mathf.Sin(rotateZ) + 0.55f * ShapeConfig.Instance.threeCapsList[capsGroupShapeIndex][i].y, 0), Quaternion.identity);
                        capsList.Add(newCap);
                        specialShapeList.Add(newCap);
                        newCap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level], true);
                    }
                }
                else if (capsGroup > GameConfig.Instance.oneCapProportion[level] + GameConfig.Instance.twoCapProportion[level] + GameConfig.Instance.threeCapProportion[level])
                {
                    //选出几个球建立的一个形状
                    int capsGroupShapeIndex = Random.Range(0, ShapeConfig.Instance.fourCapsList.Count);
                    // Four-cap group takes every roll above the first three shares, so no four-cap
                    // proportion is read here; built the same way from fourCapsList.
                    for (int i = 0; i < ShapeConfig.Instance.fourCapsList[capsGroupShapeIndex].Count; i++)
                    {
                        int capsType = Random.Range(0, capsArray.Length - 2);
                        GameObject newCap = Instantiate(capsArray[capsType], new Vector3(originalLength * Mathf.Cos(rotateZ) + 0.55f * ShapeConfig.Instance.fourCapsList[capsGroupShapeIndex][i].x, originalLength * Mathf.Sin(rotateZ) + 0.55f * ShapeConfig.Instance.fourCapsList[capsGroupShapeIndex][i].y, 0), Quaternion.identity);
                        capsList.Add(newCap);
                        specialShapeList.Add(newCap);
                        newCap.GetComponent<CapsManager>().Init(capsList.Count, rotateZ, GameConfig.Instance.capSpeed[level], true);
                    }

                }

                // Links each group member to every other member through childShapeCaps, n times n
                // - 1 additions in all: a three-cap shape gives each cap two partners. After a
                // single cap specialShapeList is empty, so nothing is linked.
                for (int i = 0; i < specialShapeList.Count; i++)
                {
                    for (int k = 0; k < specialShapeList.Count; k++)
                    {
                        if (i != k)
                        {
                            specialShapeList[i].GetComponent<CapsManager>().childShapeCaps.Add(specialShapeList[k]);
                        }
                    }
                }

                // Clearing keeps the next group from being linked to this one.
                specialShapeList.Clear();
            }



        }
    }

    public void SetScoreText()
    {
        scoreText.text = score.ToString();
    }
    /// <summary>
    /// Shows the zero-based level index, so the first level reads Level:0.
    /// </summary>
    public void SetLevelText()
    {
        levelText.text = "Level:" + level;
    }
    /// <summary>
    /// Renders the bomb counter as drops:target and sizes the bar for the current target n =
    /// createBombNum[alreadyCreateBombNumCount]. The background height is 43 * n + 88, so a target
    /// of 5 gives 303.
    /// </summary>
    public void SetBombText()
    {
        // The clamp guards the array reads below even if the public index was set past the end.
        if (alreadyCreateBombNumCount >= GameConfig.Instance.createBombNum.Length)
        {
            alreadyCreateBombNumCount = GameConfig.Instance.createBombNum.Length - 1;
        }
        bombText.text = bombCapDropNum + ":" + GameConfig.Instance.createBombNum[alreadyCreateBombNumCount];

        RectTransform BGRect = progressBarBG.transform as RectTransform;
        BGRect.sizeDelta = new Vector2(76, 43 * GameConfig.Instance.createBombNum[alreadyCreateBombNumCount] + 88);

        for (int i = 0; i < progressBarEnergys.Length; i++)
        {
            // Hiding is one-way here; only RecoverProgressBar reactivates segments, and StartGame,
            // ReplayGame, BackHome and GameOverAction call it.
            if (i > GameConfig.Instance.createBombNum[alreadyCreateBombNumCount] - 1)
            {
                progressBarEnergys[i].SetActive(false);
            }

            // Segment n - 1 becomes the top of the bar, for example segment 4 when the target is
            // 5.
            if (i == GameConfig.Instance.createBombNum[alreadyCreateBombNumCount] - 1)
            {
                progressBarEnergys[i].GetComponent<Image>().sprite = progressBarTopEnergy;
            }
        }

        for (int i = 0; i < progressBarEnergys.Length; i++)
        {
            if (i < bombCapDropNum)
            {
                print("Sequence s = DOTween.Sequence();");
                Sequence s = DOTween.Sequence();
                // Each filled segment gets its own sequence; inserting at 1.1 s makes the 0.25 s
                // fade to full alpha start after a 1.1 s wait.
                s.Insert(1.1f, progressBarEnergys[i].GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
            }
            else
            {
                // The Vector4 converts implicitly to a Color, so unfilled segments become white at
                // 0.2 alpha at once.
                progressBarEnergys[i].GetComponent<Image>().color = new Vector4(1, 1, 1, 0.2f);
            }
        }
    }

    /// <summary>
    /// Restores the bar to a height of 389, which equals 43 * 7 + 88 in SetBombText's formula,
    /// reactivates every segment and gives the inner ones the middle sprite again; the first and
    /// last segments keep whatever sprite they have.
    /// </summary>
    public void RecoverProgressBar()
    {
        RectTransform BGRect = progressBarBG.transform as RectTransform;
        BGRect.sizeDelta = new Vector2(76, 389);
        for (int i = 0; i < progressBarEnergys.Length; i++)
        {
            progressBarEnergys[i].SetActive(true);
            if (i > 0 && i < progressBarEnergys.Length - 1)
            {

                progressBarEnergys[i].GetComponent<Image>().sprite = progressBarMiddleEnergy;
            }
        }
    }
    /// <summary>
    /// Places four colliders, each 1 unit thick, just outside the visible area. Full width and
    /// height come from doubling the world position of the top-right screen corner, which assumes
    /// the camera is centred on the origin; each wall is pushed 0.5 units outward so its inner face
    /// lies on the screen edge.
    /// </summary>
    private void ResetWall()
    {
        rightWall = transform.Find("RightWall").GetComponent<BoxCollider2D>();
        leftWall = transform.Find("LeftWall").GetComponent<BoxCollider2D>();
        upWall = transform.Find("UpWall").GetComponent<BoxCollider2D>();
        downWall = transform.Find("DownWall").GetComponent<BoxCollider2D>();


        float cameraScreenWidth = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).x) * 2f;
        float cameraScreenHight = (Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)).y) * 2f;
        Vector3 targetPosU = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height));
        upWall.transform.position = targetPosU + new Vector3(0, 0.5f, 0);
        upWall.size = new Vector2(cameraScreenWidth, 1);

        Vector3 targetPosD = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, 0));
        downWall.transform.position = targetPosD - new Vector3(0, 0.5f, 0);
        downWall.size = new Vector2(cameraScreenWidth, 1);

        Vector3 targetPosL = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height / 2));
        leftWall.transform.position = targetPosL - new Vector3(0.5f, 0, 0);
        leftWall.size = new Vector2(1, cameraScreenHight);

        Vector3 targetPosR = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2));
        rightWall.transform.position = targetPosR + new Vector3(0.5f, 0, 0);
        rightWall.size = new Vector2(1, cameraScreenHight);
    }

    /// <summary>
    /// Lifecycle flags read by Update, GameOver and OnApplicationPause: isStart marks an active
    /// round, isPause freezes spawning, and isEnd is set once the round is lost.
    /// </summary>
    public bool isPause = false;
    public bool isStart;
    public bool isEnd = false;
    /// <summary>
    /// Set by BuyLife; while it is true, the next qualifying edge hit in GameOver ends the game
    /// instead of offering the buy-life panel again.
    /// </summary>
    public bool isAlreadyBuyLife = false;
    /// <summary>
    /// Both flags change here, and both must be reversed by ContinueGame before Update spawns
    /// again.
    /// </summary>
    public void PauseGame()
    {
        isPause = true;
        isContinue = false;
    }

    public void ContinueGame()
    {
        isPause = false;
        isContinue = true;
    }

    public int[] firstLogInReward;
    public int[] firstChallengeReward;
    public bool isChallengeEnterGame = false;
    public Sprite deadCapSprite;

    public GameObject screenPattern;
    /// <summary>
    /// Resets flags, counters and object lists for a new round. The progress bar is restored before
    /// SetBombText runs, so SetBombText then trims it to the first bomb target.
    /// </summary>
    public void StartGame()
    {
        CAFunction.Instance.IsShowMailTip();
        CAFunction.Instance.IsShowRankTip();
        // The camera background fades to the in-game tint starting at 0.35 s, and the four ring
        // images fade in starting at 0.5 s.
        Sequence sequence = DOTween.Sequence();
        sequence.Insert(0.35f, Camera.main.DOColor(new Color(1, 0.953f, 0.8745f, 1), 0.25f).SetEase(Ease.Linear));
        for (int i = 0; i < 4; i++)
        {
            ChangeCameraSizeRender.SetActive(true);
            sequence.Insert(0.5f, ChangeCameraSizeRenderCircle[i].GetComponent<Image>().DOFade(1,0.25f).SetEase(Ease.Linear));
        }

        currentLayer = 1;

        mainSelectSkinBtn.SetActive(false);
        isStart = true;
        isContinue = true;
        isPause = false;
        isEnd = false;
        isAlreadyBuyLife = false;
        isScreenSizeAlreadyChange = false;

        touchHandle.SetActive(true);
        centerMagnet.SetActive(true);
        centerMagnetShadow.SetActive(true);

        RecoverProgressBar();

        // A saved guide stage of 3 skips the tutorial; a missing key or any other value is set to
        // 1 and the guide panel opens 0.7 s later through Guide.
        if(PlayerPrefs.HasKey("Guide"))
        {
            if (PlayerPrefs.GetInt("Guide") != 3)
            {
                PlayerPrefs.SetInt("Guide", 1);
                Invoke("Guide", 0.7f);
            }
            else
            {
            }
        }
        else
        {
            PlayerPrefs.SetInt("Guide", 1);
            Invoke("Guide", 0.7f);
        }


        level = 0;
        score = 0;
        dropCapCount = 0;
        capSupplementCount = 0;
        bombCapDropNum = 0;
        alreadyCreateBombNumCount = 0;
        SetScoreText();
        SetLevelText();
        SetBombText();

        // Destroy removes the objects at the end of the frame, and the lists are cleared
        // afterwards so they hold no references to them.
        for (int i = 0; i < capsList.Count; i++)
        {
            Destroy(capsList[i]);
        }
        for (int i = 0; i < boomList.Count; i++)
        {
            Destroy(boomList[i]);
        }

        capsList.Clear();
        rootCapsList.Clear();
        gameOverCapsList.Clear();
        boomList.Clear();

        count = 0;
        shouldCreateBomb = false;
            
        specialShapeList.Clear();
    }

    private void Guide()
    {
        ActionController.Instance.GuidePanleInAction();
    }


    /// <summary>
    /// Performs the same reset as StartGame, and also returns the camera from a zoomed state and
    /// restores the magnet scales that GameOverAction tweened to zero.
    /// </summary>
    public void ReplayGame()
    {
        CAFunction.Instance.IsShowMailTip();
        CAFunction.Instance.IsShowRankTip();
        Sequence sequence = DOTween.Sequence();
        sequence.Insert(0.35f, Camera.main.DOColor(new Color(1, 0.953f, 0.8745f, 1), 0.25f).SetEase(Ease.Linear));
        for (int i = 0; i < 4; i++)
        {
            ChangeCameraSizeRender.SetActive(true);
            sequence.Insert(0.5f, ChangeCameraSizeRenderCircle[i].GetComponent<Image>().DOFade(1, 0.25f).SetEase(Ease.Linear));
        }
        // Forcing the flag true lets ChangeCameraToNormalSize pass its guard, so it clears
        // gameOverCapsList, plays the zoom sound, sets originalLength to 7 and tweens the camera
        // back to size 5; the flag is cleared again below.
        isScreenSizeAlreadyChange = true;
        ChangeCameraToNormalSize();

        pauseBtn.SetActive(true);
        currentLayer = 1;

        mainSelectSkinBtn.SetActive(false);
        isStart = true;
        isContinue = true;
        isPause = false;
        isEnd = false;
        isAlreadyBuyLife = false;
        isScreenSizeAlreadyChange = false;

        level = 0;
        score = 0;
        dropCapCount = 0;
        capSupplementCount = 0;
        bombCapDropNum = 0;
        alreadyCreateBombNumCount = 0;
        SetScoreText();
        SetLevelText();
        SetBombText();

        for (int i = 0; i < capsList.Count; i++)
        {
            Destroy(capsList[i]);
        }
        for (int i = 0; i < boomList.Count; i++)
        {
            Destroy(boomList[i]);
        }

        capsList.Clear();
        rootCapsList.Clear();
        gameOverCapsList.Clear();
        boomList.Clear();

        count = 0;
        shouldCreateBomb = false;

        specialShapeList.Clear();

        touchHandle.SetActive(true);
        centerMagnet.SetActive(true);
        centerMagnetShadow.SetActive(true);
        // Scales the magnet to 0.67 and its shadow to 1 in the same sequence, both starting at
        // 0.35 s.
        sequence.Insert(0.35f, centerMagnet.transform.DOScale(0.67f, 0.25f).SetEase(Ease.Linear));
        sequence.Insert(0.35f, centerMagnetShadow.transform.DOScale(1f, 0.25f).SetEase(Ease.Linear));

        // This runs after SetBombText, so the bar is left at full height with all segments active.
        RecoverProgressBar();

        if (PlayerPrefs.HasKey("Guide"))
        {
            if (PlayerPrefs.GetInt("Guide") != 3)
            {
                PlayerPrefs.SetInt("Guide", 1);
                Invoke("Guide", 0.7f);
            }
            else
            {
            }
        }
        else
        {
            PlayerPrefs.SetInt("Guide", 1);
            Invoke("Guide", 0.7f);
        }
    }

    /// <summary>
    /// Switches to the home state: the camera fades to the home tint, isStart is cleared so Update
    /// stops spawning, the camera snaps to size 5 with a spawn radius of 7, and all caps and bombs
    /// are destroyed. The touch handle turns off while the magnet stays visible, and the skin
    /// button reappears after one second.
    /// </summary>
    public void BackHome()
    {
        CAFunction.Instance.IsShowMailTip();
        CAFunction.Instance.IsShowRankTip();

        Sequence sequence = DOTween.Sequence();
        sequence.Insert(0, Camera.main.DOColor(new Color(0.9607843f, 0.43529412f, 0.2901961f, 1f), 0.25f).SetEase(Ease.Linear));
        for (int i = 0; i < 4; i++)
        {
            GuideCapComing.SetActive(false);
            // Each of the four fade callbacks deactivates the same ring root, so it is hidden once
            // the first 0.05 s fade completes.
            sequence.Insert(0, ChangeCameraSizeRenderCircle[i].GetComponent<Image>().DOFade(0, 0.05f).SetEase(Ease.Linear).OnComplete(()=> 
            {
                ChangeCameraSizeRender.SetActive(false);
            }));
            
        }
        pauseBtn.SetActive(true);
        Invoke("SetSelectSkinBtnActive",1);
        currentLayer = 0;

        isStart = false;
        isContinue = true;
        isPause = false;
        isEnd = false;
        isAlreadyBuyLife = false;
        isScreenSizeAlreadyChange = false;
        originalLength = 7;

        Camera.main.DOOrthoSize(5, 0);

        level = 0;
        score = 0;
        dropCapCount = 0;
        capSupplementCount = 0;
        bombCapDropNum = 0;
        alreadyCreateBombNumCount = 0;
        SetScoreText();
        SetLevelText();
        SetBombText();

        for (int i = 0; i < capsList.Count; i++)
        {
            Destroy(capsList[i]);
        }
        for (int i = 0; i < boomList.Count; i++)
        {
            Destroy(boomList[i]);
        }

        capsList.Clear();
        rootCapsList.Clear();
        gameOverCapsList.Clear();
        boomList.Clear();

        count = 0;
        shouldCreateBomb = false;

        specialShapeList.Clear();

        touchHandle.SetActive(false);
        centerMagnet.SetActive(true);
        centerMagnetShadow.SetActive(true);

        RecoverProgressBar();
    }

    /// <summary>
    /// Continues the same round after a purchase: score, level and counters are kept, the camera
    /// zooms back to size 5 over 0.3 s with the spawn radius at 7, caps shrink away through
    /// CapsDestoryAction and bombs are destroyed at once.
    /// </summary>
    public void BuyLife()
    {
        isAlreadyBuyLife = true;
        currentLayer = 1;

        isStart = true;
        isContinue = true;
        isPause = false;
        isEnd = false;
        AudioManager.Instance.SoundPlay("Eff_Rev");
        Camera.main.DOOrthoSize(5, 0.3f);
        isScreenSizeAlreadyChange = false;
        originalLength = 7;

        for (int i = 0; i < capsList.Count; i++)
        {
            CapsDestoryAction(capsList[i]);
           
        }
        for (int i = 0; i < boomList.Count; i++)
        {
            Destroy(boomList[i]);
        }

        capsList.Clear();
        rootCapsList.Clear();
        gameOverCapsList.Clear();
        boomList.Clear();

        specialShapeList.Clear();
    }

    /// <summary>
    /// Shows the cap's caps_Eliminate child and uses iTween to shrink the cap to zero over 0.3 s
    /// after a 0.2 s delay, so the shrink ends 0.5 s in, the same moment as the delayed Destroy.
    /// </summary>
    public void CapsDestoryAction(GameObject cap)
    {
        Hashtable hash = new Hashtable();
        hash.Add("scale", new Vector3(0f, 0f, 0f));
        hash.Add("time", 0.3f);
        hash.Add("delay", 0.2f);
        hash.Add("easeType", iTween.EaseType.easeInOutExpo);
        hash.Add("loopType", iTween.LoopType.none);
        iTween.ScaleTo(cap, hash);

        cap.GetComponent<CapsManager>().caps_Eliminate.SetActive(true);
        Destroy(cap, 0.5f);
    }

    void GameOver()
    {
        // The first pass walks backwards so RemoveAt does not shift entries not yet visited; for
        // each erased cap, every later entry's capIndex drops by one, except entries whose
        // capIndex is exactly 1.
        for (int i = GameManager.Instance.gameOverCapsList.Count - 1; i >= 0; i--)
        {
            if (GameManager.Instance.gameOverCapsList[i].GetComponent<CapsManager>().isErase)
            {
                for (int k = i + 1; k < GameManager.Instance.gameOverCapsList.Count; k++)
                {
                    if(GameManager.Instance.gameOverCapsList[k].GetComponent<CapsManager>().capIndex!=1)
                    {
                        GameManager.Instance.gameOverCapsList[k].GetComponent<CapsManager>().capIndex -= 1;
                    }
                }
                GameManager.Instance.gameOverCapsList.RemoveAt(i);
            }
        }
        // The second pass stops at the first colliding cap within 15 pixels of a screen edge, for
        // example x above 1065 on a 1080-wide screen. Zoomed out without a bought life, it pauses
        // and shows the buy-life panel; zoomed out with a bought life, it starts the game-over
        // sequence; not zoomed, nothing happens. In every case the method then returns.
        int count = gameOverCapsList.Count;
        for (int i = 0; i < count; i++)
        {
            if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).x > Screen.width - 15)
            {
                if (gameOverCapsList[i].GetComponent<CapsManager>().isCapCollision)
                {
                    if(!isAlreadyBuyLife&&isScreenSizeAlreadyChange)
                    {
                        // Setting isPause stops Update from calling GameOver again until isPause
                        // is cleared.
                        isPause = true;
                        ActionController.Instance.BuyLifeLayerInAction();
                    }
                    else if(isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        GameOverPrepareAction();
                    }
                    return;
                }
            }
            else if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).x < 15)
            {
                if (gameOverCapsList[i].GetComponent<CapsManager>().isCapCollision)
                {
                    if (!isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        isPause = true;
                        ActionController.Instance.BuyLifeLayerInAction();
                    }
                    else if (isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        GameOverPrepareAction();
                    }
                    return;
                }
            }
            else if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).y > Screen.height - 15)
            {
                if (gameOverCapsList[i].GetComponent<CapsManager>().isCapCollision)
                {
                    if (!isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        isPause = true;
                        ActionController.Instance.BuyLifeLayerInAction();
                    }
                    else if (isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        GameOverPrepareAction();
                    }
                    return;
                }
            }
            else if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).y < 15)
            {
                if (gameOverCapsList[i].GetComponent<CapsManager>().isCapCollision)
                {
                    if (!isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        isPause = true;
                        ActionController.Instance.BuyLifeLayerInAction();
                    }
                    else if (isAlreadyBuyLife && isScreenSizeAlreadyChange)
                    {
                        GameOverPrepareAction();
                    }
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Does nothing once the camera is already zoomed; otherwise it runs the zoom check now or 0.6
    /// s later.
    /// </summary>
    public void ScreenChangeBigger(bool isDelay)
    {
        if (!isScreenSizeAlreadyChange)
        {
            if (isDelay)
            {
                Invoke("ChangeCameraToBiggerSize", 0.6f);
            }
            else
            {
                ChangeCameraToBiggerSize();
            }
        }
    }

    /// <summary>
    /// Zooms out when any tracked cap lies farther from the screen centre than half the screen
    /// width minus 30 pixels, for example 510 pixels on a 1080-wide screen. Only the first such cap
    /// matters: spawning pauses, the spawn radius becomes 9 and the orthographic size tweens over
    /// 0.3 s to the value chosen in Awake.
    /// </summary>
    private void ChangeCameraToBiggerSize()
    {
        int count = gameOverCapsList.Count;
        for (int i = 0; i < count; i++)
        {
            float distanceCenter = Vector2.Distance(Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position), new Vector2 (Screen.width/2, Screen.height / 2));
            if (distanceCenter > Screen.width/2-30)
            {
                AudioManager.Instance.SoundPlay("Eff_Small");
                isScreenSizeAlreadyChange = true;
                isPause = true;

                originalLength = 9;
                // The completion callback resumes play and clears gameOverCapsList so that edge
                // tests start fresh at the new scale.
                Camera.main.DOOrthoSize(摄像机的放大后尺寸, 0.3f).OnComplete(()=> 
                {
                    isPause = false;
                    gameOverCapsList.Clear();
                    print("摄像机尺寸变大后重新判断死亡的球");
                });


                return;
            }
        }
    }

    /// <summary>
    /// Refuses to zoom back while any cap in capsList is erased or colliding; otherwise it zooms
    /// back now or after 1.35 s.
    /// </summary>
    public void ScreenChangeNormal(bool isDelay)
    {
        int capsCount = capsList.Count;
        for (int i = 0; i < capsCount; i++)
        {
            if (capsList[i].GetComponent<CapsManager>().isErase || capsList[i].GetComponent<CapsManager>().isCapCollision)
            {
                return;
            }
        }
        if (isDelay)
        {
            Invoke("ChangeCameraToNormalSize", 1.35f);
        }
        else
        {
            ChangeCameraToNormalSize();
        }
    }

    /// <summary>
    /// Acts only while zoomed: clears gameOverCapsList, restores the spawn radius to 7 and tweens
    /// the camera back to size 5 over 0.3 s.
    /// </summary>
    private void ChangeCameraToNormalSize()
    {
        if (isScreenSizeAlreadyChange)
        {
            gameOverCapsList.Clear();
            AudioManager.Instance.SoundPlay("Eff_Big");
            isScreenSizeAlreadyChange = false;
            originalLength = 7;
            Camera.main.DOOrthoSize(5, 0.3f).OnComplete(()=> 
            {
            });

        }
    }

    /// <summary>
    /// Starts at 7, but Awake replaces it with 8 or 6 in both of its branches.
    /// </summary>
    private float 摄像机的放大后尺寸 = 7;
    /// <summary>
    /// Spawn countdown in seconds; the initial 2 delays the first spawn after loading, and later
    /// values come from createCapInterval.
    /// </summary>
    private float currentTime = 2f;
    /// <summary>
    /// Distance from the origin at which caps and bombs appear: 7 at normal camera size, 9 while
    /// zoomed out.
    /// </summary>
    private int originalLength = 7;
    /// <summary>
    /// True while the camera is zoomed out; GameOver only ends the round or offers a life while it
    /// is set.
    /// </summary>
    public bool isScreenSizeAlreadyChange;
    public GameObject[] ChangeCameraSizeRenderCircle;
    public GameObject ChangeCameraSizeRender;
    public GameObject GuideCapComing;

    /// <summary>
    /// Stops the round and blocks input, then finds the first tracked cap within 15 pixels of an
    /// edge and sorts capsList so caps nearest that edge come first. Caps turn dead 0.07 s apart,
    /// and GameOverAction follows 0.07 s after the last: with 10 caps the last skin changes at 9 *
    /// 0.07 + 0.7 = 1.33 s and GameOverAction runs at 1.4 s. With no tracked cap at an edge, only
    /// the flags and blockers change.
    /// </summary>
    public void GameOverPrepareAction()
    {
        wholeBlock.SetActive(true);
        isStart = false;
        isContinue = false;
        isEnd = true;
        isAlreadyBuyLife = false;
        isScreenSizeAlreadyChange = false;

        touchHandle.SetActive(false);

        int count = gameOverCapsList.Count;
        for (int i = 0; i < count; i++)
        {
            if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).x > Screen.width - 15)
            {
                capsList.Sort(delegate (GameObject x, GameObject y)
                {
                    // Negating CompareTo reverses the order, giving the largest x first.
                    return -x.transform.position.x.CompareTo(y.transform.position.x);
                });
                for (int k = 0; k < capsList.Count; k++)
                {
                    StartCoroutine(ChangeCapSkin(capsList[k],k*capsDeadTime));
                }
                Invoke("GameOverAction", capsList.Count * capsDeadTime+0.7f);
                return;
            }
            else if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).x < 15)
            {
                capsList.Sort(delegate (GameObject x, GameObject y)
                {
                    return x.transform.position.x.CompareTo(y.transform.position.x);
                });
                for (int k = 0; k < capsList.Count; k++)
                {
                    StartCoroutine(ChangeCapSkin(capsList[k], k * capsDeadTime));
                }
                Invoke("GameOverAction", capsList.Count * capsDeadTime + 0.7f);
                return;
            }
            else if (Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).y > Screen.height - 15)
            {
                capsList.Sort(delegate (GameObject x, GameObject y)
                {
                    return -x.transform.position.y.CompareTo(y.transform.position.y);
                });
                for (int k=0;k< capsList.Count;k++)
                {
                    StartCoroutine(ChangeCapSkin(capsList[k], k * capsDeadTime));
                }
                Invoke("GameOverAction", capsList.Count * capsDeadTime + 0.7f);
                return;
            }
            else if(Camera.main.WorldToScreenPoint(gameOverCapsList[i].transform.position).y < 15)
            {
                capsList.Sort(delegate (GameObject x, GameObject y) 
                {
                    return x.transform.position.y.CompareTo(y.transform.position.y);
                });
                for (int k = 0; k < capsList.Count; k++)
                {
                    StartCoroutine(ChangeCapSkin(capsList[k], k * capsDeadTime));
                }
                Invoke("GameOverAction", capsList.Count * capsDeadTime + 0.7f);
                return;
            }
            
        }
    }

    /// <summary>
    /// Waits the given stagger plus 0.7 s, then swaps the cap's sprite to deadCapSprite and plays
    /// the death sound.
    /// </summary>
    IEnumerator ChangeCapSkin(GameObject cap,float time)
    {
        yield return new WaitForSeconds(time+0.7f);
        cap.GetComponent<SpriteRenderer>().sprite = deadCapSprite;
        AudioManager.Instance.SoundPlay("Eff_Dead");
    }

    public GameObject mainScene_AGBG;
    public GameObject wholeBlock;

    /// <summary>
    /// Closes guide panels by saved stage: 1 closes the first panel, 2 the second and 3 both; any
    /// other value, including 0 from a missing key, closes both and resets the stage to 1.
    /// </summary>
    public void OutGameGuideOut()
    {
        if (PlayerPrefs.GetInt("Guide") == 1)
        {
            ActionController.Instance.GuidePanleOutAction();
        }
        else if (PlayerPrefs.GetInt("Guide") == 2)
        {
            ActionController.Instance.GuidePart2OutAction();
        }
        else if (PlayerPrefs.GetInt("Guide") == 3)
        {
            ActionController.Instance.GuidePanleOutAction();
            ActionController.Instance.GuidePart2OutAction();
        }
        else
        {
            ActionController.Instance.GuidePanleOutAction();
            ActionController.Instance.GuidePart2OutAction();
            PlayerPrefs.SetInt("Guide", 1);
        }
    }

    public void GameOverAction()
    {
        print("gameOver");
        wholeBlock.SetActive(true);

        Dranovex.CalvoRo.CalvoRo.ShowLoadingWin();

        OutGameGuideOut();


        // Snaps the camera back to size 5 at once, before the result layer appears.
        Camera.main.DOOrthoSize(5, 0f);

        Sequence sequence = DOTween.Sequence();
        sequence.Insert(0, Camera.main.DOColor(new Color(0.9607843f, 0.43529412f, 0.2901961f, 1f), 0.25f).SetEase(Ease.Linear));
        for (int i = 0; i < 4; i++)
        {
            GuideCapComing.SetActive(false);
            sequence.Insert(0, ChangeCameraSizeRenderCircle[i].GetComponent<Image>().DOFade(0, 0.05f).SetEase(Ease.Linear).OnComplete(() =>
            {
                ChangeCameraSizeRender.SetActive(false);
            }));
        }
        currentLayer = 1;

        for (int i = 0; i < boomList.Count; i++)
        {
            Destroy(boomList[i]);
        }
        for (int i = 0; i < capsList.Count; i++)
        {
            Destroy(capsList[i]);
        }
        boomList.Clear();
        capsList.Clear();
        gameOverCapsList.Clear();
        // SubmitScore runs while score still holds this round's value; the counters are reset only
        // by the next StartGame, ReplayGame or BackHome.
        CAFunction.Instance.SubmitScore();
        ActionController.Instance.ResultLayerInAction();
        ActionController.Instance.ScoreTextOutAction();
        ActionController.Instance.PauseBtnOutAction();
        ActionController.Instance.SliderOutAction();
        AdmobManager.Instance.ShowBanner();
        if(isChallengeEnterGame)
        {
            isChallengeEnterGame = false;
        }

        // At most one skin reward per game over: the first of the login, challenge and shake flags
        // that equals 1 unlocks skin 1, 3 or 2 respectively and is set to 2, so it cannot fire
        // again.
        if(PlayerPrefs.GetInt("alreadyLogin")==1)
        {
            print("结算界面出现获得新皮肤的弹窗");
            SkinManager.Instance.unlockSkinID = 1;
            PlayerPrefs.SetInt("alreadyLogin", 2);
            ActionController.Instance.NewSkinLayerInAction();
        }
        else if(PlayerPrefs.GetInt("alreadyChallenge") == 1)
        {
            print("结算界面出现获得新皮肤的弹窗");
            SkinManager.Instance.unlockSkinID = 3;
            PlayerPrefs.SetInt("alreadyChallenge", 2);
            ActionController.Instance.NewSkinLayerInAction();
        }
        else if (PlayerPrefs.GetInt("alreadyShakeWithPeople") == 1)
        {
            print("结算界面出现获得新皮肤的弹窗");
            SkinManager.Instance.unlockSkinID = 2;
            PlayerPrefs.SetInt("alreadyShakeWithPeople", 2);
            ActionController.Instance.NewSkinLayerInAction();
        }


        // wholeBlock is turned off in the magnet's completion callback, so input stays blocked
        // during the 0.25 s shrink.
        centerMagnet.transform.DOScale(0, 0.25f).OnComplete(()=> 
        {
            centerMagnet.SetActive(false);

            wholeBlock.SetActive(false);
        });
        centerMagnetShadow.transform.DOScale(0, 0.25f).OnComplete(() =>
        {
            centerMagnetShadow.SetActive(false);
        });



        // With a saved best, the label shows the previous best, and a higher positive score
        // replaces it and shows the new-best icon; without one, the label shows 0 and this score
        // is saved and flagged as best even when it is 0.
        if (PlayerPrefs.HasKey("bestScore"))
        {
            resultLayerBestScoreText.text = "BEST:" + PlayerPrefs.GetInt("bestScore");
            if (score > PlayerPrefs.GetInt("bestScore")&&score>0)
            {
                PlayerPrefs.SetInt("bestScore", score);
                ActionController.Instance.ResultBestScoreIconInAction();
            }
            else
            {
                resultLayerBestScoreText.text = "BEST:" + PlayerPrefs.GetInt("bestScore");
            }
        }
        else
        {
            resultLayerBestScoreText.text = "BEST:" + 0;
            PlayerPrefs.SetInt("bestScore", score);
            ActionController.Instance.ResultBestScoreIconInAction();
        }

        RecoverProgressBar();

    }




    /// <summary>
    /// The parameter shadows the isPause field, so the field is reached through Instance. Going to
    /// the background mid-round opens the pause panel and pauses; when getSkinCount is at least 2,
    /// newSkinLeftTime is positive and isAllSkinUnlock is absent, FreeSkinReadyPush is called.
    /// Returning to the foreground calls GetRemoteTime unless isAllSkinUnlock exists.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (Instance.isStart && !Instance.isPause)
            {
                Instance.isPause = true;
                ActionController.Instance.PausePanelInAction();
                Instance.PauseGame();
            }

            if (PlayerPrefs.GetInt("getSkinCount") >= 2 && TimeCountManager.Instance.newSkinLeftTime > 0 && !PlayerPrefs.HasKey("isAllSkinUnlock"))
            {
                Debug.Log("发送扭蛋推送");
                CAFunction.Instance.FreeSkinReadyPush();
            }

            Debug.Log("游戏暂停 一切停止");

        }
        else
        {
            Debug.Log("游戏开始  万物生机");
            if (!PlayerPrefs.HasKey("isAllSkinUnlock"))
            {
                CAFunction.Instance.GetRemoteTime();
            }
        }
    }

    /// <summary>
    /// Uses the same three conditions as OnApplicationPause to call FreeSkinReadyPush before the
    /// app exits.
    /// </summary>
    void OnApplicationQuit()
    {
        if (PlayerPrefs.GetInt("getSkinCount") >= 2 && TimeCountManager.Instance.newSkinLeftTime > 0 && !PlayerPrefs.HasKey("isAllSkinUnlock"))
        {
            Debug.Log("发送扭蛋推送");
            CAFunction.Instance.FreeSkinReadyPush();
        }

        Debug.Log("退出游戏");
    }


}
