// The scenes, built as the Unity scenes hold them: the objects the scripts look up by name, the
// fields the inspector sets, and the DF buttons bound to their handlers. Art is a blank
// placeholder: textures and sprites carry only a name.
using System;
using com.evrotra.amazon.email;
using com.evrotra.appwarp.user;
using UnityEngine;

/// <summary>
/// Each builder below creates one scene's objects; Host.Start calls Register before Engine.Load, so
/// a scene name given to Host.Start or the load command must match a name registered here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start calls this on every start, right after Engine.Reset, pairing each scene name with
    /// the method that builds that scene.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Menu", Menu);
        Engine.Register("Loading", Loading);
        Engine.Register("ShowR", ShowR);
        Engine.Register("Shop", Shop);
        Engine.Register("Achievement", Achievement);
        Engine.Register("Leaderboard", Leaderboard);
        Engine.Register("Bonus", Bonus);
        Engine.Register("Account", Account);
        Engine.Register("GiftCode", GiftCode);
        // The lowercase spelling has to match the "gameplay" entry in Menu's button list, which
        // becomes that button's levelToLoad.
        Engine.Register("gameplay", Gameplay);
    }

    /// <summary>
    /// With a parent, the new object sits under parent's transform, so Host.Screen lists it as
    /// Parent/name and Host.Find can reach it as "Parent/name"; without one it is top-level and
    /// matched by its bare name.
    /// </summary>
    private static GameObject Obj(string name, Component parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Every call makes a fresh object through Obj, so each T gets an object of its own; components
    /// meant to share an object are added to its gameObject afterwards, as Menu does with
    /// UserManager.
    /// </summary>
    private static T Add<T>(string name, Component parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    private static dfLabel Label(string name, string text, Component parent = null)
    {
        dfLabel label = Add<dfLabel>(name, parent);
        label.Text = text;
        return label;
    }

    /// <summary>
    /// With active false the object is switched off right after creation, and Host.Find and
    /// Host.Screen skip it until something calls SetActive(true); the Shop previews are built this
    /// way.
    /// </summary>
    private static dfSprite Sprite(string name, string sprite, Component parent = null, bool active = true)
    {
        dfSprite s = Add<dfSprite>(name, parent);
        s.SpriteName = sprite;
        s.gameObject.SetActive(active);
        return s;
    }

    /// <summary>A DF button; onClick is the scene's event binding to its Click.</summary>
    private static dfButton Button(string name, string text, Component parent = null, Action onClick = null)
    {
        dfButton button = Add<dfButton>(name, parent);
        button.Text = text;
        // The handler drops the control and event arguments and calls onClick with none; a button
        // built without onClick gets no handler here.
        if (onClick != null) button.Click += (control, args) => onClick();
        return button;
    }

    /// <summary>
    /// The name is what Host.Screen prints as texture= for a GUITexture, so these names are what
    /// the printed screen shows.
    /// </summary>
    private static Texture2D Tex(string name) => new Texture2D(name);

    /// <summary>The camera that plays the click sound, the banner ad, the dim overlay "nen".</summary>
    private static void Common()
    {
        // SoundClick carries RequireComponent(AudioSource), and its play_click fetches that
        // AudioSource with GetComponent to play this clip.
        Add<SoundClick>("UI Camera").click = new AudioClip { name = "click" };
        Add<AdmobControl>("Admob");
        Sprite("nen", "nen");
    }

    private static void Menu()
    {
        Common();
        Sprite("Bg_setting", "bg_setting").RelativePosition = new Vector3(-572, 109, 0);
        Sprite("Bg_info", "bg_info").RelativePosition = new Vector3(-572, 109, 0);
        // The quit view's fields are filled before it is deactivated; because Host.Find and
        // Host.Screen check activeInHierarchy, its children No and Yes stay unreachable until the
        // QuitMenu object is made active again.
        QuitView quit = Add<QuitView>("QuitMenu");
        quit.khungPause = Tex("khung_pause");
        quit.banner = new[] { Tex("banner1"), Tex("banner2"), Tex("banner3"), Tex("banner4") };
        quit.myFont = new Font();
        quit.gameObject.SetActive(false);
        BackScrip back = Add<BackScrip>("Back");
        back.menu = quit.gameObject;
        // hideQuitMenu is bound as a method group, so the No button calls it on this particular
        // BackScrip, whose menu field is the quit view.
        Button("No", "No", quit, back.hideQuitMenu);
        // Yes calls Application.Quit directly, with no step of its own in between.
        Button("Yes", "Yes", quit, Application.Quit);
        Obj("LoadInfo").AddComponent<LoadInfo>();
        MenuController online = Add<MenuController>("MenuController");
        // UserManager goes on the controller's own object, and its emailController is looked up
        // with GetComponent on that same object right after UserManager is added.
        online.userManager = online.gameObject.AddComponent<UserManager>();
        online.userManager.emailController = online.GetComponent<EmailController>();
        // These four strings are what MenuController.Start passes, in this order, to
        // userManager.initUserManager before calling AppwarpLeaderboard.init.
        online.appWarpApiKey = "MOTORACE_APP42_API_KEY";
        online.appWarpSecretKey = "MOTORACE_APP42_SECRET_KEY";
        online.awsAccessKey = "MOTORACE_ACCESS_KEY";
        online.awsSecretKey = "MOTORACE_SECRET_KEY";
        // Each name is both the button's object name and its levelToLoad; "Quit" is the only one
        // not registered as a scene and the only one with quitButton set.
        foreach (string level in new[] { "ShowR", "Shop", "Achievement", "Leaderboard", "Bonus", "gameplay", "Quit" })
        {
            MainMenuBtns button = Add<MainMenuBtns>(level);
            // The GUITexture and normalTexture hold the same texture, so for Shop the screen shows
            // texture=btn_Shop, while rollOverTexture is named btn_Shop_over.
            button.gameObject.AddComponent<GUITexture>().texture = button.normalTexture = Tex("btn_" + level);
            button.rollOverTexture = Tex("btn_" + level + "_over");
            button.levelToLoad = level;
            button.quitButton = level == "Quit";
        }
        Obj("Resize").AddComponent<Resize>();
    }

    private static void Loading()
    {
        Loading loading = Add<Loading>("Loading");
        // The Loading object also carries a dfSprite, so Host.Screen lists it as a DF control with
        // sprite=loading.
        loading.gameObject.AddComponent<dfSprite>().SpriteName = "loading";
        // tipObject is the TipBox sprite's object, and the empty Tip label is created as its
        // child, reachable as "TipBox/Tip".
        loading.tipObject = Sprite("TipBox", "tip_box").gameObject;
        Label("Tip", string.Empty, loading.tipObject.transform);
    }

    private static void ShowR()
    {
        Common();
        InfoMotor info = Add<InfoMotor>("InfoMotor");
        // The three stat sprites start on sprite name 1 as children of InfoMotor, and none of them
        // is assigned to an InfoMotor field here.
        Sprite("InfoHp", "1", info);
        Sprite("InfoNitro", "1", info);
        Sprite("InfoSpeed", "1", info);
        // Only the GameObjects of these buttons, labels and the lock sprite are stored, not their
        // DF components.
        info.btBuy1 = Button("BuyCoin", "Buy", info).gameObject;
        info.btBuy2 = Button("BuyCash", "Buy", info).gameObject;
        info.lbCoin = Label("PriceCoin", string.Empty, info).gameObject;
        info.lbMoney = Label("PriceCash", string.Empty, info).gameObject;
        info.Lock = Sprite("Lock", "lock", info).gameObject;
        Add<dfPanel>("ItemIAB");
        Add<Camera>("Camera2").depth = 1;
        // C# evaluates the assignment's target first, so the Back object is created before the
        // Showroom sprite that becomes its show.
        Add<BackScrip>("Back").show = Sprite("Showroom", "showroom").gameObject;
    }

    private static void Shop()
    {
        Common();
        Add<dfPanel>("ItemIAB");
        Label("Sovang", string.Empty);
        Label("Sotien", string.Empty);
        dfTabstrip tabs = Add<dfTabstrip>("Tabs");
        ShopShowItem models = tabs.gameObject.AddComponent<ShopShowItem>();
        // Model gives an active, top-level sprite whose object name and sprite name are the same,
        // and returns its GameObject.
        GameObject Model(string name) => Sprite(name, name).gameObject;
        models.axe = Model("axe"); models.gay = Model("gay"); models.kiem = Model("kiem"); models.bua = Model("bua");
        models.sung1 = Model("sung1"); models.sung2 = Model("sung2"); models.sung3 = Model("sung3"); models.sung4 = Model("sung4");
        models.set = Model("set");
        string[] tabNames = { "TabCold", "TabHot", "TabItems" };
        for (int i = 0; i < tabNames.Length; i++)
        {
            // Copying i into index gives each lambda its own value (0, 1, 2); capturing i itself
            // would leave every tab button selecting 3. The button text drops the three-letter
            // prefix, so TabCold shows Cold.
            int index = i;
            Button(tabNames[i], tabNames[i].Substring(3), tabs, () => tabs.SelectedIndex = index);
        }

        dfPanel detail = Add<dfPanel>("Detail");
        dfPanel item = Add<dfPanel>("ItemShow", detail);
        Label("Tenvp", string.Empty, item);
        dfButton gold = Button("BuyGold", "Buy", item);
        // The price labels are children of their buy buttons, so they can be reached as
        // "BuyGold/GiavangShow" and "BuyCash/GiatienShow".
        Label("GiavangShow", string.Empty, gold);
        dfButton cash = Button("BuyCash", "Buy", item);
        Label("GiatienShow", string.Empty, cash);
        dfSprite equip = Sprite("Equip", "nut_equip", item);
        dfSprite setlanh = Sprite("SetLanh", "set_lanh", detail);
        dfSprite setnong = Sprite("SetNong", "set_nong", detail);
        // Gives a ButtonShowShop all seven shared detail objects; the Close button and each of the
        // eight Show buttons get the same references.
        void Detail(ButtonShowShop b)
        {
            b.item = item.gameObject; b.nen = detail.gameObject;
            b.muavang = gold.gameObject; b.muatien = cash.gameObject; b.equip = equip.gameObject;
            b.setlanh = setlanh.gameObject; b.setnong = setnong.gameObject;
        }
        Detail(Button("Close", "Close", detail).gameObject.AddComponent<ButtonShowShop>());

        string[] previews = { "BigTick", "BigAxe", "BigHerm", "BigSword", "BigGun1", "BigGun2", "BigGun3", "BigGun4" };
        for (int i = 0; i < previews.Length; i++)
        {
            // Each preview starts inactive and is declared inside the loop, so every handler
            // captures its own preview.
            GameObject preview = Sprite(previews[i], previews[i], null, false).gameObject;
            // The handler activates the preview only while ShopShowItem.hien is true, so with hien
            // false a click leaves it hidden; numbering starts at 1, so i 0 gives Show1 for
            // BigTick and i 7 gives Show8 for BigGun4.
            Detail(Button("Show" + (i + 1), string.Empty, null, () => { if (ShopShowItem.hien) preview.SetActive(true); }).gameObject.AddComponent<ButtonShowShop>());
        }
        Obj("Back").AddComponent<BackScrip>();
    }

    private static void Achievement()
    {
        Common();
        Add<dfPanel>("ItemIAB");
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        Label("sovang", string.Empty).gameObject.AddComponent<CoinLabelScrip>();
        // Seven rows of types 1 to 7; row type t sits at y 60*t, so Row3 is at y 180.
        for (int type = 1; type <= 7; type++)
        {
            dfPanel row = Add<dfPanel>("Row" + type);
            row.RelativePosition = new Vector3(20, 60 * type, 0);
            row.gameObject.AddComponent<AchievementScrip>().type = type;
            // Every row has children with the same names, so a command needs "Row3/Get" rather
            // than "Get", which matches the first active Get of any row.
            Label("Name", string.Empty, row);
            Label("info", string.Empty, row);
            Label("chitieu", string.Empty, row);
            Sprite("tiendo", "bar", row);
            Sprite("iconCoin", "coin", row);
            dfButton get = Button("Get", string.Empty, row);
            get.RelativePosition = new Vector3(600, 10, 0);
            get.gameObject.AddComponent<AchiButtonGet>();
        }
        Obj("Back").AddComponent<BackScrip>();
    }

    private static void Leaderboard()
    {
        AppwarpLeaderboard board = Add<AppwarpLeaderboard>("Leaderboard");
        board.leaderboardTitle = Label("Title", string.Empty, board);
        board.waitingLabel = Label("Waiting", string.Empty, board);
        // The array holds ten rows, with index i holding Row(i+1), each with Rank, Name and Score
        // labels as children.
        board.leaderboardRow = new LeaderboardRow[10];
        for (int i = 0; i < 10; i++)
        {
            LeaderboardRow row = board.leaderboardRow[i] = Add<LeaderboardRow>("Row" + (i + 1), board);
            row.userRank = Label("Rank", string.Empty, row);
            row.userName = Label("Name", string.Empty, row);
            row.userScore = Label("Score", string.Empty, row);
        }
        board.yourRank = Label("YourRank", string.Empty);
        board.yourScore = Label("YourScore", string.Empty);
        board.moneyLabel = Label("Money", string.Empty);
        board.cashLabel = Label("Cash", string.Empty);
        // Leave creates the shared navigation buttons and returns the hidden purchase panel, which
        // becomes iabPanel.
        board.iabPanel = Leave(board.backOnClick, board.achievementOnClick, board.nextOnClick, board.buyCash);
        Button("PrevBoard", "<", null, board.prevLeaderboardOnClick);
        Button("NextBoard", ">", null, board.nextLeaderboardOnClick);
    }

    private static void Bonus()
    {
        DailyGiftMenu menu = Add<DailyGiftMenu>("Bonus");
        // GiftCodeController goes on the menu's own object; its static checkGiftCodeURL has
        // already been pointed at the local server by Host.Start before any scene loads.
        menu.giftCodeController = menu.gameObject.AddComponent<GiftCodeController>();
        menu.bonusTabPanel = Add<dfTabContainer>("BonusTabs");
        // The array order follows the three handlers: daily gift, gift code, free coin.
        menu.bonusTabButton = new[]
        {
            Button("TabDaily", "Daily gift", null, menu.dailyGiftOnClick),
            Button("TabGiftCode", "Gift code", null, menu.giftCodeOnClick),
            Button("TabFreeCoin", "Free coin", null, menu.freeCoinOnClick),
        };
        menu.dailyGiftTabPanel = Add<dfTabContainer>("DayTabs");
        // PrevDay, NextDay, Claim and Claimed are children of DayTabs, so Host.Screen prints them
        // as DayTabs/....
        Button("PrevDay", "<", menu.dailyGiftTabPanel, menu.prevDailyGiftOnClick);
        Button("NextDay", ">", menu.dailyGiftTabPanel, menu.nextDailyGiftOnClick);
        menu.dailyGiftClaim = Button("Claim", "Claim", menu.dailyGiftTabPanel, menu.claimOnClick);
        menu.labelClaimed = Label("Claimed", "Claimed", menu.dailyGiftTabPanel);
        // The code box is a child of BonusTabs; "type GiftCodeText ABC" sets its Text to ABC, and
        // a later "click Confirm" runs confirmGiftCodeOnClick.
        menu.giftCodeText = Add<dfTextbox>("GiftCodeText", menu.bonusTabPanel);
        Button("Confirm", "OK", menu.bonusTabPanel, menu.confirmGiftCodeOnClick);
        menu.giftcodeNotice = Label("GiftCodeNotice", string.Empty, menu.bonusTabPanel);
        Button("Tapjoy", "Tapjoy", menu.bonusTabPanel, menu.tapjoyOnClick);
        Button("Vungle", "Vungle", menu.bonusTabPanel, menu.vungleOnClick);
        menu.moneyLabel = Label("Money", string.Empty);
        menu.cashLabel = Label("Cash", string.Empty);
        menu.iabPanel = Leave(menu.backOnClick, menu.achievementOnClick, menu.nextOnClick, menu.buyCash);
    }

    /// <summary>The back, achievement, next and buy-cash buttons; gives the purchase panel, hidden.</summary>
    private static GameObject Leave(Action back, Action achievement, Action next, Action buyCash)
    {
        // All five objects are top-level, so they are found by bare name; BuyCash shows + as its
        // text.
        Button("Back", "Back", null, back);
        Button("AchievementBtn", "Achievement", null, achievement);
        Button("Next", "Next", null, next);
        Button("BuyCash", "+", null, buyCash);
        GameObject purchase = Add<dfPanel>("IABPanel").gameObject;
        // The panel is deactivated before it is returned, so the scene's iabPanel starts switched
        // off.
        purchase.SetActive(false);
        return purchase;
    }

    private static void Account()
    {
        ExampleUserManager example = Add<ExampleUserManager>("Account");
        // Same wiring as Menu's UserManager, but no keys are assigned here.
        example.userManager = example.gameObject.AddComponent<UserManager>();
        example.userManager.emailController = example.GetComponent<EmailController>();
    }

    private static void GiftCode()
    {
        ExampleGiftCodeController example = Add<ExampleGiftCodeController>("GiftCode");
        example.giftController = example.gameObject.AddComponent<GiftCodeController>();
    }

    private static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name);
        // The sprite name is the object name lowercased, so HitEffect gets hiteffect; the object
        // is made with new GameObject rather than Obj, and what Engine.Prefab returns is what the
        // cars and bullets are given.
        effect.AddComponent<dfSprite>().SpriteName = name.ToLowerInvariant();
        return Engine.Prefab(effect);
    }

    private static T Body<T>(string name, Vector3 position, Vector3 size, Vector3 velocity) where T : Component
    {
        GameObject go = Obj(name);
        go.transform.position = position;
        go.AddComponent<Rigidbody>().velocity = velocity;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Raising the center by half the height puts the box's bottom at the object's y; the
        // bike's height 1.5 gives center y 0.75, so the box spans y 0 to 1.5.
        box.center = new Vector3(0, size.y / 2, 0);
        // T is added only after the Rigidbody and collider are on the object.
        return go.AddComponent<T>();
    }

    /// <summary>A traffic car weaving between its two x limits.</summary>
    private static void Car(string name, Vector3 position, float left, float right, float fall, GameObject explosion, GameObject hit)
    {
        // fall becomes a downward y velocity: Faller's 10 starts it at -10, and the others get 0;
        // cars get no z velocity, unlike the bike's 20.
        TaxiScrip car = Body<TaxiScrip>(name, position, new Vector3(2, 1.5f, 4.5f), new Vector3(0, -fall, 0));
        car.x_gioihan_trai = left;
        car.x_gioihan_phai = right;
        car.explosion = explosion;
        car.hieuungno = hit;
        car.wheelBL = Obj("WheelBL", car).transform;
        car.wheelBR = Obj("WheelBR", car).transform;
        car.wheelNL = Obj("WheelNL", car).transform;
        car.wheelNR = Obj("WheelNR", car).transform;
        car.denphai = Sprite("DenPhai", "indicator", car).gameObject;
        car.dentrai = Sprite("DenTrai", "indicator", car).gameObject;
        car.centerCheck = Obj("CenterCheck", car).transform;
        // The car box runs z -2.25 to 2.25, so CenterCheck at z 2.5 sits 0.25 ahead of its front,
        // at half its 1.5 height; LeftCheck and RightCheck keep the default local position.
        car.centerCheck.localPosition = new Vector3(0, 0.75f, 2.5f);
        car.leftCheck = Obj("LeftCheck", car).transform;
        car.rightCheck = Obj("RightCheck", car).transform;
    }

    private static void Gameplay()
    {
        Add<AdmobControl>("Admob");
        // The bike starts at x race_center, 72.25, on the road and moves along z at 20.
        Body<BikeControler>("Motorcycle", new Vector3(BikeControler.race_center, 0, 0), new Vector3(1, 1.5f, 2), new Vector3(0, 0, 20));
        // CoinInfo.Start finds the bike with GameObject.Find("Motorcycle"), so that object name
        // has to stay as it is.
        Add<CoinInfo>("CoinInfo").coinTexture = Tex("coin");

        dfPanel hud = Add<dfPanel>("MyGUI");
        Label("NumbShield", string.Empty, hud);
        Sprite("ImageShield", "shield", hud).gameObject.AddComponent<Sudungkhien>();
        Sprite("hp", "hp_bar", hud).gameObject.AddComponent<HPBot>();
        // The pause view starts inactive; PauseScrip and BackScrip both hold it, and BackScrip's
        // show is the HUD.
        GameObject pause = Add<dfPanel>("PauseView").gameObject;
        pause.SetActive(false);
        GameObject menu = Add<dfPanel>("MenuView").gameObject;
        PauseScrip pauseControl = Add<PauseScrip>("PauseControl");
        pauseControl.pauseView = pause;
        pauseControl.menuView = menu;
        pauseControl.myGUI = hud.gameObject;
        BackScrip back = Add<BackScrip>("Back");
        back.menu = pause;
        back.show = hud.gameObject;

        GameObject explosion = Effect("Explosion"), hit = Effect("HitEffect"), bulletHit = Effect("BulletEffect");
        // Taxi starts at x 66 inside its limits 64 and 80, Target has both limits at 75, and
        // Faller starts at 70 inside 68 and 77.
        Car("Taxi", new Vector3(66, 0, 40), 64, 80, 0, explosion, hit);
        Car("Target", new Vector3(75, 0, 120), 75, 75, 0, explosion, hit);
        Car("Faller", new Vector3(70, 0, 60), 68, 77, 10, explosion, hit);
        // With center y 0.5 and size 30 by 1 by 10 at (72, 0, 400), the slope box spans x 57 to
        // 87, y 0 to 1 and z 395 to 405, wider than the road.
        BoxCollider ramp = Add<BoxCollider>("Slope");
        ramp.transform.position = new Vector3(72, 0, 400);
        ramp.size = new Vector3(30, 1, 10);
        ramp.center = new Vector3(0, 0.5f, 0);
        ramp.tag = "slope";
        // Bullet2 starts behind the bike at z -20 and Bullet3 at x 62 near the left edge; each
        // gets the bullet tag and a trigger box 6 long along z.
        foreach ((string name, Vector3 at) in new[] { ("Bullet1", new Vector3(75, 0.5f, 20)), ("Bullet2", new Vector3(75, 0.5f, -20)), ("Bullet3", new Vector3(62, 0.5f, 0)) })
        {
            BulletControl bullet = Add<BulletControl>(name);
            bullet.tag = "bullet";
            bullet.transform.position = at;
            bullet.efBullet = bulletHit;
            BoxCollider box = bullet.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(0.5f, 0.5f, 6);
            box.isTrigger = true;
        }
        Add<ItemControl>("Nitro").transform.position = new Vector3(72, 1, 10);
        QuayVatPham coin = Add<QuayVatPham>("CoinPickup");
        coin.transform.position = new Vector3(70, 1, 30);
        coin.y = 90;
        // This lookup only works because Nitro was created above; its trigger collider is added
        // through the found object, not the returned ItemControl.
        GameObject.Find("Nitro").AddComponent<BoxCollider>().isTrigger = true;
        coin.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    }
}
