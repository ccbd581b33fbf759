/*
 * Holds tuning arrays set in the Inspector, one entry per difficulty level according to the
 * comment above them. It publishes itself as the static Instance in Awake, so Instance is null
 * before Awake and refers to the last copy awakened.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{
    private static GameConfig _instance;
    public static GameConfig Instance
    {
        get
        {
            return _instance;
        }
    }

    //难度等级 1 2 3 4 5    
    //游戏速度 
    public float[] capSpeed;
   
    //生成瓶盖时间间隔 
    public float[] createCapInterval;

    //每个区域补充的空瓶盖数量      
    public int[] supplementNum;
  
    //每次掉落的瓶盖数量       
    public int[] dropCapNum;

    //掉落的道具A比例
    public int[] propAProportion;
    
    //掉落的道具B比例
    public int[] propBProportion;

    //炸弹产生需要的瓶盖数
    public int[] createBombNum;

    public int[] oneCapProportion;
   
    public int[] twoCapProportion;

    public int[] threeCapProportion;

    public int[] fourCapProportion;

    //免费领取时常
    public int[] getFreeSkinTimeList;


    void Awake()
    {
        _instance = this;
    }

    
}
