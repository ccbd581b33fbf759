/*
 * Runs the skin picker: a strip of skin icons spaced 84 units apart that the player drags
 * sideways, plus unlocking, random draws and applying the chosen skin to the center magnet. Start
 * loads the skin in use from PlayerPrefs, then UpdateLockUnlockSkinPos builds mapList and skinPos,
 * and UpdateLockUnLockSkinRealPos lays the slots out. Update scrolls the strip while a touch is
 * held or the Inertia flag is set, and correctPos tweens it onto the nearest slot on release. Each
 * unlock is a PlayerPrefs key "isSkin{i}Unlock", so any method that unlocks a skin must rebuild
 * mapList before slot indexes are read again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SkinManager : MonoBehaviour {
    private static SkinManager _instance;
    public static SkinManager Instance {
        get { return _instance; }
    }
    public GameObject[] skinList;
    public GameObject centerMagnet;
    Vector2 downPos;
    public bool isTouching=false;
    public Sprite[] SkinImages;
    public Sprite[] LockSkinImages;
    public GameObject selectSkinWidget;
    public int currentSkinNum;
    public Image newSkinLayerSkin;
    public Text newSkinLayerSkinName;
    public Image repeatSkinLayerSkin;
    public Text repeatSkinLayerSkinName;
    public int unlockSkinID=0;
    private bool isAllSkinUnlock = false;
    public GameObject backHomeBtn;
    public GameObject getEggBtn;
    public Text skinName;
    public Text skinDes;
    public int[] lockSkinDifferentHowToGet;
    private int missionNum=1;
    private void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        isTouching = false;
    }
    void Start () {
        // Touch down pauses the inertia tween and disables the home button until the snap in
        // correctPos completes. Touch up hands over to correctPos.
        this.gameObject.GetComponent<SelectSkinTouchHandle>().AddOnTouchDown(() =>
        {
            downPos = Input.mousePosition;
            this.InertiaDo.Pause();
            backHomeBtn.GetComponent<Button>().interactable = false;
            isTouching = true;
        });
        this.gameObject.GetComponent<SelectSkinTouchHandle >().AddOnTouchUp(() =>
        {
            isTouching = false;
            correctPos();
        });
        // Both branches do the same layout work, but the else branch first creates a save in which
        // skin 0 is unlocked and in use. The used skin is shown full size and the others at 0.65.
        if (PlayerPrefs.HasKey("usingSkin"))
        {
            currentSkinNum = PlayerPrefs.GetInt("usingSkin");
            centerMagnet.GetComponent<SpriteRenderer>().sprite = SkinImages[PlayerPrefs.GetInt("usingSkin")];
            skinList[PlayerPrefs.GetInt("usingSkin")].transform.localScale = new Vector3(1, 1, 1);
            (skinList[PlayerPrefs.GetInt("usingSkin")].transform as RectTransform).SetSiblingIndex(99);
            for (int i = 0; i < skinList.Length; i++)
            {
                if (i != PlayerPrefs.GetInt("usingSkin"))
                {
                    skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("isSkin0Unlock", 1);
            PlayerPrefs.SetInt("usingSkin", 0);
            currentSkinNum = PlayerPrefs.GetInt("usingSkin");
            centerMagnet.GetComponent<SpriteRenderer>().sprite = SkinImages[PlayerPrefs.GetInt("usingSkin")];
            skinList[PlayerPrefs.GetInt("usingSkin")].transform.localScale = new Vector3(1, 1, 1);
            (skinList[PlayerPrefs.GetInt("usingSkin")].transform as RectTransform).SetSiblingIndex(99);
            for (int i = 0; i < skinList.Length; i++)
            {
                if (i != PlayerPrefs.GetInt("usingSkin"))
                {
                    skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
                }
            }
        }
        
        if (PlayerPrefs.HasKey("isAllSkinUnlock"))
        {
            // A stored all-unlocked flag puts the egg and timer UI into the finished state on
            // every launch.
            CollectAllSkin();
            SkinImage.GetComponent<Image>().sprite = SkinImages[currentSkinNum];
        }
        // These must be allocated before UpdateLockUnlockSkinPos writes into them. The fixed size
        // of 100 caps how many skins the strip can hold.
        skinPos = new GameObject[100];
        mapList = new int[100];
        UpdateLockUnlockSkinPos();
        UpdateLockUnLockSkinRealPos();
        SetCenterMagnetSize(PlayerPrefs.GetInt("usingSkin"));
    }

    /// <summary>
    /// Switches the UI to the everything-collected state: the egg button is disabled, the preview
    /// skin image replaces the egg image, and all countdown and watch-ad widgets are hidden in
    /// favor of the free-message widgets.
    /// </summary>
    public void CollectAllSkin()
    {
        PlayerPrefs.SetInt("isAllSkinUnlock", 1);
        getEggBtn.GetComponent<Button>().interactable = false;
        GetEggImage.SetActive(false);
        SkinImage.SetActive(true);
        TimeCountManager.Instance.gameObject.SetActive(false);
        TimeCountManager.Instance.freeMessage.SetActive(false);
        TimeCountManager.Instance.selectSkinFreeTextObj.SetActive(true);
        TimeCountManager.Instance.selectSkinTimeCountTextObj.SetActive(false);
        TimeCountManager.Instance.selectSkinTimeCountObj.SetActive(false);
        TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(false);
        TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(true);
        TimeCountManager.Instance.resultLayer_WatchAD.SetActive(false);
        TimeCountManager.Instance.getEggLayer_WatchAD.SetActive(false);
        LanguageManager.Instance.getEggBtn.text = LanguageTextConfig.Instance.collectAllSkin_Btn;
        LanguageManager.Instance.resultLayer_ReadyFreeMessage.text = LanguageTextConfig.Instance.collectAllSkin_Result;
    }

    /// <summary>
    /// Maps a strip slot to a skin index in skinList. It is filled by UpdateLockUnlockSkinPos.
    /// </summary>
    public int[] mapList;
    /// <summary>
    /// 更新上锁皮肤和没有上锁皮肤的位置
    /// </summary>
    public void UpdateLockUnlockSkinPos()
    {
        // Unlocked skins are counted first so that locked skins can be placed after them.
        int haveUnlockSkinNum = 0;
        for (int i = 0; i < skinList.Length; i++)
        {
            if (PlayerPrefs.HasKey("isSkin" + i + "Unlock"))
            {
                haveUnlockSkinNum++;
            }
        }
        int unLockNum = 0;
        int LockNum = 0;
        // Stable partition: unlocked skins come first in index order, then locked ones. For
        // example, with 5 skins and 0 and 3 unlocked, mapList becomes [0,3,1,2,4].
        for (int i = 0; i < skinList.Length; i++)
        {
            if (PlayerPrefs.HasKey("isSkin" + i + "Unlock"))
            {
                skinPos[unLockNum] = skinList[i];
                mapList[unLockNum] = i;
                unLockNum++;
            }
            else
            {
                skinPos[LockNum + haveUnlockSkinNum] = skinList[i];
                mapList[LockNum + haveUnlockSkinNum] = i;
                LockNum++;
            }
        }
    }
    /// <summary>
    /// The last frame's horizontal drag, used by correctPos as a fling speed. It is zeroed while
    /// the strip is past either end.
    /// </summary>
    float deltaPos;
    bool Inertia = false;
    Tweener InertiaDo;
    GameObject[] skinPos;
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the strip moves while a touch is held outside a
    /// running game, or at any time Inertia is set.
    /// </summary>
    void Update()
    {
        if (isTouching && (GameManager.Instance.isEnd || !GameManager.Instance.isStart) || Inertia)
        {
            // downPos is reset at the end of every frame, so p2-p1 is the mouse movement for this
            // frame only.
            var p1 = downPos;
            var p2 = (Vector2)Input.mousePosition;
            // Past either end (0, or -8316, which is -99 slots of 84) the move is divided by 1000
            // instead of 100, so dragging over the edge feels heavy.
            if (((selectSkinWidget.transform.localPosition.x + (p2.x - p1.x) >= 0) || (selectSkinWidget.transform.localPosition.x + (p2.x - p1.x) <= -8316f)))
            {
                selectSkinWidget.transform.Translate((p2.x - p1.x) / 1000, 0, 0);
                deltaPos = 0;
            }
            else
            {
                selectSkinWidget.transform.Translate((p2.x - p1.x) / 100, 0, 0);
                deltaPos = (p2.x - p1.x);
            }
            // The slot nearest the center. For example, x = -130 gives 130/84 = 1.55, which rounds
            // to slot 2; the index is then clamped to the skin count.
            int currentIndex = Mathf.RoundToInt(Mathf.Abs(selectSkinWidget.transform.localPosition.x) / 84);
            if (currentIndex >= skinList.Length)
            {
                currentIndex = skinList.Length - 1;
            }
            //牵制移动
            if (selectSkinWidget.transform.localPosition.x >= 0)
            {
                currentIndex = 0;
            }
            // Enlarges the slot only when the strip is within half a slot (42) of it. For x = -130
            // and slot 2, the window is -210 < x < -126, so it matches.
            if (selectSkinWidget.transform.localPosition.x < -(84 * currentIndex) + 42)
            {
                if (selectSkinWidget.transform.localPosition.x > -(84 * currentIndex) - 42)
                {
                    skinList[mapList[currentIndex]].transform.localScale = new Vector3(1, 1, 1);
                    (skinList[mapList[currentIndex]].transform as RectTransform).SetSiblingIndex(99);
                    for (int i = 0; i < skinList.Length; i++)
                    {
                        if (i != (mapList[currentIndex]))
                        {
                            skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
                        }
                    }
                }
            }
        }
        downPos = Input.mousePosition;
    }


    /// <summary>
    /// Converts the last frame's drag into a fling. For example, deltaPos 20 targets x + 168 (two
    /// slots) over 0.5 s. A drag of 10 or less jumps there with no animation.
    /// </summary>
    public void correctPos()
    {
        print("deltaPos" + deltaPos);
        Inertia = true;
        float duration = 0f;
        if (Mathf.Abs(deltaPos) > 10)
        {
            duration = 0.5f;
        }
        float targetPOS = selectSkinWidget.transform.localPosition.x + deltaPos / 10 * 84;
        // If the fling would land past an end, it is cut to a fifth: deltaPos/50*84, about 33.6
        // units for a delta of 20.
        if (targetPOS >= 0 || targetPOS <= -8316f)
        {
            targetPOS = selectSkinWidget.transform.localPosition.x + deltaPos / 50 * 84;
        }
        InertiaDo = selectSkinWidget.transform.DOLocalMoveX(targetPOS, duration).
            OnComplete(() => {
                Inertia = false;
                // Once the fling ends, the nearest slot is picked the same way as in Update, and
                // the strip is snapped exactly onto it over 0.2 s.
                int currentIndex = Mathf.RoundToInt(Mathf.Abs(selectSkinWidget.transform.localPosition.x) / 84);
                if (currentIndex >= skinList.Length)
                {
                    currentIndex = skinList.Length - 1;
                }
                //牵制移动
                if (selectSkinWidget.transform.localPosition.x >= 0)
                {
                    currentIndex = 0;
                }
                currentSkinNum = mapList[currentIndex];
                print("currentSkinNum:" + currentSkinNum);
                skinName.text = SkinConfig.Instance.skinName[mapList[currentIndex]];
                guideMissionBtn.SetActive(false);
                skinList[mapList[currentIndex]].transform.localScale = new Vector3(1, 1, 1);
                (skinList[mapList[currentIndex]].transform as RectTransform).SetSiblingIndex(100);
                for (int i = 0; i < skinList.Length; i++)
                {
                    if (i != (mapList[currentIndex]))
                    {
                        skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
                    }
                }
                // Slots left of the center take rising sibling indexes and slots right of it take
                // 99-i, so icons nearer the center draw above farther ones. The center icon was
                // given the highest index just before.
                for (int i = 0; i < currentIndex; i++)
                {
                    (skinPos[i].transform as RectTransform).SetSiblingIndex(i);
                }
                for (int i = currentIndex + 1; i < skinList.Length; i++)
                {
                    (skinPos[i].transform as RectTransform).SetSiblingIndex(99 - i);
                }
                selectSkinWidget.transform.DOLocalMoveX(-currentIndex * 84, 0.2f);
                backHomeBtn.GetComponent<Button>().interactable = true;
                // A locked skin may be previewed but not chosen: currentSkinNum falls back to the
                // skin in use, so ChangeCenterMagnetSkin cannot apply a locked one.
                if (PlayerPrefs.HasKey("isSkin" + mapList[currentIndex] + "Unlock"))
                {
                    skinDes.text = SkinConfig.Instance.skinDes[mapList[currentIndex]];
                }
                else
                {
                    skinDes.text = " ";
                    currentSkinNum = PlayerPrefs.GetInt("usingSkin");
                }
                // Skins listed in lockSkinDifferentHowToGet are earned through a task. While such
                // a skin is locked, its how-to text (read from skinHowToGet at the skin index
                // minus 1) and the guide button are shown. missionNum is the one-based position in
                // that list.
                for (int i = 0; i < lockSkinDifferentHowToGet.Length; i++)
                {
                    if (lockSkinDifferentHowToGet[i] == mapList[currentIndex]&&!PlayerPrefs.HasKey("isSkin" + mapList[currentIndex] + "Unlock"))
                    {
                        skinDes.text = SkinConfig.Instance.skinHowToGet[mapList[currentIndex]-1];
                        guideMissionBtn.SetActive(true);
                        missionNum = i+1;
                        break ;
                    }
                }
            });
    }
    public GameObject guideMissionBtn;
    /// <summary>
    /// Opens the screen that matches missionNum as set by correctPos. Values other than 1 to 3 do
    /// nothing.
    /// </summary>
    public void GuideMissionBtnOnClick()
    {
        print("missionNum" + missionNum);
        if (missionNum == 1)
        {
            CAFunction.Instance.ShowUserCenter();
        }
        if (missionNum == 2)
        {
            CAFunction.Instance.ShowLBSLayer();
        }
        if (missionNum == 3)
        {
            CAFunction.Instance.ShowChallengeList();
        }
    }
    /// <summary>
    /// 确定皮肤的时候改变磁铁的样子
    /// </summary>
    public void ChangeCenterMagnetSkin()
    {
        print("currentSkinNum" + currentSkinNum);
        // Persists the choice. Start reads it back on the next launch to restore the skin.
        PlayerPrefs.SetInt("usingSkin", currentSkinNum);
        centerMagnet.GetComponent<SpriteRenderer>().sprite = SkinImages[currentSkinNum];
        SkinImage.GetComponent<Image>().sprite = SkinImages[currentSkinNum];
        SetCenterMagnetSize(currentSkinNum);
    }

    /// <summary>
    /// The shape code from MagnetShapeConfig chooses the magnet's collider. Codes 0 and 1 use a
    /// circle (radius 0.88 or 1) with the box collider shrunk to zero. Code 2 uses a 1.42 box with
    /// the circle radius zeroed. Any other code leaves both colliders as they were.
    /// </summary>
    public void SetCenterMagnetSize(int currentSkinNum)
    {
        if (MagnetShapeConfig.Instance.MagnetShapeConfigList[currentSkinNum] == 0)//圆
        {
            centerMagnet.GetComponent<CircleCollider2D>().radius = 0.88f;
            centerMagnet.GetComponent<BoxCollider2D>().size = new Vector2(0, 0);
        }
        else if (MagnetShapeConfig.Instance.MagnetShapeConfigList[currentSkinNum] == 1)//方
        {
            centerMagnet.GetComponent<CircleCollider2D>().radius = 1;
            centerMagnet.GetComponent<BoxCollider2D>().size = new Vector2(0, 0);

        }
        else if (MagnetShapeConfig.Instance.MagnetShapeConfigList[currentSkinNum] == 2)//菱形
        {
            centerMagnet.GetComponent<CircleCollider2D>().radius = 0;
            centerMagnet.GetComponent<BoxCollider2D>().size = new Vector2(1.42f, 1.42f);
        }
    }
    public GameObject GetEggImage;
    public GameObject SkinImage;
    /// <summary>
    /// Unlocked skins show their own sprite. Locked skins show the lock sprite for their shape code
    /// (0, 1 or 2), and a skin with any other code keeps its current sprite.
    /// </summary>
    public void UpdateSkinListImage()
    {
        for (int index = 0; index < skinList.Length; index++)
        {
            if (PlayerPrefs.HasKey("isSkin" + index + "Unlock"))
            {
                skinList[index].GetComponent<Image>().sprite = SkinImages[index];
            }
            else
            {
                if (MagnetShapeConfig.Instance.MagnetShapeConfigList[index] == 0)
                {
                    skinList[index].GetComponent<Image>().sprite = LockSkinImages[0];
                }
                else if (MagnetShapeConfig.Instance.MagnetShapeConfigList[index] == 1)
                {
                    skinList[index].GetComponent<Image>().sprite = LockSkinImages[1];
                }
                else if (MagnetShapeConfig.Instance.MagnetShapeConfigList[index] == 2)
                {
                    skinList[index].GetComponent<Image>().sprite = LockSkinImages[2];
                }
            }
        }
    }

    /// <summary>
    /// Fills both the new-skin and the repeat-skin result layers with the skin last chosen by
    /// RandomNewSkin.
    /// </summary>
    public void SetNewSkinLayerSkin()
    {
        newSkinLayerSkin.sprite = SkinImages[unlockSkinID];
        newSkinLayerSkinName.text = SkinConfig.Instance.skinName[unlockSkinID];
        repeatSkinLayerSkin.sprite = SkinImages[unlockSkinID];
        repeatSkinLayerSkinName.text = SkinConfig.Instance.skinName[unlockSkinID];
    }
    /// <summary>
    /// 设置解锁皮肤是否是全部了
    /// </summary>
    public void AfterGetNewSkinIsHaveAllSkin()
    {
        // Skins 1, 2 and 3 never drop from a random draw, so they are left out of the "all
        // collected" check.
        List<int> remainSkinOffPercentageCalculateList =
            new List<int>();
        for (int index = 0; index < skinList.Length; index++)
        {
            if (PlayerPrefs.HasKey("isSkin" + index + "Unlock"))
            {
                continue;
            }
            else
            {
                if (index != 1 && index != 2 && index != 3)
                {
                    remainSkinOffPercentageCalculateList.Add(index);
                }
            }
        }
        if (remainSkinOffPercentageCalculateList.Count < 1)
        {
            PlayerPrefs.SetInt("isAllSkinUnlock", 1);
            isAllSkinUnlock = true;
            // The switch to the collected state waits one second, unlike the immediate call in
            // RandomNewSkin.
            Invoke("CollectAllSkin", 1);
        }
    }
    /// <summary>
    /// 随机皮肤
    /// </summary>
    public void RandomNewSkin(int type)
    {
        #region 求出有几种没解锁的皮肤
        List<int> getSkinOffPercentageCalculateList =
            new List<int>();

        List<int> remainSkinOffPercentageCalculateList = 
            new List<int>();

        for (int index = 0; index < skinList.Length; index++)
        {
            if (index != 1 && index != 2 && index != 3)
            {
                getSkinOffPercentageCalculateList.Add(index);
            }
            if (PlayerPrefs.HasKey("isSkin" + index + "Unlock"))
            {
                continue;
            }
            else
            {
                if (index != 1 && index != 2 && index != 3)
                {
                    remainSkinOffPercentageCalculateList.Add(index);
                }
            }
        }
        #endregion
        // If nothing can be unlocked, the method marks everything collected and skips the
        // animation.
        if (remainSkinOffPercentageCalculateList.Count < 1)
        {
            PlayerPrefs.SetInt("isAllSkinUnlock", 1);
            isAllSkinUnlock = true;
            CollectAllSkin();
        }
        else
        {
            AudioManager.Instance.SoundPlay("Eff_Gashapon");
            EggMachineController.Instance.animator.SetTrigger("GetSkin");
            if (type == 1)
            {
                int randomGetSkinIndex =
                    Random.Range(0, getSkinOffPercentageCalculateList.Count);
                if (PlayerPrefs.HasKey("isSkin" +
                    getSkinOffPercentageCalculateList[randomGetSkinIndex] + "Unlock"))
                {
                    unlockSkinID = getSkinOffPercentageCalculateList[randomGetSkinIndex];
                    ScrollToNewGetSkin(getSkinOffPercentageCalculateList[randomGetSkinIndex]);
                    ActionController.Instance.RepeatSkinLayerInAction();
                    // getFreeSkinListNum goes up by one per draw and is capped at 3.
                    if (PlayerPrefs.GetInt("getFreeSkinListNum") <= 2)
                    {
                        PlayerPrefs.SetInt("getFreeSkinListNum", PlayerPrefs.GetInt("getFreeSkinListNum") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("getFreeSkinListNum", 3);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("isSkin" +
                    getSkinOffPercentageCalculateList[randomGetSkinIndex] + "Unlock", 1);
                    unlockSkinID = getSkinOffPercentageCalculateList[randomGetSkinIndex];
                    ActionController.Instance.GetEggLayerNewSkinLayerInAction();
                    // mapList must be rebuilt after the unlock is saved and before
                    // ScrollToNewGetSkin looks up the skin's slot in it.
                    UpdateLockUnlockSkinPos();
                    ScrollToNewGetSkin(getSkinOffPercentageCalculateList[randomGetSkinIndex]);
                    if (PlayerPrefs.GetInt("getFreeSkinListNum") <= 2)
                    {
                        PlayerPrefs.SetInt("getFreeSkinListNum", PlayerPrefs.GetInt("getFreeSkinListNum") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("getFreeSkinListNum", 3);
                    }
                    AfterGetNewSkinIsHaveAllSkin();
                }
            }
            if (type == 2)
            {
                int randomGetSkinIndex =
                    Random.Range(0, remainSkinOffPercentageCalculateList.Count);
                PlayerPrefs.SetInt("isSkin" +
                    remainSkinOffPercentageCalculateList[randomGetSkinIndex] + "Unlock", 1);
                unlockSkinID = remainSkinOffPercentageCalculateList[randomGetSkinIndex];
                ActionController.Instance.GetEggLayerNewSkinLayerInAction();
                UpdateLockUnlockSkinPos();
                ScrollToNewGetSkin(remainSkinOffPercentageCalculateList[randomGetSkinIndex]);
                if (PlayerPrefs.GetInt("getFreeSkinListNum") <= 2)
                {
                    PlayerPrefs.SetInt("getFreeSkinListNum", PlayerPrefs.GetInt("getFreeSkinListNum") + 1);
                }
                else
                {
                    PlayerPrefs.SetInt("getFreeSkinListNum", 3);
                }
                AfterGetNewSkinIsHaveAllSkin();
            }
            // While skins remain, the result layer goes back to showing the countdown. The
            // watch-ad buttons appear only when the device is online and a free skin is still
            // flagged available.
            if (!PlayerPrefs.HasKey("isAllSkinUnlock"))
            {
                TimeCountManager.Instance.resultLayuer_TimeCount.SetActive(true);
                TimeCountManager.Instance.resultLayer_FreeMessage.SetActive(false);
                if (TimeCountManager.Instance.isConnectToNet && TimeCountManager.Instance.haveFreeNewSkin)
                {
                    PlayerPrefs.SetInt("alreadyWatchADToReduceTime", 1);
                    TimeCountManager.Instance.resultLayer_WatchAD.SetActive(true);
                    TimeCountManager.Instance.getEggLayer_WatchAD.SetActive(true);
                }
            }
        }
        getSkinOffPercentageCalculateList.Clear();
        remainSkinOffPercentageCalculateList.Clear();

    }

    private void SetInertiaTrue()
    {
        Inertia = true;
        UpdateLockUnlockSkinPos();
        UpdateSkinListImage();

    }
    /// <summary>
    /// Plays out after the egg animation. The search finds the slot that now holds the given skin,
    /// and posNum stays 0 if none matches.
    /// </summary>
    public void ScrollToNewGetSkin(int index)
    {
        int posNum=0;
        for(int i=0;i<mapList.Length;i++)
        {
            if (mapList[i] == index)
            {
                posNum = i;
                break;
            }
        }
        currentSkinNum = mapList[posNum];
        Sequence s = DOTween.Sequence();
        // The 0.1 s scale tween works as a 3.4 s timer: it removes the input blocker, then re-lays
        // the slots and refreshes lock sprites for the new order.
        s.Insert(3.4f, selectSkinWidget.transform.DOScale(1, 0.1f).OnComplete(()=> 
        {
             GameManager.Instance.wholeBlock.SetActive(false);
        Inertia = true;
        guideMissionBtn.SetActive(false);
            UpdateLockUnLockSkinRealPos();
            UpdateSkinListImage();
        }));
        // At 3.5 s the strip slides to the new skin's slot and Inertia is cleared, then the name,
        // description and enlarged icon are updated.
        s.Insert(3.5f, selectSkinWidget.transform.DOLocalMoveX(-posNum * 84, 0.2f).OnComplete(()=> 
        {
            backHomeBtn.SetActive(true);
            Inertia = false;
            skinName.text = SkinConfig.Instance.skinName[mapList[posNum]];
        skinDes.text = SkinConfig.Instance.skinDes[mapList[posNum]];
            skinList[mapList[posNum]].transform.localScale = new Vector3(1, 1, 1);
            (skinList[mapList[posNum]].transform as RectTransform).SetSiblingIndex(99);
            for (int i = 0; i < skinList.Length; i++)
            {
                if (i != (mapList[posNum]))
                {
                    skinList[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
                }
            }
        }));
    }
    public void UpdateLockUnLockSkinRealPos()
    {
        // Places each slot's object at x = 84 × slot with no animation. The strip sits at x = -84
        // × slot to center that slot.
        for (int index = 0; index < skinPos.Length; index++)
        {
            RectTransform rectTrans = skinPos[index].transform as RectTransform;
            rectTrans
                .DOAnchorPosX(84 * index, 0.0f);
        }
    }
    /// <summary>
    /// 获得新皮肤按钮
    /// </summary>
    public void GetNewSkin()
    {
        // Nothing happens offline or once everything is collected. Otherwise full-screen input is
        // blocked until ScrollToNewGetSkin clears it.
        if (!PlayerPrefs.HasKey("isAllSkinUnlock")&&TimeCountManager.Instance.isConnectToNet)
        {
            GameManager.Instance.wholeBlock.SetActive(true);
            if (TimeCountManager.Instance.haveFreeNewSkin)
            {
                RandomNewSkin(1);
                CAFunction.Instance.ResetNewSkinTime();
                // getSkinCount counts free draws from 1 upward.
                // TimeCountManager.shouldShowOpenPushPanel checks it for exactly 2.
                if (PlayerPrefs.HasKey("getSkinCount"))
                {
                    PlayerPrefs.SetInt("getSkinCount", PlayerPrefs.GetInt("getSkinCount") + 1);
                }
                else
                {
                    PlayerPrefs.SetInt("getSkinCount", 1);
                }
            }
            else
            {
                CAFunction.Instance.ConsumeCABuySkin();
            }
        }
        print("PlayerPrefs.GetInt(getFreeSkinListNum)" + PlayerPrefs.GetInt("getFreeSkinListNum"));
    }
}
