/*
 * Moves one cap in a straight line until it touches the magnet or a settled cap, then parents it
 * to the RotateManager object and checks it for a match. The match search floods through touching
 * caps of the same tag, and CapCommon acts as a wildcard bound to one tag per search; a group of
 * three or more is erased and scored. Caps then reachable from an erased cap but not from any
 * magnet-touching root fall, score three each and are animated. The GameManager lists capsList,
 * rootCapsList and gameOverCapsList are the shared state this code reads and rewrites.
 */
using System.Collections.Generic;
using UnityEngine;

public class CapsManager : MonoBehaviour
{

    /// <summary>
    /// Cached in Start; its velocity is zeroed when the cap settles.
    /// </summary>
    Rigidbody2D rigidBody;

    public int force = 50;

    /// <summary>
    /// Distance moved per frame along the launch direction; Update applies it without scaling by
    /// frame time.
    /// </summary>
    public float rigidBody2dspeed = 0.2f;

    //是否已经碰撞上的判定
    public bool isCapCollision;

    //判定元素是否要消除
    public bool isErase;

    //判断是否跟收网连接的
    public bool isConnectToMagnet;

    //判断形状类的元素不进行人工判定碰撞
    private bool isSpecialShapeCap;

    //UI里形状类父物体存储子物体
    public List<GameObject> childShapeCaps = new List<GameObject>();

    //索引
    public int capIndex;

    //最初角度
    public float originalAngle;

    //元素根结点还是子级存储
    public string connectToCommonTag = "first";

    //可消除元素
    List<GameObject> eraseCaps = new List<GameObject>();

    //安全元素
    List<GameObject> safeCaps = new List<GameObject>();

    //掉落的元素
    List<GameObject> dropCaps = new List<GameObject>();

    //跟万能瓶盖碰触的元素
    List<GameObject> commonCapsSurroundCaps = new List<GameObject>();

    /// <summary>
    /// Cached transform used by Update for movement and by removeCapFromRotateManager for
    /// detaching.
    /// </summary>
    private Transform capTransform;

    public GameObject caps_Eliminate;

    /// <summary>
    /// 获得的能量瓶盖
    /// </summary>
    public GameObject capEnergy;

    /// <summary>
    /// 高光动画
    /// </summary>
    public GameObject capHighLight;

    /// <summary>
    /// 能量光柱
    /// </summary>
    public GameObject energyHighLight;

    /// <summary>
    /// capIndex is the identity the recursive searches use to skip caps already collected. angle is
    /// in radians, since it feeds Mathf.Cos and Mathf.Sin. isShape marks a parent whose
    /// childShapeCaps settle together with it.
    /// </summary>
    public void Init(int index,float angle,float speed,bool isShape)
    {
        capIndex = index;
        originalAngle = angle;
        rigidBody2dspeed = speed;
        isSpecialShapeCap = isShape;
    }

    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();

        capTransform = transform;
    }

    void Update()
    {

        // Moves only while the round is active (not ended, not paused, isContinue set) and the cap
        // has neither settled nor been erased.
        if (!GameManager.Instance.isEnd && !GameManager.Instance.isPause && GameManager.Instance.isContinue && (!isCapCollision && !isErase))
        {
            // Steps against the launch direction in local space: for angle 0 and speed 0.2, the
            // cap moves 0.2 units along -x each frame.
            capTransform.Translate(-(rigidBody2dspeed * Mathf.Cos(originalAngle)), -(rigidBody2dspeed * Mathf.Sin(originalAngle)), 0f);
        }

        if (isErase)
        {
            // Detaches the cap after one second; Invoke is scheduled again on each frame while
            // isErase stays true, and each run only clears the parent.
            Invoke("removeCapFromRotateManager", 1);
        }

       
    }

    //消除脱离RotateManager控制，无缝衔接
    public void removeCapFromRotateManager()
    {
        // With no parent the cap no longer follows the RotateManager transform.
        capTransform.SetParent(null);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only the magnet, the five numbered cap tags, CapCommon and CapDead stop a cap; any other
        // collider is ignored.
        if (col.collider.tag == "Magnet" || col.collider.tag == "Cap1" || col.collider.tag == "Cap2" || col.collider.tag == "Cap3" || col.collider.tag == "Cap4" || col.collider.tag == "Cap5" || col.collider.tag == "CapCommon" || col.collider.tag == "CapDead")
        {
            // Contacts before the start, after the end or while paused change nothing.
            if (GameManager.Instance.isStart && !GameManager.Instance.isEnd && !GameManager.Instance.isPause)
            {

                // Touching the magnet makes this cap a root, and the safe search after an erase
                // starts from rootCapsList.
                if (col.collider.tag == "Magnet")
                {
                    isConnectToMagnet = true;
                    GameManager.Instance.rootCapsList.Add(this.gameObject);
                }

                // The match and drop work runs only on the first contact; later contacts still
                // fall through to zero the velocity and re-parent.
                if (!isCapCollision) {
                    //掉落动画
                    ActionController.Instance.DropCapActionSequence(this.gameObject);
                    AudioManager.Instance.SoundPlay("Eff_Xi");
                    // Children are flagged settled and re-parented before this cap's own check,
                    // because CapRecursive only chains through caps with isCapCollision set.
                    if (isSpecialShapeCap) {
                        for (int i = 0; i < childShapeCaps.Count; i++) {
                            print("我的子类应该不许动");
                            childShapeCaps[i].GetComponent<CapsManager>().isCapCollision = true;
                           
                            childShapeCaps[i].transform.SetParent(GameObject.Find("RotateManager").transform);

                        }
                    }
                    // Runs before isCapCollision is set below; this cap is already in eraseCaps as
                    // the seed, so it still counts.
                    CapsOnCollisionEnter();

                    // Each child then runs its own match check, so one shape can clear several
                    // groups; the list is emptied after the last child.
                    if (isSpecialShapeCap) {

                        for (int i = 0; i < childShapeCaps.Count; i++) {
                            print("形状类再次进行人工碰撞");
                            // 掉落动画
                            ActionController.Instance.DropCapActionSequence(childShapeCaps[i]);
                            childShapeCaps[i].GetComponent<CapsManager>().CapsOnCollisionEnter();
                            if (i == childShapeCaps.Count - 1) {
                                childShapeCaps.Clear();
                            }
                        }
                    }
                }
                isCapCollision = true;

                // Zeroing velocity keeps the physics engine from pushing the settled cap onward.
                rigidBody.velocity = new Vector2(0f, 0f);

                // Re-parenting makes the settled cap follow the RotateManager transform.
                this.gameObject.transform.SetParent(GameObject.Find("RotateManager").transform);               

            }


        }
    }

    /// <summary>
    /// Resolves one settled cap by collecting its group into eraseCaps. With three or more, it
    /// erases them, removes them from the shared lists, drops whatever is no longer connected to a
    /// root, and scores both. Otherwise it checks whether this cap settled near the screen edge.
    /// eraseCaps is emptied in both branches.
    /// </summary>
    public void CapsOnCollisionEnter()
    {
        //判断能不能消除
        eraseCaps.Add(this.gameObject);
        CapRecursive(this.gameObject);

        //给元素设置默认状态
        for (int i = 0; i < GameManager.Instance.capsList.Count; i++)
        {
            // Unbinds every wildcard after the search; a bound connectToCommonTag would otherwise
            // limit the wildcard to the previous search's tag.
            GameManager.Instance.capsList[i].GetComponent<CapsManager>().connectToCommonTag = "first";
        }


        //如果是万能瓶盖特殊处理
        if (this.gameObject.tag == "CapCommon" && eraseCaps.Count < 3)
        {
            // A wildcard that only joined a group of one or two gets a second try. The search
            // restarts from the second neighbor recorded around a wildcard, with this cap
            // pre-added, so the wildcard can complete that neighbor's tag instead.
            if (commonCapsSurroundCaps.Count > 1)
            {
                print("万能周边的瓶盖的二次判断");
                eraseCaps.Clear();
                eraseCaps.Add(commonCapsSurroundCaps[1]);
                eraseCaps.Add(this.gameObject);
                CapRecursive(commonCapsSurroundCaps[1]);
                print(eraseCaps.Count);
                print(commonCapsSurroundCaps[1].tag);
                //给元素设置默认状态
                for (int i = 0; i < GameManager.Instance.capsList.Count; i++)
                {
                    GameManager.Instance.capsList[i].GetComponent<CapsManager>().connectToCommonTag = "first";
                }

                commonCapsSurroundCaps.Clear();
            }

        }

        // Three is the match threshold: a seed plus two touching same-tag caps erases all three
        // and adds 3 to the score.
        if (eraseCaps.Count >= 3)
        {
            //引导2通关
            if (PlayerPrefs.GetInt("Guide") == 2)
            {
                // Advances the stored Guide step from 2 to 3 on a match made while it is 2.
                PlayerPrefs.SetInt("Guide", 3);
                ActionController.Instance.GuidePart2OutAction();
            }
            //播放消除音效
            AudioManager.Instance.SoundPlay("Eff_Xiao");
            int dropNum = 0;
            //加分
            CAFunction.Instance.TriggerScoreChange(GameManager.Instance.score, GameManager.Instance.score + eraseCaps.Count);
            GameManager.Instance.score = GameManager.Instance.score + eraseCaps.Count;
            GameManager.Instance.SetScoreText();
            
            //消除元素
            for (int i = 0; i < eraseCaps.Count; i++)
            {
                print("消除");
                //设置元素respawing状态
                eraseCaps[i].GetComponent<CircleCollider2D>().enabled = false;
                // isErase is the marker the cleanup loops below test, and it also stops this cap's
                // movement in Update.
                eraseCaps[i].GetComponent<CapsManager>().isErase = true;
                

                GameManager.Instance.CapsDestoryAction(eraseCaps[i]);

            }

            //把被消除的元素从存储里删除
            //根据bool判定从右到左删除的那个Cap索引index是否和左边的index一样
            for (int i = GameManager.Instance.capsList.Count - 1; i >= 0; i--)
            {
                // Walks backward so RemoveAt does not shift entries not yet visited. Each erased
                // entry lowers the capIndex of every later entry by one unless it is 1; erasing
                // the entry with index 2 from indices 1, 2, 3 leaves 1, 2.
                if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase)
                {
                    for (int j = i + 1; j < GameManager.Instance.capsList.Count; j++)
                    {
                        if (GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex != 1)
                        {
                            GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex - 1;
                        }

                    }
                    GameManager.Instance.capsList.RemoveAt(i);
                }

            }
            // List size after the matched caps are removed; subtracting the size after the drop
            // cleanup below gives how many caps fell.
            dropNum = GameManager.Instance.capsList.Count;//计算掉落的数量
       
            //把没有跟任何区域有联系的移除root
            for (int i = GameManager.Instance.rootCapsList.Count - 1; i >= 0; i--)
            {
                // Erased roots can no longer anchor anything, so they leave rootCapsList before
                // the safe search.
                if (GameManager.Instance.rootCapsList[i].GetComponent<CapsManager>().isErase)
                {
                    GameManager.Instance.rootCapsList.RemoveAt(i);
                }
            }

            //元素掉落

            for (int i = 0; i < eraseCaps.Count; i++)
            {

                // Marks every cap within 0.7 of an erased cap, chained outward and whatever its
                // tag, as a drop candidate; the erased caps are already out of capsList and are
                // not added.
                CapDropRecursive(eraseCaps[i]);
            }

            //安全区域寻找总负责人
            for (int i = 0; i < GameManager.Instance.rootCapsList.Count; i++)
            {
                // Seeds the safe set with every remaining root, and the next loop floods outward
                // from each.
                safeCaps.Add(GameManager.Instance.rootCapsList[i]);
            }
            for (int i = 0; i < GameManager.Instance.rootCapsList.Count; i++)
            {
                SafeCapsRecursive(GameManager.Instance.rootCapsList[i]);
            }
            print(GameManager.Instance.rootCapsList.Count);
            print(safeCaps.Count);
           
           

            //掉落瓶盖隐藏幻影和状态变化
            for (int i = 0; i < dropCaps.Count; i++)
            {
                // All candidates are provisionally marked erased and detached; the safe pass below
                // reverses the mark for any candidate also reachable from a root.
                dropCaps[i].GetComponent<CircleCollider2D>().enabled = false;
                dropCaps[i].GetComponent<CapsManager>().isErase = true;
              
                dropCaps[i].transform.SetParent(null);
            }

          

            for (int i = 0; i < safeCaps.Count; i++)
            {
                print("枝收回");
                safeCaps[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }

            for(int i = 0; i < safeCaps.Count; i++)
            {
                //玩家需要碰撞
                safeCaps[i].GetComponent<CircleCollider2D>().enabled = true;
                // Clears isErase on every safe cap, so a candidate that is also safe survives the
                // cleanup below; the caps that fall are dropCaps minus safeCaps.
                safeCaps[i].GetComponent<CapsManager>().isErase = false;
            }

            //下落的全删除
            for (int i = GameManager.Instance.capsList.Count - 1; i >= 0; i--)
            {
                // Second pass removes the caps still marked, which are the fallen ones, with the
                // same capIndex renumbering.
                if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase)
                {
                    for (int j = i + 1; j < GameManager.Instance.capsList.Count; j++)
                    {
                        if (GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex != 1)
                        {
                            GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex - 1;
                        }

                    }
                    GameManager.Instance.capsList.RemoveAt(i);
                }

            }

            //删除GameOver存储的元素
            for (int i = GameManager.Instance.gameOverCapsList.Count - 1; i >= 0; i--)
            {
                // Erased and fallen caps also leave gameOverCapsList, which the else branch fills
                // with caps that settled near the screen edge.
                if (GameManager.Instance.gameOverCapsList[i].GetComponent<CapsManager>().isErase)
                {
                    for (int j = i + 1; j < GameManager.Instance.gameOverCapsList.Count; j++)
                    {
                        if (GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex != 1)
                        {
                            GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex - 1;
                        }

                    }
                    GameManager.Instance.gameOverCapsList.RemoveAt(i);
                }

            }

            //收集能源
            
            dropNum = dropNum - GameManager.Instance.capsList.Count;
            // dropNum is now the size before minus the size after the drop pass: 12 before and 9
            // after gives 3 fallen caps, added to both counters.
            GameManager.Instance.dropCapCount = GameManager.Instance.dropCapCount + dropNum;
            GameManager.Instance.bombCapDropNum = GameManager.Instance.bombCapDropNum + dropNum;
            GameManager.Instance.SetBombText();
            //掉落加分
            CAFunction.Instance.TriggerScoreChange(GameManager.Instance.score, GameManager.Instance.score + 3 * dropNum);
            // Each fallen cap is worth 3, so those 3 caps add 9 on top of the match score.
            GameManager.Instance.score = GameManager.Instance.score + 3 * dropNum;
            GameManager.Instance.SetScoreText();

            int reallyShouldDropCapsCount = 0;
            for (int i = 0; i < dropCaps.Count; i++)
            {
                // Counts candidates still marked after the safe pass, which can be fewer than
                // dropCaps.Count.
                if (dropCaps[i].GetComponent<CapsManager>().isErase)
                {
                    reallyShouldDropCapsCount ++;
                }

            }
            int computeDrop = 0;
            //掉落处理
            for (int i = 0; i < dropCaps.Count; i++)
            {
                print("掉落");
                if (dropCaps[i].GetComponent<CapsManager>().isErase)
                {
                    dropCaps[i].transform.SetParent(null);

                    /**********添加高亮动画效果*********/
                    GameObject high = Instantiate(capHighLight, new Vector3(dropCaps[i].transform.position.x, dropCaps[i].transform.position.y, 0), Quaternion.identity);
                    ActionController.Instance.CapHighLightActionSequence(high);

                    /**********添加瓶盖能量进度动画效果*********/
                    GameObject capEffect = Instantiate(capEnergy, new Vector3(dropCaps[i].transform.position.x, dropCaps[i].transform.position.y, 0), Quaternion.identity);
                    print("GameManager.Instance.bombCapDropNum" +
                        GameManager.Instance.bombCapDropNum +
                        "reallyShouldDropCapsCount" +
                        reallyShouldDropCapsCount);
                    // Passes each falling cap the bomb counter value just before it: a counter
                    // raised to 10 by three falls passes 7, 8 and 9 in order.
                    ActionController.Instance.CapEnergyActionSequence(capEffect, GameManager.Instance.bombCapDropNum - reallyShouldDropCapsCount + computeDrop, i);
                    computeDrop ++;

                    //添加掉落连贯性
                    dropCaps[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-10, 11), -60f));


                    // Fallen caps are destroyed after 10 seconds; the integer Range(-10, 11) above
                    // gives a sideways push from -10 to 10 together with a fixed downward -60.
                    Destroy(dropCaps[i], 10f);
                }

            }

            // ScreenChangeNormal receives true only when at least one cap actually fell.
            if (reallyShouldDropCapsCount>0)
            {
                GameManager.Instance.ScreenChangeNormal(true);
            }
            else GameManager.Instance.ScreenChangeNormal(false);

            //玩家需要碰撞
            for (int i = 0; i < safeCaps.Count; i++) {
                if (!safeCaps[i].GetComponent<CapsManager>().isErase)
                {
                    // Safe caps that were detached as drop candidates go back under RotateManager.
                    safeCaps[i].transform.SetParent(GameObject.Find("RotateManager").transform);
                }              
            }
           
            safeCaps.Clear();
            dropCaps.Clear();
            eraseCaps.Clear();
        }
        else
        {
            //判断攻破条件            
            float dis = Vector2.Distance(Camera.main.WorldToScreenPoint(this.gameObject.transform.position), new Vector2(Screen.width / 2, Screen.height / 2));
            // Screen-space test in pixels: on a screen 1080 pixels wide, a cap more than 510
            // pixels from the center joins gameOverCapsList.
            if (dis > Screen.width / 2 - 30)
            {
                GameManager.Instance.gameOverCapsList.Add(this.gameObject);
            }

            GameManager.Instance.ScreenChangeBigger(isSpecialShapeCap);
            

            eraseCaps.Clear();
        }


    }

    /// <summary>
    /// Depth-first flood fill into eraseCaps. From cap, it scans capsList for settled caps within
    /// 0.64 world units that share its tag or where either side is CapCommon, skipping CapDead and
    /// any capIndex already collected. A wildcard binds to the first colored tag it meets through
    /// connectToCommonTag and afterwards joins only caps of that tag; two touching settled
    /// wildcards link to each other.
    /// </summary>
    void CapRecursive(GameObject cap)
    {

        // The count is read once; the search adds to eraseCaps but does not change capsList.
        int capsCount = GameManager.Instance.capsList.Count;
        bool isSameIndex = false;

        for (int i = 0; i < capsCount; i++)
        {

            float distance = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);
            
            if (distance < 0.64f)
            {                
                if (cap.tag == GameManager.Instance.capsList[i].tag || GameManager.Instance.capsList[i].tag == "CapCommon" || cap.tag == "CapCommon")
                {
           
                    if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().isCapCollision && GameManager.Instance.capsList[i].tag != "CapDead" && cap.tag != "CapDead" )
                    {
                        // Duplicates are detected by capIndex, so two caps sharing an index count
                        // as one.
                        for (int j = 0; j < eraseCaps.Count; j++)
                        {
                            if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().capIndex == eraseCaps[j].GetComponent<CapsManager>().capIndex)
                            {
                                isSameIndex = true;
                                break;
                            }
                        }

                        if (isSameIndex)
                        {
                            isSameIndex = false;
                        }
                        else
                        {
                            if (GameManager.Instance.capsList[i].tag == "CapCommon" || cap.tag == "CapCommon")
                            {
                                if (GameManager.Instance.capsList[i].tag == "CapCommon" && cap.tag == "CapCommon")
                                {
                                    eraseCaps.Add(GameManager.Instance.capsList[i]);
                                    CapRecursive(GameManager.Instance.capsList[i]);

                                }
                                else
                                if (GameManager.Instance.capsList[i].tag == "CapCommon")
                                {
                                    // "first" means unbound: the wildcard takes cap's tag and
                                    // links only to that tag for the rest of this search.
                                    if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().connectToCommonTag == "first")
                                    {
                                        GameManager.Instance.capsList[i].GetComponent<CapsManager>().connectToCommonTag = cap.tag;
                                        eraseCaps.Add(GameManager.Instance.capsList[i]);
                                        CapRecursive(GameManager.Instance.capsList[i]);

                                    }
                                    else if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().connectToCommonTag == cap.tag)
                                    {

                                        eraseCaps.Add(GameManager.Instance.capsList[i]);
                                        CapRecursive(GameManager.Instance.capsList[i]);

                                    }


                                }
                                else if (cap.tag == "CapCommon")
                                {
                                    // Every qualifying neighbor of a wildcard is recorded here,
                                    // even one of a different tag that the wildcard then refuses
                                    // to join.
                                    commonCapsSurroundCaps.Add(GameManager.Instance.capsList[i]);
                                    if (cap.GetComponent<CapsManager>().connectToCommonTag == "first")
                                    {
                                        cap.GetComponent<CapsManager>().connectToCommonTag = GameManager.Instance.capsList[i].tag;
                                        eraseCaps.Add(GameManager.Instance.capsList[i]);
                                        CapRecursive(GameManager.Instance.capsList[i]);
                                    }
                                    else if (cap.GetComponent<CapsManager>().connectToCommonTag == GameManager.Instance.capsList[i].tag)
                                    {

                                        eraseCaps.Add(GameManager.Instance.capsList[i]);
                                        CapRecursive(GameManager.Instance.capsList[i]);
                                    }


                                }



                            }
                            else
                            {
                                eraseCaps.Add(GameManager.Instance.capsList[i]);
                                CapRecursive(GameManager.Instance.capsList[i]);
                            }

                        }


                    }
                

                }
            }
        }
    }

    /// <summary>
    /// Flood fill into safeCaps over every cap within 0.6 world units, regardless of tag or settle
    /// state and deduplicated by capIndex; seeded with the roots, it finds what is still linked to
    /// the magnet.
    /// </summary>
    void SafeCapsRecursive(GameObject cap)
    {

        int capsCount = GameManager.Instance.capsList.Count;
        bool isSameIndex = false;

        for (int i = 0; i < capsCount; i++)
        {

            float distance = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);
          
            if (distance <= 0.6f)
            {

            
                    for (int j = 0; j < safeCaps.Count; j++)
                    {
                        if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().capIndex == safeCaps[j].GetComponent<CapsManager>().capIndex)
                        {
                            isSameIndex = true;
                            break;
                        }
                    }

                    if (isSameIndex)
                    {
                        isSameIndex = false;
                    }
                    else
                    {
                        safeCaps.Add(GameManager.Instance.capsList[i]);
                        SafeCapsRecursive(GameManager.Instance.capsList[i]);
                    }


                
            }
        }

    }

    /// <summary>
    /// The same flood fill into dropCaps with a wider 0.7 reach, so a cap between 0.6 and 0.7 from
    /// its neighbors can be a drop candidate that the safe search does not reach.
    /// </summary>
    void CapDropRecursive(GameObject cap)
    {

        int capsCount = GameManager.Instance.capsList.Count;
        bool isSameIndex = false;

        for (int i = 0; i < capsCount; i++)
        {

            float distance = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);

            if (distance <= 0.7f)
            {


                for (int j = 0; j < dropCaps.Count; j++)
                {
                    if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().capIndex == dropCaps[j].GetComponent<CapsManager>().capIndex)
                    {
                        isSameIndex = true;
                        break;
                    }
                }

                if (isSameIndex)
                {
                    isSameIndex = false;
                }
                else
                {
                    dropCaps.Add(GameManager.Instance.capsList[i]);
                    CapDropRecursive(GameManager.Instance.capsList[i]);
                }




            }
        }

    }
}
