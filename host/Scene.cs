// The game's scene, built in code: what the Unity editor's scene file holds (objects, components, wired
// fields, config values), made on the stand-in engine and activated in the order the scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CalvoRoPlatform;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scene. Objects maps names to objects for Find and Wire, roots lists the
/// top-level objects, and Scripts lists the components added through Script&lt;T&gt;.
/// </summary>
public class Scene
{
    /// <summary>
    /// The same Activity is also handed to Driver.Activity in Build.
    /// </summary>
    public Activity Platform;
    /// <summary>
    /// Root overwrites an entry of the same name, while Ui returns the one already there.
    /// </summary>
    public Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Every root is made inactive and only switched on in Activate, in creation order, after
    /// Create has set and wired all fields.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Only components added through Script&lt;T&gt; are here. Ones added straight with
    /// AddComponent, such as BtnTouchHandle or CapsManager, are not wired, not found by host "call"
    /// and not returned by Get.
    /// </summary>
    public readonly List<Component> Scripts = new List<Component>();
    /// <summary>
    /// The default parent of every Ui object that is given no parent.
    /// </summary>
    GameObject canvas;

    // Fields that name one object under two names.
    static readonly Dictionary<string, string> Aliases = new Dictionary<string, string>
    {
        { "getEggLayerSelectSkinWidget", "selectSkinWidget" },
        { "magnetShadow", "centerMagnetShadow" },
    };

    // UI objects that the scene holds inactive until a script shows them.
    static readonly string[] StartInactive =
    {
        "wholeBlock", "windowBlackBlock", "blockTouchLayer", "pausePanel", "newSkinLayerBG", "newSkinLayerLight",
        "getRepeatSkinLayerBG", "getRepeatSkinLayerLight", "getEggLayer_NewSkinBlur", "getRepeatSkinLayer_NewSkinBlur",
        "touchHandle", "resultLayerBestScoreIcon", "resultLayerBestScoreFX", "resultLayerBestScoreFX1", "ListLayerBG",
        "ListLayerBG1", "ListLayerAllCap", "guideAnimation", "ChangeCameraSizeRender", "GuideCapComing", "cameraBG",
        "getEggLayerBG", "mainScene_BottomCAAD", "guideMissionBtn", "mainSceneMailTip",
        "mainSceneRankTip", "resultLayerMailTip", "resultLayerRankTip", "SkinImage", "selectSkinFreeTextObj",
        "resultLayer_FreeMessage", "resultLayer_WatchAD", "getEggLayer_WatchAD",
    };

    // Panels that slide in by anchored x: they wait off screen.
    static readonly string[] OffScreenLeft =
    {
        "settingLayer", "noADsPanel", "CAGoldMessagePanel", "notEnoughCAGoldPanel", "UseCAGoldLoginPanel",
        "ReduceNextGetSkinTimePanel", "BuyLifeLayer", "pushOpenLayer", "rankOpenLayer", "newSkinLayerPanel",
        "getRepeatSkinLayerPanel", "guidePanle", "resultEggPanel",
    };
    /// <summary>
    /// Parked at x 1000, the mirror of OffScreenLeft.
    /// </summary>
    static readonly string[] OffScreenRight = { "shareLayer", "newSkinShareLayer", "CAADLayer" };

    // For host's `show`: panels are on screen when slid to x 0, layers when active.
    public static readonly string[] Panels = OffScreenLeft.Concat(OffScreenRight)
        .Concat(Enumerable.Range(0, 10).Select(i => "resultAdsPanel" + i)).ToArray();
    /// <summary>
    /// The very same array as StartInactive, not a copy.
    /// </summary>
    public static readonly string[] Layers = StartInactive;

    /// <summary>
    /// The order matters: reset the driver, clear the listed statics, seed Random, attach the
    /// platform, create everything, then activate the roots.
    /// </summary>
    public static Scene Build(string dataPath, int seed)
    {
        Driver.Reset(dataPath);
        // A new start of the app: the touch areas' and the ad manager's static listeners of an earlier scene are gone.
        foreach (var type in new[] { typeof(TouchHandle), typeof(SelectSkinTouchHandle), typeof(Dranovex.AD.ADTotleManager) })
            foreach (var field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                field.SetValue(null, null);
        // ... and the SDK's count of open loading overlays starts at 0 again.
        typeof(Dranovex.CalvoRo.CalvoRo).GetField("loadingOpenCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        UnityEngine.Random.InitState(seed);
        var scene = new Scene();
        scene.Platform = new Activity();
        Driver.Activity = scene.Platform;
        scene.Create();
        scene.Activate();
        return scene;
    }

    /// <summary>
    /// A top-level object made inactive, recorded for Activate and under its name, with an optional
    /// tag.
    /// </summary>
    GameObject Root(string name, string tag = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (tag != null)
            go.tag = tag;
        roots.Add(go);
        Objects[name] = go;
        return go;
    }

    T Script<T>(GameObject go) where T : Component
    {
        var c = go.AddComponent<T>();
        Scripts.Add(c);
        return c;
    }

    // A UI object of the canvas, found or made by its name; the same name is the same object.
    public GameObject Ui(string name, GameObject parent = null)
    {
        // Aliases resolve first, so "getEggLayerSelectSkinWidget" and "selectSkinWidget" give the
        // same object.
        string real;
        if (Aliases.TryGetValue(name, out real))
            name = real;
        GameObject go;
        // An existing object is returned as it is, even when a different parent is passed in.
        if (Objects.TryGetValue(name, out go))
            return go;
        go = new GameObject(name);
        // Every UI object gets an Image, a Text and a Button, so Wire finds these components
        // without adding them.
        go.AddComponent<Image>().sprite = Blank(name);
        go.AddComponent<Text>();
        go.AddComponent<Button>();
        // The false argument keeps the object's local position rather than its world one.
        go.transform.SetParent((parent ?? canvas).transform, false);
        if (Array.IndexOf(StartInactive, name) >= 0)
            go.SetActive(false);
        var rect = (RectTransform)go.transform;
        // Left panels park at x -1000 and right panels at 1000; host "show" treats |x| < 1 as on
        // screen.
        if (Array.IndexOf(OffScreenLeft, name) >= 0)
            rect.anchoredPosition = new Vector2(-1000, 0);
        if (Array.IndexOf(OffScreenRight, name) >= 0)
            rect.anchoredPosition = new Vector2(1000, 0);
        Objects[name] = go;
        return go;
    }

    static Sprite Blank(string name)
    {
        // A 4 by 4 texture with a centred pivot. Naming the sprite lets host "get" print which
        // sprite an object shows.
        var sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static GameObject Prefab(string name, string tag = null, float radius = 0)
    {
        var go = Driver.NewPrefab(name);
        if (tag != null)
            go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Blank(name);
        // Only objects given a positive radius get a circle collider and a Rigidbody2D, with
        // gravityScale 0.
        if (radius > 0)
        {
            go.AddComponent<CircleCollider2D>().radius = radius;
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
        }
        return go;
    }

    void Create()
    {
        canvas = Root("Canvas");
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1);

        // The "MainCamera" tag is what Camera.main looks for, which host "show" reads.
        var camera = Root("Main Camera", "MainCamera");
        var cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);
        Script<ShakeCamera>(camera);

        // Settings and language first: the others read them when they start.
        var language = Root("LanguageManager");
        Script<LanguageManager>(language);
        Script<LanguageTextConfig>(language);
        Script<SkinConfig>(language);
        var config = Root("Config");
        var game = Script<GameConfig>(config);
        // Each GameConfig array here holds five entries; getFreeSkinTimeList holds four.
        game.capSpeed = new float[] { 0.05f, 0.055f, 0.06f, 0.065f, 0.07f };
        game.createCapInterval = new float[] { 1.2f, 1.1f, 1.0f, 0.9f, 0.8f };
        game.supplementNum = new int[] { 20, 40, 60, 80, 100 };
        game.dropCapNum = new int[] { 10, 20, 30, 40, 50 };
        game.propAProportion = new int[] { 5, 5, 6, 7, 8 };
        game.propBProportion = new int[] { 3, 4, 5, 6, 7 };
        game.createBombNum = new int[] { 3, 4, 5, 6, 7 };
        // Each column of the four proportion arrays sums to 100. For example, the first column is
        // 70 + 20 + 5 + 5 and the last is 30 + 30 + 20 + 20.
        game.oneCapProportion = new int[] { 70, 60, 50, 40, 30 };
        game.twoCapProportion = new int[] { 20, 25, 30, 30, 30 };
        game.threeCapProportion = new int[] { 5, 10, 10, 15, 20 };
        game.fourCapProportion = new int[] { 5, 5, 10, 15, 20 };
        game.getFreeSkinTimeList = new int[] { 5, 30, 60, 120 };
        Script<ShapeConfig>(config);
        var shapes = Script<MagnetShapeConfig>(config);
        // Makes 100 entries cycling 0, 1, 2, 0, 1, ...
        shapes.MagnetShapeConfigList = Enumerable.Range(0, 100).Select(i => i % 3).ToArray();
        var panels = Script<ResultADPanelConfig>(config);
        panels.logInPanel = new int[] { 50, 0, 0 };
        panels.sharePanel = new int[] { 0, 0, 0 };
        panels.shakeOneShakePanel = new int[] { 10, 30, 20 };
        panels.recommmendPanel = new int[] { 10, 20, 20 };
        panels.challengePanel = new int[] { 10, 20, 20 };
        panels.challengeNearbyPanel = new int[] { 5, 10, 10 };
        panels.onSalePanel = new int[] { 0, 0, 0 };
        panels.removeADPanel = new int[] { 5, 10, 10 };
        panels.evaluatePanel = new int[] { 5, 5, 10 };
        panels.littleMonsterPanel = new int[] { 5, 5, 10 };
        Script<LoadCSV>(config);
        Script<ShowFPS>(config);

        var managers = Root("GameManager");
        var gm = Script<GameManager>(managers);
        gm.firstLogInReward = new int[] { 1 };
        gm.firstChallengeReward = new int[] { 3 };
        gm.capsArray = Caps();
        gm.bomb = Bomb();
        // Makes one object per bomb at most: createBombNum.Max() is 7, giving progressBarEnergy0
        // to progressBarEnergy6.
        gm.progressBarEnergys = Many("progressBarEnergy", game.createBombNum.Max());
        gm.ChangeCameraSizeRenderCircle = Many("ChangeCameraSizeRenderCircle", 4);
        // Ten panels resultAdsPanel0 to resultAdsPanel9 at x 1000, the names that Panels adds, so
        // they count as off screen until slid to 0.
        Script<ActionController>(managers).resultAdsPanel = Many("resultAdsPanel", 10, 1000);
        // CAFunction's pauseBtn is not the pause button that ActionController slides in: EnterGame switches it off.
        Script<CAFunction>(managers).pauseBtn = Ui("CAFunction.pauseBtn");
        Script<ShowBtnsManager>(managers);
        Script<ShareManager>(managers);
        Script<ReviveManager>(managers);
        Script<IAPManager>(managers);
        Script<AdmobManager>(managers);
        var audio = Root("AudioManager");
        audio.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/BGM");
        audio.GetComponent<AudioSource>().loop = true;
        Script<AudioManager>(audio);

        // The magnet: RotateManager turns, caps stick to it.
        var magnet = Root("RotateManager", "Magnet");
        magnet.AddComponent<SpriteRenderer>();
        magnet.AddComponent<CircleCollider2D>().radius = 0.88f;
        // The box collider has zero size.
        magnet.AddComponent<BoxCollider2D>().size = new Vector2(0, 0);
        Script<Rotate>(magnet);
        // The magnet is also registered as "centerMagnet", so Wire gives fields of that name the
        // magnet.
        Objects["centerMagnet"] = magnet;
        var shadow = Root("centerMagnetShadow");
        shadow.AddComponent<SpriteRenderer>();

        Script<TouchHandle>(Ui("touchHandle"));
        Script<TimeCountManager>(Ui("TimeCountManager"));
        Script<ScaleAction>(Ui("freeMessage"));
        Script<EggMachineController>(Ui("getEggLayerMachine")).gameObject.AddComponent<Animator>();
        Script<MusicBtnManager>(Ui("musicBtn"));
        foreach (var name in new[] { "resultLayerBestScoreIcon", "resultLayerBestScoreFX", "resultLayerBestScoreFX1" })
            Ui(name).AddComponent<Animator>();

        var skins = Ui("SkinList");
        Script<SelectSkinTouchHandle>(skins);
        var skinManager = Script<SkinManager>(skins);
        var widget = Ui("selectSkinWidget");
        // Makes 100 skins under the widget, 84 apart on x: skin i sits at 84*i, so skin 99 is at
        // 8316.
        skinManager.skinList = new GameObject[100];
        skinManager.SkinImages = new Sprite[100];
        for (int i = 0; i < 100; i++)
        {
            skinManager.skinList[i] = Ui("skin" + i, widget);
            ((RectTransform)skinManager.skinList[i].transform).anchoredPosition = new Vector2(84 * i, 0);
            // The sprites use "Skin" with a capital S, so their names differ from the objects
            // "skin0" to "skin99".
            skinManager.SkinImages[i] = Blank("Skin" + i);
        }
        skinManager.LockSkinImages = new Sprite[] { Blank("LockCircle"), Blank("LockSquare"), Blank("LockDiamond") };
        skinManager.lockSkinDifferentHowToGet = new int[] { 1, 2, 3 };

        // Buttons: a press moves their face down and blocks the others for a moment.
        var start = Ui("startBtn");
        start.AddComponent<BtnTouchHandle>();
        var press = Script<BtnPress>(start);
        press.child = new GameObject[] { Ui("startBtn_Face", start) };
        press.posY = new float[] { 0 };
        press.blockOtherBtns = new GameObject[] { Ui("mainSelectSkinBtn"), Ui("mainSceneSettingBtn") };
        // The same object Ui returned above for blockOtherBtns.
        Ui("mainSceneSettingBtn").AddComponent<BtnTouchHandle>();
        Script<SettingLayerBtnPress>(Ui("mainSceneSettingBtn"));
        for (int i = 1; i <= 2; i++)
        {
            var download = Ui("Game" + i + "DownLoadBtn");
            download.AddComponent<ADDownLoadGameTouchHandle>();
            var downPress = Script<DownLoadBtnPress>(download);
            downPress.child = new GameObject[] { Ui("Game" + i + "DownLoadBtn_Face", download) };
            downPress.posY = new float[] { 0 };
        }

        // Runs last, so fields set above are non-null and Wire keeps them.
        foreach (var script in Scripts.ToArray())
            Wire(script);
    }

    /// <summary>
    /// Makes name0 to name(count-1), all at (x, 0).
    /// </summary>
    GameObject[] Many(string name, int count, float x = 0)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = Ui(name + i);
            ((RectTransform)list[i].transform).anchoredPosition = new Vector2(x, 0);
        }
        return list;
    }

    GameObject[] Caps()
    {
        // Makes seven cap prefabs, each named and tagged with its tag. They share a single
        // capEnergy, capHighLight and energyHighLight prefab.
        var tags = new[] { "Cap1", "Cap2", "Cap3", "Cap4", "Cap5", "CapCommon", "CapDead" };
        var energy = Prefab("capEnergy");
        var highLight = Prefab("capHighLight");
        var energyHighLight = Prefab("energyHighLight");
        // Registered by name so that Bomb, which Create calls after Caps, can reuse it. Called the
        // other way round, Bomb's lookup would throw KeyNotFoundException.
        Objects["energyHighLight"] = energyHighLight;
        var caps = new GameObject[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            var cap = Prefab(tags[i], tags[i], 0.27f);
            var eliminate = new GameObject("caps_Eliminate");
            eliminate.transform.SetParent(cap.transform, false);
            eliminate.SetActive(false);
            var manager = cap.AddComponent<CapsManager>();
            manager.caps_Eliminate = eliminate;
            manager.capEnergy = energy;
            manager.capHighLight = highLight;
            manager.energyHighLight = energyHighLight;
            caps[i] = cap;
        }
        return caps;
    }

    GameObject Bomb()
    {
        var bomb = Prefab("Bomb", "Bomb", 0.27f);
        bomb.AddComponent<Animator>();
        bomb.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/Eff_Bom");
        var manager = bomb.AddComponent<BombManager>();
        manager.capEnergy = Prefab("bombCapEnergy");
        manager.capHighLight = Prefab("bombCapHighLight");
        manager.energyHighLight = Objects["energyHighLight"];
        return bomb;
    }

    // Fills every public object field that the scene left empty with the scene object of that name.
    void Wire(Component script)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var type = field.FieldType;
            var value = field.GetValue(script);
            // A UnityEngine.Object that compares equal to null through the engine's overloaded ==
            // also counts as empty.
            if (value != null && !(value is UnityEngine.Object o && o == null))
                continue;
            GameObject shared;
            string name;
            if (type == typeof(GameObject))
                field.SetValue(script, Objects.TryGetValue(Aliases.TryGetValue(field.Name, out name) ? name : field.Name, out shared) ? shared : Ui(field.Name));
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(script, Ui(field.Name).GetComponent(type) ?? Ui(field.Name).AddComponent(type));
            else if (type == typeof(Sprite))
                field.SetValue(script, Blank(field.Name));
            else if (type == typeof(GameObject[]))
                field.SetValue(script, new GameObject[0]);
        }
    }

    void Activate()
    {
        foreach (var go in roots)
            go.SetActive(true);
    }

    /// <summary>
    /// Returns the first recorded script of type T, or null if there is none.
    /// </summary>
    public T Get<T>() where T : Component
    {
        return Scripts.OfType<T>().FirstOrDefault();
    }

    public GameObject Find(string name)
    {
        GameObject go;
        // Names not in the map are passed to Driver.FindAny, which covers objects made at run
        // time.
        return Objects.TryGetValue(name, out go) ? go : Driver.FindAny(name);
    }
}
