/*
 * Moves a bomb across the playfield and resolves its blast against the caps that GameManager
 * tracks. Update steps the bomb each frame along originalAngle until OnCollisionEnter2D meets a
 * cap-tagged collider. That first hit plays effects, disables the collider and calls Boom once.
 * Boom erases caps within boomRadius, then fills outward from the erased caps to find drop
 * candidates and from the surviving root caps to find attached caps, and only candidates that are
 * not attached fall. The three working lists are fields shared by Boom and both fills, and Boom
 * empties them at its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombManager : MonoBehaviour
{
    public int force = 50;  //弹射力量
    private Animator animator;
    private Rigidbody2D rigidBody;
    /// <summary>
    /// Direction of travel in radians, as Mathf.Cos and Mathf.Sin take it; set through Init.
    /// </summary>
    public float originalAngle;  //固定不变角度
    /// <summary>
    /// Distance moved per frame, not per second, because Update does not scale it by
    /// Time.deltaTime.
    /// </summary>
    public float bombSpeed = 0.04f;
    public float boomRadius = 1.0f;
    /// <summary>
    /// Set true once this bomb has exploded, which stops the movement in Update.
    /// </summary>
    public bool isErase;
    /// <summary>
    /// Set on a cap hit that happens after the game has started, so later contacts cannot start a
    /// second blast.
    /// </summary>
    public bool isCapCollision;
    public GameObject capEnergy;
    public GameObject capHighLight;
    public GameObject energyHighLight;

    /// <summary>
    /// Caps the blast removed directly; Boom feeds each one to CapDropRecursive.
    /// </summary>
    private List<GameObject> eraseCaps = new List<GameObject>();
    /// <summary>
    /// Caps connected to a surviving root; these stay even if they are also drop candidates.
    /// </summary>
    private List<GameObject> safeCaps = new List<GameObject>();
    /// <summary>
    /// Caps connected to erased caps within 0.7 units; only these can fall.
    /// </summary>
    private List<GameObject> dropCaps = new List<GameObject>();

    /// <summary>
    /// Called after spawning; Start leaves both values as set here.
    /// </summary>
    public void Init(float angle, float speed)
    {
        originalAngle = angle;
        bombSpeed = speed;
    }

    void Start()
    {
        animator = this.GetComponent<Animator>();
        rigidBody = this.GetComponent<Rigidbody2D>();
        // The bomb's own AudioSource plays only when musicState is exactly 1.
        if (PlayerPrefs.GetInt("musicState") == 1)
        {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }

    void Update()
    {
        if (GameManager.Instance.isEnd || GameManager.Instance.isPause || !GameManager.Instance.isContinue)
            return;
        //驱动子弹运动
        if (isCapCollision && !isErase)
            return;
        // Moves against (cos, sin) of the angle: with angle 0 and speed 0.04 the bomb steps 0.04
        // units toward negative x each frame.
        if (!isErase)
            transform.Translate(-bombSpeed * Mathf.Cos(originalAngle), -bombSpeed * Mathf.Sin(originalAngle), 0);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        //碰到封口OK
        if (col.collider.tag == "Magnet" || col.collider.tag == "Cap1" || col.collider.tag == "Cap2" || col.collider.tag == "Cap3" || col.collider.tag == "Cap4" || col.collider.tag == "Cap5" || col.collider.tag == "CapCommon" || col.collider.tag == "CapDead")
        {
            // A hit before the start, after the end or during a pause is ignored entirely and
            // leaves isCapCollision false.
            if (!GameManager.Instance.isStart||GameManager.Instance.isEnd || GameManager.Instance.isPause)
                return;
            if (!isCapCollision)
            {
                animator.SetTrigger("Touch");
                this.gameObject.GetComponent<AudioSource>().Stop();
                AudioManager.Instance.SoundPlay("Eff_Bom");
                ShakeCamera.Instance.Shake();
                // Disabling the collider and sleeping the body stop further contacts during the
                // 0.49 s before Destroy removes the bomb.
                this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                rigidBody.Sleep();
                Boom();
                GameManager.Instance.boomList.RemoveAt(0);
                Object.Destroy(this.gameObject, 0.49f);
                isErase = true;
            }
            isCapCollision = true;
        }
    }
   
    void Boom()
    {
        for (int i = 0; i < GameManager.Instance.capsList.Count; i++)
        {
            //距离判断
            float dis = Vector2.Distance(this.gameObject.transform.position, GameManager.Instance.capsList[i].transform.position);
            // A cap counts if it is within boomRadius of the bomb, not at exactly zero distance,
            // and not already erased; each one scores 1 point.
            if (dis > 0.0f && dis <= boomRadius&&!GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase)
            {
                print("爆炸消除");
                eraseCaps.Add(GameManager.Instance.capsList[i]);
                GameManager.Instance.capsList[i].GetComponent<CircleCollider2D>().enabled = false;
                GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase = true;
                GameManager.Instance.CapsDestoryAction(GameManager.Instance.capsList[i]);
                CAFunction.Instance.TriggerScoreChange(GameManager.Instance.score, GameManager.Instance.score+1);
                GameManager.Instance.score += 1;
                GameManager.Instance.SetScoreText();
            }
        }
        // Walks backward so RemoveAt does not shift entries still to be visited. Before an erased
        // cap is removed, every later cap whose capIndex is not 1 drops by one: capIndex 1 to 5
        // with the third erased leaves 1, 2, 3, 4.
        for (int i = GameManager.Instance.capsList.Count - 1; i >= 0; i--)
        {
            if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase)
            {
                for (int j = i + 1; j < GameManager.Instance.capsList.Count; j++)
                {
                    if (GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex != 1)
                        GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex - 1;
                }
                GameManager.Instance.capsList.RemoveAt(i);
            }
        }
        //枝检测
        int dropNum = 0;
        // Counted after the blast removal, so dropNum later covers only caps that fall, not caps
        // the blast erased.
        dropNum = GameManager.Instance.capsList.Count;

        // Erased roots are removed first so they cannot anchor anything in SafeCapsRecursive.
        for (int i = GameManager.Instance.rootCapsList.Count - 1; i >= 0; i--)
        {
            if (GameManager.Instance.rootCapsList[i].GetComponent<CapsManager>().isErase)
            {
                 GameManager.Instance.rootCapsList.RemoveAt(i);
            }
        }

        // Erased caps are no longer in capsList, so each fill starts from an erased cap's position
        // and collects only remaining caps.
        for (int i = 0; i < eraseCaps.Count; i++)
        {
            CapDropRecursive(eraseCaps[i]);
        }
        // Roots go into safeCaps before the fill, so SafeCapsRecursive treats them as already
        // visited.
        for (int i = 0; i < GameManager.Instance.rootCapsList.Count; i++)
        {
            safeCaps.Add(GameManager.Instance.rootCapsList[i]);
        }

        for (int i = 0; i < GameManager.Instance.rootCapsList.Count; i++)
        {
            SafeCapsRecursive(GameManager.Instance.rootCapsList[i]);
        }
        print(GameManager.Instance.rootCapsList.Count);
        print(safeCaps.Count);
        // Marks every drop candidate as erased; the next loop clears the mark on any that are also
        // safe, so attachment wins over dropping.
        for (int i = 0; i < dropCaps.Count; i++)
        {
            print("掉落");
            dropCaps[i].GetComponent<CircleCollider2D>().enabled = false;
            dropCaps[i].GetComponent<CapsManager>().isErase = true;
            dropCaps[i].transform.SetParent(null);
        }
        for (int i = 0; i < safeCaps.Count; i++)
        {
            print("枝收回");
            // Every safe cap gets scale 1, an enabled collider and isErase false, whether or not
            // it was a drop candidate.
            safeCaps[i].transform.localScale = new Vector3(1,1,1);
            safeCaps[i].GetComponent<CircleCollider2D>().enabled = true;
            safeCaps[i].GetComponent<CapsManager>().isErase = false;
        }

        // This second pass removes the caps still marked erased, which are the falling ones, and
        // renumbers capIndex the same way.
        for (int i = GameManager.Instance.capsList.Count - 1; i >= 0; i--)
        {
            if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().isErase)
            {
                for (int j = i + 1; j < GameManager.Instance.capsList.Count; j++)
                {
                    if (GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex != 1)
                        GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.capsList[j].GetComponent<CapsManager>().capIndex - 1;
                }
                GameManager.Instance.capsList.RemoveAt(i);
            }
        }
        
        // gameOverCapsList gets the same renumber-and-remove pass.
        for (int i = GameManager.Instance.gameOverCapsList.Count - 1; i >= 0; i--)
        {
            if (GameManager.Instance.gameOverCapsList[i].GetComponent<CapsManager>().isErase)
            {
                for (int j = i + 1; j < GameManager.Instance.gameOverCapsList.Count; j++)
                {
                    if (GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex != 1)
                        GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex = GameManager.Instance.gameOverCapsList[j].GetComponent<CapsManager>().capIndex - 1;
                }
                GameManager.Instance.gameOverCapsList.RemoveAt(i);
            }
        }

        // With 10 caps after the blast and 7 after the drop pass, dropNum is 3: both drop counters
        // gain 3 and the score gains 9.
        dropNum -= GameManager.Instance.capsList.Count;
        GameManager.Instance.dropCapCount += dropNum;

        GameManager.Instance.bombCapDropNum += dropNum;
        GameManager.Instance.SetBombText();
        CAFunction.Instance.TriggerScoreChange(GameManager.Instance.score, GameManager.Instance.score+3*dropNum);
        GameManager.Instance.score = GameManager.Instance.score + 3 * dropNum;
        GameManager.Instance.SetScoreText();

        // outSide counts the candidates still marked erased, which are the caps that actually
        // fall.
        int outSide = 0;
        for (int i = 0; i < dropCaps.Count; i++)
        {
            if (dropCaps[i].GetComponent<CapsManager>().isErase)
                outSide++;
        }
        int energyIndex = 0;
        for (int i = 0; i < dropCaps.Count; i++)
        {
            print("掉落");
            if (dropCaps[i].GetComponent<CapsManager>().isErase)
            {
                dropCaps[i].transform.SetParent(null);
                GameObject l_HighLight = Instantiate(capHighLight, new Vector3(dropCaps[i].transform.position.x, dropCaps[i].transform.position.y, 0), Quaternion.identity);
                ActionController.Instance.CapHighLightActionSequence(l_HighLight);
                GameObject l_CapEnergy = Instantiate(capEnergy, new Vector3(dropCaps[i].transform.position.x, dropCaps[i].transform.position.y, 0), Quaternion.identity);
                // The energy index carries on from earlier drops: with bombCapDropNum 7 after this
                // blast and outSide 3, the three falling caps get 4, 5 and 6.
                ActionController.Instance.CapEnergyActionSequence(l_CapEnergy, (GameManager.Instance.bombCapDropNum-outSide+ energyIndex),i);
                energyIndex++;
                // Integer Random.Range excludes its upper bound, so the sideways push is -10 to 10
                // and the downward push is 60; each cap is destroyed after 10 s.
                dropCaps[i].GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-10, 11), -60));
                Destroy(dropCaps[i], 10);
            }
        }
        if(outSide>0)
            GameManager.Instance.ScreenChangeNormal(true);
        else
            GameManager.Instance.ScreenChangeNormal(false);
        for (int i = 0; i < safeCaps.Count; i++)
        {
            
            if (!safeCaps[i].GetComponent<CapsManager>().isErase)
            {
                // Surviving caps are parented under the object named RotateManager, which is
                // looked up by name on each pass.
                safeCaps[i].transform.SetParent(GameObject.Find("RotateManager").transform);
            }
        }
        safeCaps.Clear();
        dropCaps.Clear();
        eraseCaps.Clear();
    }

    /// <summary>
    /// Depth-first fill: each cap within 0.6 units whose capIndex matches no entry in safeCaps is
    /// added and then explored. The visited test compares capIndex, not object identity. capsCount
    /// is read once, since nothing changes the list during the fill.
    /// </summary>
    void SafeCapsRecursive(GameObject cap)
    {
        int capsCount = GameManager.Instance.capsList.Count;
        int num = 0;
        bool isBreak = false;
        for (int i = 0; i < capsCount; i++)
        {
            //距离判断
            float dis = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);
            // The cap itself, at distance 0, is also found but is skipped because it is already in
            // safeCaps.
            if (dis <= 0.6f)
            {
                for (int j = 0; j < safeCaps.Count; j++)
                {
                    if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().capIndex == safeCaps[j].GetComponent<CapsManager>().capIndex)
                    {
                        isBreak = true;
                        break;
                    }
                }
                if (isBreak)
                {
                    isBreak = false;
                    continue;
                }
                else
                {
                    num++;
                    safeCaps.Add(GameManager.Instance.capsList[i]);
                    SafeCapsRecursive(GameManager.Instance.capsList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Same fill as SafeCapsRecursive but with a 0.7 unit reach, collecting into dropCaps and
    /// matching visited caps by capIndex.
    /// </summary>
    void CapDropRecursive(GameObject cap)
    {
        int capsCount = GameManager.Instance.capsList.Count;
        int num = 0;
        bool isBreak = false;
        for (int i = 0; i < capsCount; i++)
        {
            //距离判断
            float dis = Vector2.Distance(cap.transform.position, GameManager.Instance.capsList[i].transform.position);
            if (dis <= 0.7f)
            {
                for (int j = 0; j < dropCaps.Count; j++)
                {
                    if (GameManager.Instance.capsList[i].GetComponent<CapsManager>().capIndex == dropCaps[j].GetComponent<CapsManager>().capIndex)
                    {
                        isBreak = true;
                        break;
                    }
                }
                if (isBreak)
                {
                    isBreak = false;
                    continue;
                }
                else
                {
                    num++;
                    dropCaps.Add(GameManager.Instance.capsList[i]);
                    CapDropRecursive(GameManager.Instance.capsList[i]);
                }
            }
        }
    }
}
