/*
 * Builds three text tables and exposes them to other code through the static Instance: a name and
 * a description for each skin id from 0 to 99, and three hints on how to obtain a skin. Awake
 * calls Dranovex.CalvoRo.CalvoRo.GetLanguage once and compares the result with LanguageType.zh. If
 * it matches, Awake fills every slot from the first branch; for any other value it fills them from
 * the English branch. Nothing rebuilds the tables later, so a language change at run time keeps
 * the old text until another SkinConfig wakes. Code that reads the tables must run after this
 * Awake, because Instance is null before it.
 */
using UnityEngine;
/// <summary>
/// It derives from MonoBehaviour so that Unity's Awake callback builds the tables. The component
/// must sit on an active GameObject for Instance to be set at all.
/// </summary>
public class SkinConfig : MonoBehaviour {
    /// <summary>
    /// Backing field of Instance. It holds the SkinConfig that woke most recently, so if a scene
    /// has two of them, the later Awake silently replaces the earlier one.
    /// </summary>
    private static SkinConfig _instance;
    /// <summary>
    /// The description for each skin, at the same index as its entry in skinName. There are 100
    /// slots, 0 to 99, and both branches of Awake assign all of them.
    /// </summary>
    public string[] skinDes;
    /// <summary>
    /// The display name for each skin. skinName[i] and skinDes[i] belong to the same skin, so the
    /// two arrays must be edited together and kept the same length.
    /// </summary>
    public string[] skinName;
    /// <summary>
    /// Indexed by the way a skin is obtained, not by skin id. It has only slots 0 to 2, so passing
    /// a skin id here by mistake throws IndexOutOfRangeException for any value above 2.
    /// </summary>
    public string[] skinHowToGet;

    /// <summary>
    /// Read-only global access point. It returns null until a SkinConfig has run Awake. Callers in
    /// another object's Awake may still see null, because Unity does not order Awake calls between
    /// objects unless script execution order is set.
    /// </summary>
    public static SkinConfig Instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Runs once when the component wakes. It first assigns the singleton, then allocates fresh
    /// arrays and fills them, so any values serialized into the public arrays in the Inspector are
    /// discarded and replaced.
    /// </summary>
    private void Awake() {
        // Assigned before the arrays are filled. Awake runs to the end synchronously, so code that
        // runs after it sees a fully populated instance.
        _instance = this;
        // The size of 100 fixes the valid skin ids at 0 to 99. Adding a skin means raising this
        // size and skinName's size, and adding an entry in both language branches; otherwise the
        // new index throws or reads null.
        skinDes = new string[100];
        // Must match the length of skinDes so that any index valid in one array is valid in the
        // other.
        skinName = new string[100];
        // Three hint slots. Each language branch assigns slots 0, 1 and 2.
        skinHowToGet = new string[3];
        // The only language check. Any value other than LanguageType.zh, including a language
        // added later, falls through to the English branch, so supporting another language needs
        // its own branch here.
        if (Dranovex.CalvoRo.CalvoRo.GetLanguage() == Dranovex.CalvoRo.LanguageType.zh) {
            // These three slots must stay in the same order as in the English branch, because
            // callers choose a hint by its position, not by its text.
            skinHowToGet[0] = "去登录来得到我！";
            skinHowToGet[1] = "去好友摇摇来得到我！";
            skinHowToGet[2] = "去挑战来得到我！";
            //中文皮肤描述
            skinDes[0] = "旋转就能产生引力！";
            skinDes[1] = "黑与白，乱与谐";
            skinDes[2] = "你说我的发型很奇怪么";
            skinDes[3] = "听说是无坚不摧的武器";
            skinDes[4] = "青天大老爷！民女冤枉啊！";
            skinDes[5] = "看我邪恶的眼神！";
            skinDes[6] = "妈妈！我要学习！";
            skinDes[7] = "试试快速旋转吧！";
            skinDes[8] = "把我绑起来，我超害怕的！";
            skinDes[9] = "把我头上的便利贴撕掉啊！";
            skinDes[10] = "你要藏到哪里去？";
            skinDes[11] = "救命呀！要变成一锅汤了！";
            skinDes[12] = "我会射丝丝哦！";
            skinDes[13] = "你嘴上才叼着海参呢！";
            skinDes[14] = "女神，你的裙子飞到头上来啦";
            skinDes[15] = "土逼或闹土逼，这是一个问题";
            skinDes[16] = "我要~这铁棒有何用~";
            skinDes[17] = "剪刀手卖萌，虽然效果不好";
            skinDes[18] = "看我邪魅的表情！";
            //麻将
            skinDes[19] = "两个黄鹂鸣翠柳，一行原画打麻将";
            skinDes[20] = "十年生死两茫茫，原画太爱打麻将";
            skinDes[21] = "老夫聊发少年狂，原画放肆打麻将";
            skinDes[22] = "酒酣胸胆尚开张，原画疯狂打麻将";
            skinDes[23] = "吴姬压酒唤客尝，原画只顾打麻将";
            //三国
            skinDes[24] = "“君清平之奸贼，乱世之英雄”";
            skinDes[25] = "“哈——哈——哈——”";
            skinDes[26] = "“孙权的黑锅？我不想背啊！”";
            skinDes[27] = "空山新雨后，自挂东南枝";
            skinDes[28] = "“扬名攻不备，陷敌战当鏖”";
            skinDes[29] = "“铁戟双提八十斤，濮阳城外建功勋”";
            skinDes[30] = "“开疆展土夏侯惇，枪戟丛中敌万军”";
            skinDes[31] = "“骁勇多权略，攻必取，战必胜”";
            //包子专场
            skinDes[32] = "看起来就好酸，不忍直视";
            skinDes[33] = "最中心的一块，非常好吃！";
            skinDes[34] = "转再多次也不会打折！";
            skinDes[35] = "包子们的出生地";
            skinDes[36] = "刺硬硬哒，肚子软软哒";
            skinDes[37] = "从早餐开始的一天充满活力";
            //黑眼圈的下场
            skinDes[38] = "你有去黑眼圈的方法嘛？";
            skinDes[39] = "不要香菜！你是想打架嘛？";
            skinDes[40] = "没有完全软掉之前不要吃啊！";
            skinDes[41] = "人家可爱不~~";
            skinDes[42] = "看我嫌弃的表情";
            skinDes[43] = "这种东西，根本吃不饱嘛";
            skinDes[44] = "也不给我画把伞，感觉身体被掏空";
            //黑眼圈
            skinDes[45] = "这不是黑眼圈，是墨镜的阴影";
            skinDes[46] = "这是一位名人的面具";
            skinDes[47] = "照照镜子，清醒一下";
            skinDes[48] = "感觉我的脸上长满了腿毛啊";
            skinDes[49] = "嘎嘎嘎~我的牙套不见啦~";
            skinDes[50] = "运气超好才能看到！你中奖啦！";
            //行星
            skinDes[51] = "古称长庚、启明、太白或太白金星";
            skinDes[52] = "木星其实是一大团气体哦";
            skinDes[53] = "古称辰星，早上才会出现哦";
            skinDes[54] = "古称荧惑星，因为它荧荧如火";
            skinDes[55] = "古称之镇星或填星";
            //菌子们
            skinDes[56] = "试试转我！啊~晕乎乎";
            skinDes[57] = "注意绕行不要踩上去哦";
            skinDes[58] = "一颗多肉，萌萌哒";
            skinDes[59] = "找到了它说明你运气很好哦";
            skinDes[60] = "只要不一屁股坐上来就好了";
            //温馨提示
            skinDes[61] = "模仿这种事情，是会被抓起来的";
            skinDes[62] = "听说附近有老鼠，可以让我吃一下嘛";
            skinDes[63] = "我脸上的这些才不是胡子呢";
            skinDes[64] = "这不是八字胡！是触角！触角啦！";
            skinDes[65] = "这样也太没有公德心了喂";
            //視覺混乱
            skinDes[66] = "一般这种状态就是需要吃药了";
            skinDes[67] = "啊啊啊感觉自己要瞎了";
            skinDes[68] = "黑夜给了我黑色的眼睛";
            skinDes[69] = "转的我都方了";
            //臀部诊断
            skinDes[70] = "这个人屁股都长到大腿上了哦";
            skinDes[71] = "这个人上厕所的姿势好诡异哦";
            //地球看起来好幽默
            skinDes[72] = "感觉自己懒懒哒";
            skinDes[73] = "你有胡萝卜么";
            skinDes[74] = "最中心的一块，不给你";
            //破损的皮肤
            skinDes[75] = "强力磁铁，专吸瓶盖！";
            skinDes[76] = "石榴的每一颗味道都是不一样的";
            //限定皮肤
            skinDes[77] = "鞭丝车影匆匆去，十里樱花十里尘";
            skinDes[78] = "碧游碧游碧游！十环！";
            skinDes[79] = "将~军~";
            //限定强力磁铁皮肤
            skinDes[80] = "吸烟有害健康哦";
            skinDes[81] = "在井边要注意安全";
            skinDes[82] = "用来砸动物会有特殊效果";
            skinDes[83] = "番茄是蔬菜还是水果呢";
            skinDes[84] = "我不是菊花啊！";
            //寿司
            skinDes[85] = "饿得我只好画个饼";
            skinDes[86] = "冷的时候会被冻成一个冰块";
            skinDes[87] = "长一圈需要一年，非常辛苦";
            skinDes[88] = "色流香，青胎素描慢拂弦";
            skinDes[89] = "多吃蔬菜有益健康";
            //神经症
            skinDes[90] = "睡不着就数我吧！";
            skinDes[91] = "颜料洒不出去，放心转！";
            skinDes[92] = "是一个很快的男人";
            skinDes[93] = "妈妈说水表不能随便给人家看";
            skinDes[94] = "看上面的铭文，一定是假货";
            skinDes[95] = "希望它此时此刻不在你腰上";
            skinDes[96] = "听说你很污";
            skinDes[97] = "我在海上可以飘很远很远";
            skinDes[98] = "滴，上垒卡";
            // Index 99 is the last valid slot for arrays of size 100; assigning skinDes[100] would
            // throw IndexOutOfRangeException.
            skinDes[99] = "转起来！时间过得好快！";
            //中文皮肤名称
            skinName[0] = "引力源";
            skinName[1] = "太极";
            skinName[2] = "三胖";
            skinName[3] = "羔国队长";
            skinName[4] = "包青天";
            skinName[5] = "滑稽";
            skinName[6] = "再打一次";
            skinName[7] = "黑白";
            skinName[8] = "受惊";
            skinName[9] = "僵尸";
            skinName[10] = "猪尾巴";
            skinName[11] = "蟹煲";
            skinName[12] = "撕掰的慢";
            skinName[13] = "马里凹";
            skinName[14] = "马驴脸梦露";
            skinName[15] = "啥是比亚";
            skinName[16] = "悟空";
            skinName[17] = "龟";
            skinName[18] = "蒙哪里傻";
            //麻將
            skinName[19] = "麻将白板";
            skinName[20] = "麻将红中";
            skinName[21] = "麻将幺鸡";
            skinName[22] = "麻将四万";
            skinName[23] = "麻将一饼";
            //三國
            skinName[24] = "脸谱曹操";
            skinName[25] = "哈哈哈";
            skinName[26] = "脸谱贾华";
            skinName[27] = "自挂东南枝";
            skinName[28] = "脸谱徐晃";
            skinName[29] = "脸谱典韦";
            skinName[30] = "脸谱夏侯惇";
            skinName[31] = "脸谱关羽";
            //包子
            skinName[32] = "百香果";
            skinName[33] = "火龙果";
            skinName[34] = "幸运转盘";
            skinName[35] = "蒸笼";
            skinName[36] = "刺猬";
            skinName[37] = "早餐";
            //包子眼圈
            skinName[38] = "大象";
            skinName[39] = "拉面";
            skinName[40] = "猕猴桃";
            skinName[41] = "海豹";
            skinName[42] = "猫";
            skinName[43] = "黄瓜";
            skinName[44] = "蛙";
            //黑眼圈
            skinName[45] = "斗牛梗";
            skinName[46] = "无面";
            skinName[47] = "照照镜子";
            skinName[48] = "蜗牛";
            skinName[49] = "鸭子";
            skinName[50] = "再来一瓶";
            //行星
            skinName[51] = "金星";
            skinName[52] = "木星";
            skinName[53] = "水星";
            skinName[54] = "火星";
            skinName[55] = "土星";
            //菌子
            skinName[56] = "螺旋";
            skinName[57] = "温馨提示";
            skinName[58] = "蓝石莲";
            skinName[59] = "四叶草";
            skinName[60] = "短毛丸";
            //温馨提示
            skinName[61] = "窥";
            skinName[62] = "猫头鹰";
            skinName[63] = "鲸鱼";
            skinName[64] = "蜜蜂";
            skinName[65] = "路上有钉";
            //視覺
            skinName[66] = "菊花绽放";
            skinName[67] = "视觉混乱";
            skinName[68] = "蝙福";
            skinName[69] = "狗狗";
            //臀部诊断
            skinName[70] = "男厕";
            skinName[71] = "女厕";
            //地球看起来好幽默
            skinName[72] = "树懒";
            skinName[73] = "兔兔";
            skinName[74] = "西瓜";
            //破损的皮肤
            skinName[75] = "磁铁";
            skinName[76] = "石榴";
            //限定皮肤
            skinName[77] = "樱花";
            skinName[78] = "靶心";
            skinName[79] = "象棋";
            //限定强力磁铁皮肤
            skinName[80] = "禁止吸烟";
            skinName[81] = "水井";
            skinName[82] = "镜灵球";
            skinName[83] = "番茄";
            skinName[84] = "葵花";
            //寿司
            skinName[85] = "烧饼";
            skinName[86] = "企鹅";
            skinName[87] = "木桩";
            skinName[88] = "青花";
            skinName[89] = "洋葱";
            //神经症
            skinName[90] = "绵羊";
            skinName[91] = "调色盘";
            skinName[92] = "闲电侠";
            skinName[93] = "水表";
            skinName[94] = "古钱";
            skinName[95] = "救生圈";
            skinName[96] = "井盖";
            skinName[97] = "椰子";
            skinName[98] = "指纹";
            // At this point all 200 skin slots and all three hint slots are set for zh. The else
            // branch has to reach the same coverage, or the language it serves would read null for
            // any slot it misses.
            skinName[99] = "时钟";
        }
        //英文
        else {
            // The same three slots as in the zh branch, in the same order: 0 for logging in, 1 for
            // shaking with a friend and 2 for a challenge.
            skinHowToGet[0] = "Log in to get me!";
            skinHowToGet[1] = "Shake with a friend to get me!";
            skinHowToGet[2] = "Challenge a friend to get me!";
            //English skin
            skinDes[0] = "Gravity governs the caps";
            skinDes[1] = "YIN and YANG in equilibrium";
            skinDes[2] = "Is my hair funny?";
            skinDes[3] = "A flying disk";
            skinDes[4] = "A noble juge in China";
            skinDes[5] = "Look into my evil eyes";
            skinDes[6] = "Just got burned";
            skinDes[7] = "Try to spin faster!";
            skinDes[8] = "I'm sooooo scared!";
            skinDes[9] = "Get that sticker note off me!";
            skinDes[10] = "Why are you hiding?";
            skinDes[11] = "Help! I'm about to become hot pot!";
            skinDes[12] = "Do whatever a spider can";
            skinDes[13] = "My mouth is not a sea cucumber";
            skinDes[14] = "Your dress is flying over your head";
            skinDes[15] = "To eat or not to eat";
            skinDes[16] = "My journey's only beginning";
            skinDes[17] = "I'm a cute turtle with scissorhand!";
            skinDes[18] = "Look at my smile!";
            //麻将
            skinDes[19] = "Popular game in Japan and China";
            skinDes[20] = "Popular game in Japan and China";
            skinDes[21] = "Popular game in Japan and China";
            skinDes[22] = "Popular game in Japan and China";
            skinDes[23] = "Popular game in Japan and China";
            //三国
            skinDes[24] = "His story is told in Beijing Opera";
            skinDes[25] = "H-A-H-A-H-A-";
            skinDes[26] = "His story is told in Beijing Opera";
            skinDes[27] = "I'm going to hung myself up";
            skinDes[28] = "His story is told in Beijing Opera";
            skinDes[29] = "His story is told in Beijing Opera";
            skinDes[30] = "His story is told in Beijing Opera";
            skinDes[31] = "His story is told in Beijing Opera";
            //包子专场
            skinDes[32] = "Passion fruit";
            skinDes[33] = "Kind of delicious";
            skinDes[34] = "You are turning this in vains";
            skinDes[35] = "Steamer who make buns";
            skinDes[36] = "My belly is so soft";
            skinDes[37] = "A nice day start with it!";
            //黑眼圈下场
            skinDes[38] = "Any way to remove dark pouches?";
            skinDes[39] = "Midnight snack";
            skinDes[40] = "It's delicious after soften";
            skinDes[41] = "I'm sooooo cute!";
            skinDes[42] = "You frightened me!";
            skinDes[43] = "It's not very tasty";
            skinDes[44] = "Cold rain makes me wet";
            //黑眼圈
            skinDes[45] = "This is sunglasses, not black eyes";
            skinDes[46] = "I'm faceless";
            skinDes[47] = "Opps! It's a mirror!";
            skinDes[48] = "Feels like leg hait in my face";
            skinDes[49] = "GAGAGA! My facing is missing!";
            skinDes[50] = "You're so lucky to find me";
            //行星
            skinDes[51] = "The planet of love and happines";
            skinDes[52] = "It's actually lots of gas";
            skinDes[53] = "It's not you, it's mercury";
            skinDes[54] = "Does life exist on Mars?";
            skinDes[55] = "Has many moons";
            //菌子们
            skinDes[56] = "I'll make you feel dizzy";
            skinDes[57] = "Don't step on it!";
            skinDes[58] = "Echeveria peacockii";
            // This text is the same as skinDes[50], so two skins in different groups show an
            // identical description in this language.
            skinDes[59] = "You're so lucky to find me";
            skinDes[60] = "Do not sit on me!";
            //温馨提示
            skinDes[61] = "You will be arrested";
            skinDes[62] = "I long for mice";
            skinDes[63] = "This is not a beard";
            skinDes[64] = "This is not a moustache";
            skinDes[65] = "It's so not cool";
            //視覺混乱
            skinDes[66] = "Someone may like it";
            skinDes[67] = "Visual chaos";
            skinDes[68] = "Dark nights gave me dark eyes";
            skinDes[69] = "I'm going to be a square";
            //臀部诊断
            skinDes[70] = "This pose is odd";
            skinDes[71] = "This pose is so odd";
            //地球看起来好幽默
            skinDes[72] = "Today I feel laaaazzzy";
            skinDes[73] = "Do you have carrots?";
            // The escaped quotes are part of the string and appear in the displayed text.
            skinDes[74] = "\"Must Have\" for summer";
            //破损的皮肤
            skinDes[75] = "A drag queen";
            skinDes[76] = "Got a lot of Vitamin C";
            //限定皮肤
            skinDes[77] = "Cherry blossom";
            skinDes[78] = "Hit the bull's eye!";
            skinDes[79] = "Check!";
            //限定强力磁铁皮肤
            skinDes[80] = "Smoking kills";
            skinDes[81] = "Sadako is coming!";
            skinDes[82] = "Hit some creatures with it!";
            skinDes[83] = "Is it a vegetable or a fruit";
            skinDes[84] = "I'm not a chrysanthemum!";
            //寿司
            skinDes[85] = "So hungry that I draw a cake";
            skinDes[86] = "I'm freezing to a cube!";
            skinDes[87] = "One ring, one year";
            skinDes[88] = "Chinese ancient china";
            skinDes[89] = "It's good for your health";
            //神经症
            skinDes[90] = "Count me if you can't sleep!";
            skinDes[91] = "Won't spill, rotate on!";
            skinDes[92] = "He's a fast man";
            skinDes[93] = "Every cap counts";
            skinDes[94] = "Chinese ancient coin";
            skinDes[95] = "Hope you're not wearing it";
            skinDes[96] = "I heard you have turtles";
            skinDes[97] = "I can billow with the breezes";
            skinDes[98] = "Loops and whorls on a finger";
            skinDes[99] = "Tick tick counting down";
            //英文描述结束
            //英文皮肤名称
            skinName[0] = "Gravitater";
            skinName[1] = "Yin-Yang";
            skinName[2] = "Kim";
            skinName[3] = "Cap A";
            skinName[4] = "Juge B";
            skinName[5] = "Doge";
            skinName[6] = "Burn";
            skinName[7] = "Chessboard";
            skinName[8] = "Scared";
            skinName[9] = "Zombi";
            skinName[10] = "Pigtail";
            skinName[11] = "Crab Pot";
            skinName[12] = "SpiMan";
            skinName[13] = "Mrio";
            skinName[14] = "Monroe";
            skinName[15] = "Shakespell";
            skinName[16] = "MonkeyKing";
            skinName[17] = "Turtle";
            skinName[18] = "Monalisa";
            //麻將
            skinName[19] = "MahjongA";
            skinName[20] = "MahjongB";
            skinName[21] = "MahjongC";
            skinName[22] = "MahjongD";
            skinName[23] = "MahjongE";
            //三國
            skinName[24] = "CaoCao";
            skinName[25] = "HaHaHa";
            skinName[26] = "JiaHua";
            skinName[27] = "Hung";
            skinName[28] = "XuHuang";
            skinName[29] = "DianWei";
            skinName[30] = "XiaHou";
            skinName[31] = "GuanYu";
            //包子
            skinName[32] = "Passion";
            skinName[33] = "Pitaya";
            skinName[34] = "Turntable";
            skinName[35] = "Steamer";
            skinName[36] = "Hedgehog";
            skinName[37] = "Breakfast";
            //包子眼圈
            skinName[38] = "Elephant";
            skinName[39] = "Noodle";
            skinName[40] = "Kiwi";
            skinName[41] = "Seal";
            skinName[42] = "Cat";
            skinName[43] = "Cucumber";
            skinName[44] = "Frog";
            //黑眼圈
            skinName[45] = "Bulldog";
            skinName[46] = "No Face";
            skinName[47] = "Mirror";
            skinName[48] = "Snail";
            skinName[49] = "Duck";
            skinName[50] = "One More";
            //行星
            skinName[51] = "Venus";
            skinName[52] = "Jupiter";
            skinName[53] = "Mercury";
            skinName[54] = "Mars";
            skinName[55] = "Saturn";
            //菌子
            skinName[56] = "Helix";
            skinName[57] = "Tips";
            skinName[58] = "Succulent";
            skinName[59] = "Clover";
            skinName[60] = "Cactus";
            //温馨提示
            skinName[61] = "Peeking";
            skinName[62] = "Owl";
            skinName[63] = "Whale";
            skinName[64] = "Bee";
            skinName[65] = "Attention";

            //視覺
            skinName[66] = "RectalExam";
            skinName[67] = "Chaos";
            skinName[68] = "Bat";
            skinName[69] = "Dog";
            //臀部诊断
            skinName[70] = "Men's";
            skinName[71] = "Women's";
            //地球看起来好幽默
            skinName[72] = "Sloth";
            skinName[73] = "Rabbit";
            skinName[74] = "Watermellon";
            //破损的皮肤
            skinName[75] = "Magnet";
            skinName[76] = "Megranate";
            //限定皮肤
            skinName[77] = "Sakura";
            skinName[78] = "Target";
            skinName[79] = "Chess";
            //限定强力磁铁皮肤
            skinName[80] = "NoSmoking";
            skinName[81] = "Well";
            skinName[82] = "Ball";
            skinName[83] = "Tomato";
            skinName[84] = "Sunflower";
            //寿司
            skinName[85] = "Cake";
            skinName[86] = "Penguin";
            skinName[87] = "Stake";
            skinName[88] = "Porcelain";
            skinName[89] = "Onion";
            //神经症
            skinName[90] = "Sheep";
            skinName[91] = "Palette";
            skinName[92] = "Bleez";
            skinName[93] = "Meter";
            skinName[94] = "Coin";
            skinName[95] = "Buoy";
            skinName[96] = "Sewer";
            skinName[97] = "Coconut";
            skinName[98] = "Finger";
            // The last of the 100 name slots. After this, both arrays in this branch have every
            // index from 0 to 99 set.
            skinName[99] = "Clock";
        }
    }

    /// <summary>
    /// An empty Unity callback. All setup happens in Awake, which for objects loaded with a scene
    /// runs before any of their Start methods, so the tables already exist when other components'
    /// Start code reads them.
    /// </summary>
    private void Start() {

    }
}
