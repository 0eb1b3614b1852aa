// The start: it does the engine's part for the game's scripts and no more. It makes each scene's
// objects and sets their fields as the scene files would, runs the frames, turns typed button names
// into clicks and shows the screen as text. Commands, one a line: a button's name, "wait N"
// (seconds of play), "drive" (into the level's end point), "drop" (one item off the truck).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Every clickable object, from Page and the level list. It is never cleared, so buttons of
    /// earlier scenes stay in it; the `b &amp;&amp;` checks in Press and Button skip them because a
    /// destroyed object counts as false.
    /// </summary>
    static readonly List<GameObject> Buttons = new List<GameObject>();
    /// <summary>
    /// Objects whose names PrintScreen lists under "Shown:" while they are visible, such as truck
    /// models, stars, wheel and pedals.
    /// </summary>
    static readonly List<GameObject> Models = new List<GameObject>();

    public static void Main(string[] args)
    {
        // The first argument names the starting scene; without one the level list comes first.
        Start(args.Length > 0 ? args[0] : "Levelselection");
        PrintScreen();
        // Reads commands until the input ends, printing the screen once at start and again after
        // each command.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim() == "")
                continue;
            Console.WriteLine("> " + line.Trim());
            Command(line.Trim());
            PrintScreen();
        }
    }

    /// <summary>
    /// Makes what the game's first scene leaves alive across scenes, registers the scene builders
    /// and loads the first scene.
    /// </summary>
    public static void Start(string firstScene)
    {
        var soundsObject = new GameObject("Sounds");
        var sounds = soundsObject.AddComponent<SoundsHandler>();
        // Set reaches these two fields by name even though they are private.
        Set(sounds, "_BGSoundsource", soundsObject.AddComponent<AudioSource>());
        Set(sounds, "_EffectsSoundssource", soundsObject.AddComponent<AudioSource>());
        // GetFields() with no flags returns public fields only. Each public AudioClip field gets a
        // clip named after the field, and each AudioClip[] field a one-clip array, so every played
        // sound prints a name.
        foreach (var field in typeof(SoundsHandler).GetFields())
        {
            var clip = new AudioClip { name = field.Name };
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(sounds, clip);
            else if (field.FieldType == typeof(AudioClip[]))
                field.SetValue(sounds, new[] { clip });
        }

        // Levels 2 and 4 get the rate prompt and levels 3 and 4 the share prompt. Its Awake runs
        // at the first frame and marks it kept, so it outlives scene loads.
        var ads = new GameObject("Ads").AddComponent<AdsManager>();
        ads.rateLevels.AddRange(new[] { 2, 4 });
        ads.shareLevels.AddRange(new[] { 3, 4 });
        ads.rateMessage = "Enjoying the deliveries? Rate us!";
        ads.shareMessage = "Tell your friends about the game!";

        // Frame calls the builder for a scene's name when a load takes effect; a name missing from
        // this table throws KeyNotFoundException there.
        Engine.Scenes["Levelselection"] = BuildLevelSelection;
        Engine.Scenes["Gameplay"] = BuildGameplay;
        Engine.Scenes["LoadingScene"] = () => new GameObject("Loading").AddComponent<LoadingScene_Script>();
        Engine.Scenes["Menu_Scene"] = () => { };
        // This only marks the scene as pending. Run's first frame builds it at the frame's end,
        // and Run goes on while any new behaviour is unstarted.
        SceneManager.LoadScene(firstScene);
        Engine.Run();
    }

    /// <summary>
    /// One command, as a player's tap, then the frames until nothing is pending.
    /// </summary>
    public static void Command(string line)
    {
        // The line is trimmed and not empty, so words[0] exists. Words are case-sensitive: "Wait
        // 2" is taken as a button name.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var truck = Playercontroller_Script.Instance;
        if (words[0] == "wait")
        {
            // The number is read in invariant format, so "wait 2.5" runs at least 75 frames of
            // 1/30 s.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        // Drive and drop need a truck whose Rigidbody is not kinematic. OnPause and OnRigidbodyOff
        // make it kinematic, and no truck exists outside Gameplay.
        if (words[0] != "drive" && words[0] != "drop")
            Press(words[0]);
        else if (!truck || truck.GetComponent<Rigidbody>().isKinematic)
            Console.WriteLine("No truck can move now");
        else if (words[0] == "drive")
        {
            var level = LevelManager_Script.Instance;
            // LevelNo is 1-based, so level 3's data is _Levels[2].
            var end = level._Levels[level.LevelNo - 1].GetComponent<LevelData_Script>()._Endpoint;
            // On level 2 the truck goes to (20, 0, 700). OnTruckArrived then acts only if the
            // collider's object is the level's end point and the state is GamePlay.
            truck.transform.position = end.transform.position;
            truck.gameObject.SendMessage("OnTriggerEnter", end.GetComponent<Collider>());
        }
        else
        {
            // The load left active by LoadGameData is the level's goods, parented to the truck;
            // goods value 0 has no items.
            var load = GameplayHandler.Instance._Goods.First(g => g.activeSelf).transform;
            if (load.childCount == 0)
                Console.WriteLine("No goods on the truck");
            else
            {
                var item = load.GetChild(0);
                // OnTriggerExit must come before unparenting, because OnGoodsLeftTruck counts an
                // item lost only while its parent is the loaded goods. Unparenting then removes it
                // from childCount, so the next drop takes another item. With 5 items and one
                // dropped, (5 - 1) * 100 / 5 = 80%.
                truck.gameObject.SendMessage("OnTriggerExit", item.GetComponent<Collider>());
                item.parent = null;
            }
        }
        // Goes on until any coroutine or Invoke the command started has ended and any scene load
        // has taken effect.
        Engine.Run();
    }

    static void Press(string name)
    {
        // Buttons on hidden pages are not active in hierarchy, so a shared name such as "back"
        // reaches the page now shown. If several visible buttons share the name, the earliest made
        // wins.
        var button = Buttons.FirstOrDefault(b => b && b.activeInHierarchy && b.name == name);
        if (button == null)
            Console.WriteLine(name + " is not on screen");
        else if (button.GetComponent<LevelButton_Script>())
            button.GetComponent<LevelButton_Script>().OnClick();
        else if (UpgradeHandler_Script.Instace && (name == "next" || name == "previous" || name == "buy"))
            UpgradeHandler_Script.Instace.OnButtonClick(name);
        else if (LevelSelectionHandler_Script.Instance)
            LevelSelectionHandler_Script.Instance.OnButtonCLick(name);
        else
            InGameUIHandler_Script.Instance.OnButtonClick(name);
    }

    public static void PrintScreen()
    {
        Console.WriteLine($"== {Engine.SceneName} | state {StaticVariable.mGameState} | coins {StaticVariable.iTotalCoins} | unlocked level {StaticVariable.iUnlockedLevel}");
        if (Engine.SceneName == "Menu_Scene")
            Console.WriteLine("The main menu is not part of this code.");
        // Only objects visible through all their parents count. The lists keep creation order.
        var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine("Buttons: " + string.Join(" ", shown.Where(Buttons.Contains).Select(Describe)));
        Console.WriteLine("Shown: " + string.Join(" ", shown.Where(Models.Contains).Select(o => o.name)));
        // Each visible Text is printed under its parent's name, as in "WonPanel/coins: 150".
        foreach (var o in shown.Where(o => o.GetComponent<Text>()))
            Console.WriteLine($"  {o.transform.parent?.name}/{o.name}: {o.GetComponent<Text>().text}");
        if (ScrollContentHandler._instance && ScrollContentHandler._instance.gameObject.activeInHierarchy)
            Console.WriteLine("Level list scrolled to " + ScrollContentHandler._instance._contentRect.anchoredPosition);
        var truck = Playercontroller_Script.Instance;
        if (truck)
        {
            var load = GameplayHandler.Instance._Goods.First(g => g.activeSelf);
            // A truck exists only in Gameplay, so the Road object is there too.
            var road = Engine.Objects.First(o => o.name == "Road").GetComponent<Renderer>();
            Console.WriteLine($"Level {LevelManager_Script.Instance.LevelNo}: {truck.name}{(truck.GetComponent<Rigidbody>().isKinematic ? " (frozen)" : "")} carrying {load.name} ({load.transform.childCount} items); road offset {road.material.mainTextureOffset}");
        }
    }

    static string Describe(GameObject button)
    {
        var image = button.GetComponent<Image>();
        float scale = button.transform.localScale.x;
        // A level button with sprite "locked" and x scale 1.1 gives "level3[locked]x1.1". A scale
        // of 1 adds nothing, and only the x scale is read.
        return button.name + (image && image.sprite ? "[" + image.sprite.name + "]" : "") + (scale != 1 ? "x" + scale.ToString("0.##", CultureInfo.InvariantCulture) : "");
    }

    #region Levelselection
    /// <summary>
    /// Fields are set after AddComponent because Awake and OnEnable run only at the next frame,
    /// once the whole builder has finished.
    /// </summary>
    static void BuildLevelSelection()
    {
        var menu = Obj("Menu");
        var handler = menu.AddComponent<LevelSelectionHandler_Script>();
        // The menu's StoreTextHandler takes the unlock price labels. A second one, on the shop
        // page with isShop set, takes the pack labels.
        var prices = menu.AddComponent<StoreTextHandler>();
        prices.isStore = true;
        handler._locked = new Sprite { name = "locked" };
        handler.Unlocked = new Sprite { name = "unlocked" };

        handler.LevelSelctionPage = Page(menu, "LevelPage", "back", "shop", "watch", "moregames", "unlockalllevels");
        // Button returns the newest button of that name, so it is called right after the Page that
        // made it.
        handler.btn_UnlockAllLevels = Button("unlockalllevels");
        prices.txt_UnlockLevels_Cost = Label(handler.btn_UnlockAllLevels, "price");
        var view = Obj("ScrollView", handler.LevelSelctionPage);
        var scroll = view.AddComponent<ScrollContentHandler>();
        scroll._scrRect = view.AddComponent<ScrollRect>();
        // The RectTransform replaces the plain Transform, so it is added before the parent is set;
        // a parent set earlier would be lost.
        var content = new GameObject("Content").AddComponent<RectTransform>();
        content.parent = view.transform;
        scroll._scrRect.content = scroll._contentRect = content;
        handler._ScrollView = view;
        scroll.mg_Levelobj = new GameObject[StaticVariable.miTotalLevels];
        for (int i = 1; i <= StaticVariable.miTotalLevels; i++)
        {
            var level = Obj("level" + i, content.gameObject);
            Buttons.Add(level);
            // Levels lie 300 units apart along x: level 1 at 0, level 4 at 900.
            level.transform.localPosition = new Vector3(300 * (i - 1), 0, 0);
            var levelButton = level.AddComponent<LevelButton_Script>();
            levelButton.LevelImage = level.AddComponent<Image>();
            levelButton.miLevelNo = i;
            levelButton.txt_levelNo = Label(level, "label");
            Obj("unlockedmark", level).AddComponent<Image>();
            scroll.mg_Levelobj[i - 1] = level;
        }

        handler.TruckSelectionPage = Page(menu, "TruckPage", "back", "shop", "watch", "moregames", "unlockalltrucks", "freecash", "previous", "next", "buy", "play");
        handler.btn_UnlockAllUpgrades = Button("unlockalltrucks");
        prices.txt_UnlockUpgrades_Cost = Label(handler.btn_UnlockAllUpgrades, "price");
        var trucks = handler.TruckSelectionPage.AddComponent<UpgradeHandler_Script>();
        // In order, truck number n is _Trucks[n - 1]. With five trucks, "next" from 5 gives 5 % 5
        // + 1 = 1, and "previous" from 1 gives (1 + 5 - 2) % 5 + 1 = 5.
        trucks._Trucks = Enumerable.Range(1, 5).Select(i => Model(Obj("truck" + i, handler.TruckSelectionPage))).ToArray();
        trucks.txt_TotalCoins = Label(handler.TruckSelectionPage, "coins");
        trucks.txt_TruckCost = Label(handler.TruckSelectionPage, "price");
        trucks.btn_Play = Button("play");
        trucks.btn_Buy = Button("buy");

        handler.ShopePage = Page(menu, "ShopPage", "back", "pack1", "pack2", "pack3", "pack4", "pack5", "moregames", "watch");
        var shop = handler.ShopePage.AddComponent<StoreTextHandler>();
        shop.isShop = true;
        for (int i = 1; i <= 5; i++)
        {
            // The field names are built per pack, as txt_Shop3_cost and txt_Shop3_coin; both
            // labels hang on the same pack button.
            Set(shop, $"txt_Shop{i}_cost", Label(Button("pack" + i), "price"));
            Set(shop, $"txt_Shop{i}_coin", Label(Button("pack" + i), "coins"));
        }
        prices.txt_UnlockAll_Cost = Label(handler.ShopePage, "unlockallprice");

        handler.FreeCashPage = Page(menu, "FreeCashPage", "back", "close", "watch", "moregames", "youtube", "facebook", "twitter", "insta");
        handler._Youtubebtn = Button("youtube");
        handler._Facebookbtn = Button("facebook");
        handler._Twitterbtn = Button("twitter");
        handler._InstaGrambtn = Button("insta");
    }
    #endregion

    #region Gameplay
    static void BuildGameplay()
    {
        var gameplay = Obj("Gameplay").AddComponent<GameplayHandler>();
        // The Gameplay object is made first because Wake goes in creation order. GameplayHandler's
        // Awake hides all trucks and shows the selected one before any truck's OnEnable, so
        // Instance becomes the selected truck's script.
        gameplay._Trucks = Enumerable.Range(1, 5).Select(i =>
        {
            var truck = Obj("truck" + i);
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<Collider>();
            truck.AddComponent<Playercontroller_Script>();
            return truck;
        }).ToArray();
        // Enum.GetNames lists names in value order, so the index is the goods value. Value 0 gets
        // an empty load; each other value gets five items with colliders.
        gameplay._Goods = Enum.GetNames(typeof(LevelData_Script.eGoodsType)).Select((goods, type) =>
        {
            var load = Obj("goods_" + goods.ToLower());
            for (int n = 1; type > 0 && n <= 5; n++)
                Obj(goods.ToLower() + n, load).AddComponent<Collider>();
            return load;
        }).ToArray();

        var levels = Obj("Levels").AddComponent<LevelManager_Script>();
        levels._Levels = new List<GameObject>();
        for (int i = 1; i <= StaticVariable.miTotalLevels; i++)
        {
            var data = Obj("level" + i).AddComponent<LevelData_Script>();
            // Level 1 gets 60 s, a 53% goal and goods 1. Level 6 gets 110 s, 68% and goods 0,
            // which carries nothing and so counts as 100% delivered.
            data.TotalGameplayTime = 50 + 10 * i;
            data.WinPersentage = 50 + 3 * i;
            data.MyGoods = (LevelData_Script.eGoodsType)(i % 6);
            data._StartPoint = Obj("start", data.gameObject);
            data._StartPoint.transform.localPosition = new Vector3(10 * i, 0, 0);
            data._Endpoint = Obj("end", data.gameObject);
            // The end point lies 500 + 100i ahead of the start on z: level 2 runs from (20, 0, 0)
            // to (20, 0, 700).
            data._Endpoint.transform.localPosition = new Vector3(10 * i, 0, 500 + 100 * i);
            data._Endpoint.AddComponent<Collider>();
            levels._Levels.Add(data.gameObject);
        }

        var ui = Obj("UI");
        var hud = Page(ui, "HUD", "pause");
        // Page hides what it makes, so the HUD is switched on here as the one page shown at start.
        hud.SetActive(true);
        var panels = ui.AddComponent<InGameUIHandler_Script>();
        panels._HUD = hud;
        panels.mtGameTimer = Label(hud, "timer");
        var controls = Obj("Controls", hud).AddComponent<RCC_MobileButtons>();
        controls._SteeringWheel = Model(Obj("steeringwheel", controls.gameObject));
        controls._Buttons = Model(Obj("pedals", controls.gameObject));
        panels.RccMobilebtn = controls.gameObject;

        panels._GamePause = Page(ui, "PausePanel", "resume", "retry", "home", "steering", "button", "sound", "moregames", "watch");
        panels.imsteering = Button("steering");
        panels.imbutton = Button("button");
        // The sound button gets an Image whose sprite name, soundon or soundoff, Describe shows.
        panels.SoundBtn = Button("sound").AddComponent<Image>();
        panels.SoundOn = new Sprite { name = "soundon" };
        panels.SoundOff = new Sprite { name = "soundoff" };

        panels._ResumeVideo = Page(ui, "ResumePanel", "watch", "cancel");

        panels._LevelCompleted = Page(ui, "WonPanel", "home", "retry", "next", "multiplier", "like", "share", "moregames", "watch");
        panels._2XButton = Button("multiplier");
        panels.LevelTime = Label(panels._LevelCompleted, "time");
        panels.Rewards = Label(panels._LevelCompleted, "coins");
        panels.Star = Enumerable.Range(1, 3).Select(i => Model(Obj("star" + i, panels._LevelCompleted))).ToArray();

        panels._LevelFailed = Page(ui, "FailedPanel", "home", "retry", "unlocklevels", "moregames", "watch");
        panels._unlockallButon = Button("unlocklevels");
        panels.failedLevelTime = Label(panels._LevelFailed, "time");
        panels.failedRewards = Label(panels._LevelFailed, "coins");

        panels._Rate = Page(ui, "RatePanel", "rate", "close");
        panels.txt_rateDes = Label(panels._Rate, "message");
        panels._Share = Page(ui, "SharePanel", "share", "close");
        panels.txt_shareDes = Label(panels._Share, "message");

        var road = Obj("Road");
        road.AddComponent<Renderer>();
        road.AddComponent<MaterialOffsetChange>().Yaxis = true;
    }
    #endregion

    #region Helpers
    static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // With no parent the object is a root, which the next scene load destroys unless it is
        // kept.
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Model(GameObject go)
    {
        Models.Add(go);
        return go;
    }

    static Text Label(GameObject parent, string name) => Obj(name, parent).AddComponent<Text>();

    // The newest button of that name.
    static GameObject Button(string name) => Buttons.Last(b => b && b.name == name);

    /// <summary>
    /// A page, hidden at first, whose entry animation scales in its buttons.
    /// </summary>
    static GameObject Page(GameObject parent, string name, params string[] buttons)
    {
        var page = Obj(name, parent);
        // The page is hidden before its buttons are made, so they start inactive in hierarchy. The
        // same array goes to the animation and to Buttons.
        page.SetActive(false);
        page.AddComponent<MenuPageAnimation_Script>().AnimationButton = buttons.Select(b => Obj(b, page)).ToArray();
        Buttons.AddRange(page.GetComponent<MenuPageAnimation_Script>().AnimationButton);
        return page;
    }

    // Sets a field as the scene file would, private ones too.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    #endregion
}
