/*
 * Builds the two scenes as arrays of root objects for Engine.Scenes, where Host.Launch registers
 * the start menu at index 0 and the game at index 1. Each builder makes a SceneKit with the array
 * lengths the scripts index into, adds the scripts as roots, sets the values the kit can't make
 * up, and lets FillAll put placeholders into every empty serialized field. It then moves those
 * placeholders into panels, rows and tabs and switches panels off, so Host.Screen shows only what
 * an open panel would. The order matters: hand-set fields and prefabs must exist before FillAll,
 * which fills only empty ones, and reparenting must follow it. GameScene reads
 * LangManager.Instance for several lengths, so that instance must exist when scene 1 loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes as the Unity scene files would hold them: objects in script execution order, the
/// inspector data the code reads, prefabs, and where panels sit, so that what is shown follows what is open.
/// Art and sound are blank placeholders.
/// </summary>
static class Scenes
{
    /// <summary>
    /// One avatar count for every avatar array in both scenes, so StartMenu.AvatarSprite, the four
    /// PlayerStats avatar arrays and Tutors.Avatar all have the same length.
    /// </summary>
    const int Avatars = 6;

    public static GameObject[] StartMenuScene(int index)
    {
        // NamePlayer, StudioName and Avatar get two entries each: entry 1 stays on the local save
        // panel and entry 0 is moved onto the continue button below.
        var kit = new SceneKit(new Dictionary<string, int>
        {
            ["StartMenu.newsImg"] = 10, ["StartMenu.Panels"] = 2, ["StartMenu.SaveLocalPanels"] = 2, ["StartMenu.PanelGoogleSave"] = 3,
            ["StartMenu.NamePlayer"] = 2, ["StartMenu.StudioName"] = 2, ["StartMenu.Avatar"] = 2, ["StartMenu.AvatarSprite"] = Avatars,
        });
        var menu = kit.Add<StartMenu>();
        SceneKit.Legacy(menu.gameObject, ("StartMenuGameAnim", 1f), ("StartMenuAnim", 0.5f));
        // Runs after the script and its clips exist and before any reparenting, since the Under
        // calls move placeholders that only exist once it has run.
        kit.FillAll();
        // Panels[0] holds the new and continue buttons and stays open; everything placed under
        // Panels[1] is hidden with it further down.
        SceneKit.Under(menu, "newGame", menu.Panels[0]);
        SceneKit.Under(menu, "conGame", menu.Panels[0]);
        SceneKit.Under(menu, "SaveLocalPanels", menu.Panels[1]);
        SceneKit.Under(menu, "PanelGoogleSave", menu.Panels[1]);
        SceneKit.Under(menu, "SurePanel", menu.Panels[1]);
        SceneKit.Under(menu, "Url", menu.Panels[1]);
        foreach (var field in new[] { "NamePlayer", "StudioName", "Avatar" })
            SceneKit.Under(menu, field, menu.SaveLocalPanels[0]); // the local save's panel, shown when a save exists
        // Moves entry 0 of each out of the save panel, where the loop above put it, onto conGame;
        // the loop must run first or it would pull these back.
        menu.NamePlayer[0].transform.SetParent(menu.conGame.transform);
        menu.StudioName[0].transform.SetParent(menu.conGame.transform);
        menu.Avatar[0].transform.SetParent(menu.conGame.transform);
        foreach (var field in new[] { "NamePlayerGoogle", "StudioNameGoogle", "AvatarGoogle", "RewriteGoogleSave" })
            SceneKit.Under(menu, field, menu.PanelGoogleSave[0]);
        SceneKit.Under(menu, "PanelGoogleSaveTrue", menu.PanelGoogleSave[1]);
        SceneKit.Under(menu, "PanelGoogleSaveTrueBttn", menu.PanelGoogleSave[1]);
        // Closed at start: all ten news images, the three PanelGoogleSave entries, Panels[1] with
        // its contents, SurePanel and updateGame; only Panels[0] is left showing.
        foreach (var go in menu.newsImg.Concat(menu.PanelGoogleSave).Append(menu.Panels[1]).Append(menu.SurePanel).Append(menu.updateGame))
            go.SetActive(false);
        menu.audio.Play(); // the menu music plays on awake
        // The inactive prefab holder goes last; the scripts under it are never active, so
        // Host.Click can't reach them.
        return kit.Roots.Append(kit.Prefabs).ToArray();
    }

    public static GameObject[] GameScene(int index)
    {
        // Read before the lengths: PushSent.Izdat gets one slot more than the largest news id so
        // each id indexes it, e.g. ids 0 to 7 give 8; Max throws if NewsArray is empty.
        var lng = LangManager.Instance.lng;
        // Arrays that a later UnderEach pairs by index share a length, e.g. the nine Frilance row
        // arrays and workFrilance are all 5; UnderEach walks the moved array and indexes the rows
        // with the same i, so rows shorter than it would throw.
        var kit = new SceneKit(new Dictionary<string, int>
        {
            ["Frilance.workFrilance"] = 5, ["Frilance.delayFrilance"] = 5, ["Frilance.IzdatelTE"] = 5, ["Frilance.WorkInf1TE"] = 5,
            ["Frilance.WorkInf2TE"] = 5, ["Frilance.MoneyTE"] = 5, ["Frilance.SrokTE"] = 5, ["Frilance.SharTexnolTE"] = 5,
            ["Frilance.SharDisianTE"] = 5, ["Frilance.WaitButton"] = 5, ["Frilance.JobSelectButton"] = 5, ["Frilance.delayWork"] = 5,
            ["Frilance.ChangerSprite"] = 2,
            ["ZnaniaScript.TematicksTransformArray"] = 42, ["ZnaniaScript.BTematics"] = 42, ["ZnaniaScript.Open"] = 42,
            ["ZnaniaScript.Close"] = 42, ["ZnaniaScript.ScoreTemat"] = 42,
            ["ZnaniaScript.texnolUnityTE"] = 6, ["ZnaniaScript.texnolUnityName"] = 6, ["ZnaniaScript.texnolUnityInf"] = 6,
            ["ZnaniaScript.texnolUnityExplore"] = 6, ["ZnaniaScript.texnolUnityOffB"] = 6,
            ["ZnaniaScript.grafUnityTE"] = 5, ["ZnaniaScript.grafUnityName"] = 5, ["ZnaniaScript.grafUnityInf"] = 5,
            ["ZnaniaScript.grafUnityExplore"] = 5, ["ZnaniaScript.grafUnityOffB"] = 5,
            ["ZnaniaScript.soundUnityTE"] = 4, ["ZnaniaScript.soundUnityName"] = 4, ["ZnaniaScript.soundUnityInf"] = 4,
            ["ZnaniaScript.soundUnityExplore"] = 4, ["ZnaniaScript.soundUnityOffB"] = 4,
            ["ZnaniaScript.UpSkill"] = 3, ["ZnaniaScript.HarTE"] = 3, ["ZnaniaScript.HarBut"] = 3,
            ["MiniIndi.StagePanel"] = 3, ["MiniIndi.ParametrTE"] = 3, ["MiniIndi.ParametrTE_3"] = 3, ["MiniIndi.PanelWorkerCol"] = 3,
            ["MiniIndi.isSelect"] = 2, ["MiniIndi.Worker"] = 8,
            ["StudioScript.Workerobj"] = 8, ["StudioScript.Studios"] = 3, ["StudioScript.StudioZdanieImg"] = 3,
            ["StudioScript.StudioZdanieTE"] = 2, ["StudioScript.StudioimgGraf"] = 2, ["StudioScript.StudioInf"] = 1,
            ["StudioScript.PanelBlocEngien"] = 10, ["StudioScript.CreatParametr"] = 3, ["StudioScript.BallsShapka"] = 3,
            ["StudioScript.WorkerM"] = 4, ["StudioScript.WorkerG"] = 4, ["StudioScript.EngienSprite"] = 6,
            ["ShopScript.CPUImg"] = 11, ["ShopScript.MotherImg"] = 5, ["ShopScript.GPUImg"] = 9, ["ShopScript.OperImg"] = 4,
            ["ShopScript.CorpImg"] = 7, ["ShopScript.MoniImg"] = 4, ["ShopScript.ConsoleImg"] = 8, ["ShopScript.PhoneImg"] = 22,
            ["ShopScript.NameCard"] = 3, ["ShopScript.InfCard"] = 3, ["ShopScript.DisainCard"] = 3, ["ShopScript.TexnolCard"] = 3,
            ["ShopScript.SpeedCard"] = 3, ["ShopScript.FonsCard"] = 3, ["ShopScript.AvatarCard"] = 3,
            ["ShopScript.NameCardWorker"] = 8, ["ShopScript.DisainCardWorker"] = 8, ["ShopScript.TexnolCardWorker"] = 8,
            ["ShopScript.SpeedCardWorker"] = 8, ["ShopScript.FonsCardWorker"] = 8, ["ShopScript.AvatarCardWorker"] = 8,
            ["ShopScript.WorkerCard"] = 8, ["ShopScript.CardFonSprite"] = 3, ["ShopScript.PachkaSprite"] = 3, ["ShopScript.HarPriceCH"] = 3,
            ["ShopScript.BttnMoneyCardCommon"] = 3, ["ShopScript.BttnMoneyCardSpecial"] = 3, ["ShopScript.SelectParametr"] = 2,
            ["ShopScript.TimeDelay"] = 2, ["ShopScript.BttnTimeCardCommon"] = 2, ["ShopScript.colorBttn"] = 2, ["ShopScript.TimeCH"] = 2,
            ["ShopScript.DonateCard"] = 3,
            ["RoomManager.RoomSprite"] = 3, ["RoomManager.RoomPosArray"] = 3, ["RoomManager.Monitors"] = 4, ["RoomManager.SpriteKomp"] = 7,
            ["RoomPos.CatsPos"] = 2,
            ["PlayerStats.SpriteAvatar"] = Avatars, ["PlayerStats.AvatarManArray"] = Avatars, ["PlayerStats.AvatarPlayerAnim"] = Avatars,
            ["PlayerStats.AvatarChange"] = Avatars, ["PlayerStats.KnopkiWhoSong"] = 2, ["PlayerStats.RadioSP"] = 2, ["PlayerStats.Sizesprite"] = 3,
            ["MenuManager.NewsImg"] = 10, ["MenuManager.StatsVkladki"] = 3, ["MenuManager.StatsShapki"] = 3, ["MenuManager.ZnaniaVkladki"] = 3,
            ["MenuManager.ZnaniaShapki"] = 3, ["MenuManager.ZnaniaEngein"] = 3, ["MenuManager.ShopVkladkiCodehunt"] = 3,
            ["MenuManager.ShopShapkiCodehunt"] = 3, ["MenuManager.ParametrChangePanel"] = 3, ["MenuManager.TrendImg"] = 3,
            ["MenuManager.ShopVkladki"] = 7, ["MenuManager.ShopVkladkiAvito"] = 2, ["MenuManager.ShopVkladkiIvidel"] = 2,
            ["MenuManager.StudioVkladki"] = 2, ["MenuManager.StudioShapki"] = 2, ["MenuManager.SpriteStats"] = 2,
            ["MenuManager.ColorShapkiZnania"] = 2, ["MenuManager.ColorShapkiCodehunt"] = 2, ["MenuManager.ColorShapkiStudio"] = 2,
            ["PushSent.PanelNews"] = 4, ["PushSent.PressNews"] = 6, ["PushSent.Izdat"] = 1 + lng.NewsArray.Max(n => n.id),
            ["PushSent.noads"] = 2, ["PushSent.noadsCredit"] = 2,
            ["MiniGame.MiniGames"] = 1, ["MiniGame.PressTE"] = 4, ["MiniGame.RedGray"] = 2,
            ["Tutors.TutorArray"] = 3, ["Tutors.Avatar"] = Avatars,
            ["ConceptGame.TitelTE"] = lng.TitelConcept.Length, ["ConceptGame.SizeBloc"] = 3, ["ConceptGame.SizeBttn"] = 3,
            ["ConceptGame.ShanrTE"] = 6, ["ConceptGame.ShanrBttn"] = 6, ["ConceptGame.TematicBloc"] = 42, ["ConceptGame.TematicTE"] = 42,
            ["ConceptGame.TematicBttn"] = 42, ["ConceptGame.PlatformBloc"] = 11, ["ConceptGame.PlatformTE"] = 11,
            ["ConceptGame.PlatformInfTE"] = 11, ["ConceptGame.PlatformBttn"] = 11, ["ConceptGame.EngienBloc"] = 10,
            ["ConceptGame.EngienTE"] = 10, ["ConceptGame.EngienBttn"] = 10, ["ConceptGame.platformSprite"] = 12,
            ["ConceptGame.TematicSprite"] = 43, ["ConceptGame.Fons"] = 3,
            ["Achivment.ArrayAch"] = Achievements.Length, ["Achivment.Vkladki"] = 2,
        });

        // Script execution order: Times first (its Start sets the instance), PlayerSaves last (it loads the save
        // and calls into the others).
        var times = kit.Add<Times>();
        var menu = kit.Add<MenuManager>();
        var stats = kit.Add<PlayerStats>();
        var frilance = kit.Add<Frilance>();
        var mini = kit.Add<MiniIndi>();
        var hacker = kit.Add<MiniGame>();
        var push = kit.Add<PushSent>();
        var room = kit.Add<RoomManager>();
        var shop = kit.Add<ShopScript>();
        var studio = kit.Add<StudioScript>();
        var znania = kit.Add<ZnaniaScript>();
        var concept = kit.Add<ConceptGame>();
        var reliz = kit.Add<RelizGameScript>();
        var ach = kit.Add<Achivment>();
        // No later step sets or moves the fields of PurchaseManager, so it needs no variable;
        // FillAll still fills them.
        kit.Add<PurchaseManager>();
        var saves = kit.Add<PlayerSaves>();

        // Hand-set fields come before FillAll, which keeps a non-null value; an array whose listed
        // length differs, or whose elements are objects, strings or serializable classes, is
        // rebuilt keeping its old elements.
        Prefabs(kit, menu, stats, push, shop, mini, studio, reliz, saves);
        InspectorData(menu, znania, studio, room, ach, hacker, stats);
        kit.FillAll();
        // Last, because it moves and hides the placeholders FillAll has just made.
        Layout(menu, stats, frilance, mini, hacker, push, shop, studio, znania, concept, reliz, ach);
        return kit.Roots.Append(kit.Prefabs).ToArray();
    }

    /// <summary>
    /// Set here, before FillAll, so these fields keep the prefabs built below instead of blank
    /// placeholders.
    /// </summary>
    static void Prefabs(SceneKit kit, MenuManager menu, PlayerStats stats, PushSent push, ShopScript shop, MiniIndi mini,
        StudioScript studio, RelizGameScript reliz, PlayerSaves saves)
    {
        // Three ball prefabs, each with a Balls script, its Text child and an Animator holding one
        // half-second clip named like the prefab.
        menu.PrefDisain = Ball(kit, "DisainBall");
        menu.PrefTexnol = Ball(kit, "TexnolBall");
        menu.PrefBag = Ball(kit, "BagBall");

        var sms = SceneKit.Child(kit.Prefabs, "SMS");
        sms.AddComponent<AttMoney>();
        // Open and close clips of half a second each; the two panels under Panels start inactive,
        // with three texts each.
        SceneKit.Legacy(sms, ("AttMoneyOpen", 0.5f), ("AttMoneyClose", 0.5f));
        var panels = SceneKit.Child(sms, "Panels");
        SceneKit.Shape(SceneKit.Child(panels, "SMSpanel", false), 3, 0);
        SceneKit.Shape(SceneKit.Child(panels, "LVLpanel", false), 3, 0);
        push.PrefabsSMS = sms;

        // Prefab(name, texts, images, button) adds the texts first: TopGame gets Text0 to Text10,
        // then Image0 to Image21, each on a child of its own.
        stats.Prefab = kit.Prefab("TopGame", 11, 22);
        shop.PrefabBlock = kit.Prefab("BlockAvitia", 5, 2, true);
        shop.PrefabBlockIvidel = kit.Prefab("BlockIvidel", 4, 2, true);
        shop.PrefabBlockLitra = kit.Prefab("BlockLitra", 3, 0, true);
        mini.PrefabFunction = kit.Prefab("Function", 1, 2, true);
        studio.PrefabFunction = kit.Prefab("EngienFunction", 1, 2, true);
        var sale = kit.Prefab("GameOnSale", 4, 12, true);
        // GameOnSale also carries an Image on its own root, beside its twelve image children.
        sale.AddComponent<Image>();
        reliz.PrefabReliz = sale;

        // The tutorial prefab is built from the language data, so LangManager.Instance must be
        // ready here as well.
        saves.TutorObj = TutorPrefab(kit);
    }

    /// <summary>
    /// Returns the Transform because the three prefab fields on MenuManager are set from it.
    /// </summary>
    static Transform Ball(SceneKit kit, string clip)
    {
        var ball = SceneKit.Child(kit.Prefabs, clip);
        ball.AddComponent<Balls>().BallTE = SceneKit.Child(ball, "Text").AddComponent<Text>();
        SceneKit.Clips(ball, (clip, 0.5f));
        return ball.transform;
    }

    /// <summary>One page per title; pages 0 and 1 of the start tutorial and page 0 of the studio one wait for the
    /// avatar, the name and the studio's name, so they have no panels.</summary>
    static GameObject TutorPrefab(SceneKit kit)
    {
        var lng = LangManager.Instance.lng;
        var root = SceneKit.Child(kit.Prefabs, "Tutors");
        var tutors = root.AddComponent<Tutors>();
        // Three inactive holders, one per tutorial, in the order of the Pages calls below: 0 for
        // ListGameStart, 1 for ListCreat, 2 for ListStudio.
        tutors.TutorArray = Enumerable.Range(0, 3).Select(i => SceneKit.Child(root, "TutorArray[" + i + "]", false)).ToArray();
        // Every page starts inactive; pages before waiting get an empty Panels array and the rest
        // one inactive Panel child, e.g. Pages(0, 5, 2) leaves pages 0 and 1 without one and gives
        // pages 2 to 4 one each.
        ObjTutor[] Pages(int tutorial, int count, int waiting) => Enumerable.Range(0, count).Select(p =>
        {
            var page = SceneKit.Child(tutors.TutorArray[tutorial], "Page" + p, false);
            return new ObjTutor
            {
                GlavObj = page,
                Panels = p < waiting ? new GameObject[0] : new[] { SceneKit.Child(page, "Panel", false) },
            };
        }).ToArray();
        tutors.ListGameStart = Pages(0, lng.StartTutorStage.Length, 2);
        tutors.ListCreat = Pages(1, lng.CreatTutorStage.Length, 0);
        tutors.ListStudio = Pages(2, lng.StudioTutorStage.Length, 1);
        // One ball image per page in each tutorial's header, so a header's length follows the same
        // language array as its pages.
        tutors.BallsShapka = Shapka(tutors.TutorArray[0], lng.StartTutorStage.Length);
        tutors.CreatBallsShapka = Shapka(tutors.TutorArray[1], lng.CreatTutorStage.Length);
        tutors.StudioBallsShapka = Shapka(tutors.TutorArray[2], lng.StudioTutorStage.Length);
        tutors.StageTE = SceneKit.Child(tutors.TutorArray[0], "StageTE").AddComponent<Text>();
        tutors.CreatStageTE = SceneKit.Child(tutors.TutorArray[1], "CreatStageTE").AddComponent<Text>();
        tutors.StudioStageTE = SceneKit.Child(tutors.TutorArray[2], "StudioStageTE").AddComponent<Text>();
        tutors.NamePlayerStudio = SceneKit.Child(tutors.TutorArray[2], "NamePlayerStudio").AddComponent<Text>();
        tutors.AvataCol = new[] { Color.gray, Color.white };
        return root;
    }

    static Image[] Shapka(GameObject parent, int count) =>
        Enumerable.Range(0, count).Select(i => SceneKit.Child(parent, "Ball" + i).AddComponent<Image>()).ToArray();

    static void InspectorData(MenuManager menu, ZnaniaScript znania, StudioScript studio, RoomManager room, Achivment ach,
        MiniGame hacker, PlayerStats stats)
    {
        // Engine functions: money for a stage, money for an engine, research, tech level, extra time, engine level,
        // the level that unlocks it.
        FuncBloc F(int money, int engien, int sience, float tex, float time, float lvl, int unloc) => new FuncBloc
        { coastMoney = money, coastMoneyEngein = engien, coastSience = sience, texLVL = tex, timePlus = time, LVLengien = lvl, unlocLVL = unloc };
        // Each table has as many entries as its row arrays in the lengths above: five for graf,
        // four for sound, six for texnol; unlock levels rise along each table, here 0, 3, 6, 10,
        // 15.
        znania.grafFunc = new[] { F(200, 1500, 10, 2, 3, 1, 0), F(350, 2500, 20, 3, 4, 2, 3), F(500, 4000, 35, 4, 5, 3, 6),
            F(800, 6000, 50, 6, 6, 4, 10), F(1200, 9000, 80, 8, 8, 5, 15) };
        znania.soundFunc = new[] { F(150, 1200, 8, 1, 2, 1, 0), F(300, 2200, 18, 2, 3, 2, 4), F(500, 3800, 30, 3, 4, 3, 8),
            F(900, 6500, 55, 5, 6, 4, 14) };
        znania.texnolFunc = new[] { F(250, 1800, 12, 2, 3, 1, 0), F(400, 2800, 22, 3, 4, 2, 2), F(600, 4200, 35, 4, 5, 3, 5),
            F(900, 6500, 50, 6, 6, 4, 9), F(1300, 9500, 75, 8, 8, 5, 13), F(2000, 14000, 110, 10, 10, 6, 20) };

        // Worker seats run along y -100 from x -300 in steps of 80: seat 1 sits at -220, seat 7 at
        // 260.
        StudioPos S(int sprites, int seats) => new StudioPos
        {
            StudioSprite = Enumerable.Range(0, sprites).Select(_ => new Sprite()).ToArray(),
            Worker = Enumerable.Range(0, seats).Select(i => new Vector2(-300 + 80 * i, -100)).ToArray(),
            RadioPos = new Vector2(200, 150), CenterPos = Vector2.zero, GG = new Vector2(0, 50),
        };
        // Three buildings with 2, 5 and 8 seats and 1, 5 and 5 sprites; the largest has as many
        // seats as Workerobj has entries.
        studio.Studios = new[] { S(1, 2), S(5, 5), S(5, 8) };

        // Computer x is -150, -130 and -110 for rooms 0 to 2; only rooms 1 and 2 have a window;
        // two cat spots each, as RoomPos.CatsPos is listed.
        room.RoomPosArray = Enumerable.Range(0, 3).Select(i => new RoomPos
        {
            Computer = new Vector2(-150 + 20 * i, -80), Shkaf = new Vector2(200, 0), Window = i > 0,
            CatsPos = new[] { new Vector2(-50, -200), new Vector2(120, -190) },
        }).ToArray();

        // One two-colour array shared by the three fields; their listed length is also 2 and
        // colours aren't fillable, so FillAll keeps this same array.
        menu.ColorShapkiZnania = menu.ColorShapkiCodehunt = menu.ColorShapkiStudio = new[] { Color.white, Color.gray };
        hacker.RedGray = new[] { Color.red, Color.gray };
        stats.AvatarChangeCol = new[] { Color.gray, Color.white };

        // Slot i gets the id ACHIEVEMENT_i and the target of row i of the table, so the table's
        // order is the order of the slots.
        ach.ArrayAch = Achievements.Select((a, i) => new AchBloc { id = "ACHIEVEMENT_" + i, Target = a.target }).ToArray();
    }

    /// <summary>Name and target of each achievement, one per slot of the save: 3-5 lifetime money, 11-15 fans and
    /// 16-20 as the code writes them; the rest follow the counters Achivment.UpdateAchivment reads.</summary>
    static readonly (string name, long target)[] Achievements =
    {
        ("Первая игра", 1), ("Десять игр", 10), ("Пятьдесят игр", 50),
        ("Первые деньги", 20000), ("Богач", 250000), ("Миллионер", 5000000),
        ("Уровень 5", 5), ("Уровень 10", 10), ("Уровень 20", 20), ("Уровень 35", 35), ("Уровень 50", 50),
        ("50 фанатов", 50), ("1000 фанатов", 1000), ("10000 фанатов", 10000), ("100000 фанатов", 100000), ("Миллион фанатов", 1000000),
        ("В минусе", 1), ("Ностальгия", 1), ("Продолжение", 1), ("Легенда", 1), ("Автограф", 1),
        ("Инди", 1), ("Средняя игра", 1), ("AAA", 1),
        ("Фрилансер", 10000), ("Опытный фрилансер", 100000), ("Король фриланса", 1000000),
        ("Хит", 10000), ("Бестселлер", 100000), ("Легендарные продажи", 1000000),
        ("Своя студия", 1), ("Новое здание", 2), ("Небоскреб", 3), ("Первый сотрудник", 1), ("Полный штат", 8),
    };

    /// <summary>Where the placeholders sit: texts in their panels and rows, tabs with only the first open.</summary>
    static void Layout(MenuManager menu, PlayerStats stats, Frilance frilance, MiniIndi mini, MiniGame hacker, PushSent push,
        ShopScript shop, StudioScript studio, ZnaniaScript znania, ConceptGame concept, RelizGameScript reliz, Achivment ach)
    {
        // The bottom panels slide in and out by the bools of the Knopki animator: each is shown while its bool is on.
        var bottom = new[] { "Jobs", "Znanie", "Shop", "Achivment", "Creat", "Studio" }.ToDictionary(n => n, n =>
        {
            // Each bool is set false before its panel exists, and Host.Screen hides a child named
            // like an off bool of its parent's Animator, so all six start hidden; panel and bool
            // names must stay equal.
            menu.Knopki.SetBool(n, false);
            return SceneKit.Child(menu.Knopki.gameObject, n);
        });
        // Whatever is placed under a bottom panel hides and shows with it.
        SceneKit.Under(frilance, "workFrilance", bottom["Jobs"]);
        SceneKit.Under(frilance, "delayFrilance", bottom["Jobs"]);
        SceneKit.Under(menu, "ZnaniaVkladki", bottom["Znanie"]);
        SceneKit.Under(menu, "ShopVkladki", bottom["Shop"]);
        SceneKit.Under(menu, "HttpShop", bottom["Shop"]);
        SceneKit.Under(ach, "Vkladki", bottom["Achivment"]);
        foreach (var f in new[] { "NameGameTE", "InfGameTE", "TexnolTE", "DisainTE", "BagTE", "RelizButton" })
            SceneKit.Under(reliz, f, bottom["Creat"]);
        SceneKit.Under(menu, "StudioVkladki", bottom["Studio"]);

        // The change panel gets a one-second clip and starts hidden.
        SceneKit.Legacy(menu.ChangePanel, ("ChangePanel", 1f));
        menu.ChangePanel.SetActive(false);
        menu.Studio.enabled = false;
        menu.StatsPanel.enabled = false;
        SceneKit.Under(menu, "StatsVkladki", menu.StatsPanel.gameObject);
        // Stats tab 0 takes the counters and the avatar panel, tab 1 takes Parent, and tab 2 the
        // four fields of the loop further down.
        foreach (var f in new[] { "KolGame", "AvageRate", "AvageMoney", "MaxMoneyGame", "AllMoney", "AllMoneyFrill", "MaxDowln", "PanelChangeAvatar" })
            SceneKit.Under(stats, f, menu.StatsVkladki[0]);
        // The avatar buttons and Reklamabttn sit in PanelChangeAvatar, which starts hidden, as
        // does PrizB.
        SceneKit.Under(stats, "AvatarChange", stats.PanelChangeAvatar);
        SceneKit.Under(stats, "Reklamabttn", stats.PanelChangeAvatar);
        SceneKit.Under(stats, "Parent", menu.StatsVkladki[1]);
        foreach (var f in new[] { "MusicPanelSwitch", "GoogleTE", "RadioStats", "GoogleAuth" })
            SceneKit.Under(stats, f, menu.StatsVkladki[2]);
        stats.PanelChangeAvatar.SetActive(false);
        stats.PrizB.SetActive(false);

        // Row i of workFrilance takes element i of each of these arrays, all 5 long like the rows;
        // delayWork goes into delayFrilance the same way.
        foreach (var f in new[] { "IzdatelTE", "WorkInf1TE", "WorkInf2TE", "MoneyTE", "SrokTE", "SharTexnolTE", "SharDisianTE", "WaitButton", "JobSelectButton" })
            SceneKit.UnderEach(frilance, f, "workFrilance");
        SceneKit.UnderEach(frilance, "delayWork", "delayFrilance");

        // StagePanel[0] takes the stage texts and images, [1] ParentFunction and [2] the workers;
        // all three, their parent and EndCreatPanel start hidden.
        SceneKit.Under(mini, "StagePanel", mini.StageParent);
        foreach (var f in new[] { "InfStage", "ParametrTE", "MoneyTEStage", "Procimg1", "Procimg2" }) SceneKit.Under(mini, f, mini.StagePanel[0]);
        SceneKit.Under(mini, "ParentFunction", mini.StagePanel[1]);
        foreach (var f in new[] { "Worker", "PanelWorker", "ParametrTE_3" }) SceneKit.Under(mini, f, mini.StagePanel[2]);
        foreach (var go in mini.StagePanel.Append(mini.StageParent).Append(mini.EndCreatPanel)) go.SetActive(false);
        // Each of the 8 workers gets four texts, then five images.
        foreach (var worker in mini.Worker) SceneKit.Shape(worker, 4, 5);

        hacker.MiniGamePanel.enabled = false;
        // Console and its texts go into MiniGames[0], the only entry, under the disabled panel.
        SceneKit.Under(hacker, "MiniGames", hacker.MiniGamePanel.gameObject);
        foreach (var f in new[] { "Console", "PressTE", "ConsoleTE", "TimeTE" }) SceneKit.Under(hacker, f, hacker.MiniGames[0]);

        // PanelNews[0] to [3] each take their own group of fields below; all four panels, the six
        // PressNews, PressPanel and Fons start hidden.
        SceneKit.Under(push, "PanelNews", push.Fons);
        SceneKit.Under(push, "PressPanel", push.Fons);
        SceneKit.Under(push, "PressNews", push.PressPanel);
        foreach (var f in new[] { "infoDie", "ReklamaDie", "PolKapitDie", "noads" }) SceneKit.Under(push, f, push.PanelNews[0]);
        foreach (var f in new[] { "InfoNews", "ZagalovokNews", "Izdat" }) SceneKit.Under(push, f, push.PanelNews[1]);
        foreach (var f in new[] { "InfoSob", "ReklamaCredit", "noadsCredit" }) SceneKit.Under(push, f, push.PanelNews[2]);
        SceneKit.Under(push, "InfoRate", push.PanelNews[3]);
        foreach (var go in push.PanelNews.Concat(push.PressNews).Append(push.PressPanel).Append(push.Fons)) go.SetActive(false);

        // Sub-tabs sit in shop tabs 1, 2 and 6 of the seven, and the donate objects in tab 5.
        SceneKit.Under(menu, "ShopVkladkiAvito", menu.ShopVkladki[1]);
        SceneKit.Under(menu, "ShopVkladkiIvidel", menu.ShopVkladki[2]);
        SceneKit.Under(menu, "ShopVkladkiCodehunt", menu.ShopVkladki[6]);
        // The shop's pools are filled in its Awake, so their parents stay active.
        foreach (var f in new[] { "ParentAvitia", "PanelName", "ParentIvidel", "ParentLitra" }) SceneKit.Under(shop, f, bottom["Shop"]);
        SceneKit.Under(shop, "Donat1", menu.ShopVkladki[5]);
        SceneKit.Under(shop, "DonateCard", menu.ShopVkladki[5]);
        // HarPriceCH has three entries and the other three arrays two, hence i < 2: at i = 2 only
        // HarPriceCH[2] moves, into ShopVkladkiCodehunt[2]; TimeCH[i] nests inside TimeDelay[i].
        for (int i = 0; i < shop.HarPriceCH.Length; i++)
        {
            shop.HarPriceCH[i].transform.SetParent(menu.ShopVkladkiCodehunt[i].transform);
            if (i < 2) shop.SelectParametr[i].transform.SetParent(menu.ShopVkladkiCodehunt[i].transform);
            if (i < 2) shop.TimeDelay[i].transform.SetParent(menu.ShopVkladkiCodehunt[i].transform);
            if (i < 2) shop.TimeCH[i].transform.SetParent(shop.TimeDelay[i].transform);
        }
        // CardParent starts disabled and gets an Animator of its own; the card parts go under it,
        // and each worker card's parts under their own card, eight rows.
        shop.CardParent.enabled = false;
        shop.CardParent.gameObject.AddComponent<Animator>();
        foreach (var f in new[] { "Pachka", "NameCard", "InfCard", "DisainCard", "TexnolCard", "SpeedCard", "MoneyCard", "FonsCard", "AvatarCard", "WorkerCard" })
            SceneKit.Under(shop, f, shop.CardParent.gameObject);
        foreach (var f in new[] { "NameCardWorker", "DisainCardWorker", "TexnolCardWorker", "SpeedCardWorker", "FonsCardWorker", "AvatarCardWorker" })
            SceneKit.UnderEach(shop, f, "WorkerCard");

        SceneKit.Under(studio, "Workerobj", menu.Studio.gameObject);
        SceneKit.Under(studio, "GGobj", menu.Studio.gameObject);
        // The worker's texts and images come before its balls' panel: the code finds them by their order.
        foreach (var worker in studio.Workerobj)
        {
            // The Image on the worker's root comes before Shape adds its children, and SharPannel
            // is added after them.
            worker.AddComponent<Image>();
            SceneKit.Shape(worker, 2, 2);
            SceneKit.Child(worker, "SharPannel");
        }
        // GGobj gets only two images before its SharPannel.
        SceneKit.Shape(studio.GGobj, 0, 2);
        SceneKit.Child(studio.GGobj, "SharPannel");
        // Studio tab 0 takes the building's fields and tab 1 ViewPanel and CreatPanel; the engine
        // panels go into ViewPanel with five texts and two images each, and CreatPanel starts
        // hidden.
        foreach (var f in new[] { "StudioName", "StudioInf", "StudioZdanie", "StudioZdanieImg", "StudioZdanieTE", "StudioimgGraf", "StudioUpdate" })
            SceneKit.Under(studio, f, menu.StudioVkladki[0]);
        foreach (var f in new[] { "ViewPanel", "CreatPanel" }) SceneKit.Under(studio, f, menu.StudioVkladki[1]);
        SceneKit.Under(studio, "PanelBlocEngien", studio.ViewPanel);
        SceneKit.Under(studio, "CreatNewEng", studio.ViewPanel);
        foreach (var f in new[] { "CreatParametr", "BallsShapka", "EngienCreatIMG", "MoneyCreat", "ParentFunction" })
            SceneKit.Under(studio, f, studio.CreatPanel);
        foreach (var panel in studio.PanelBlocEngien) SceneKit.Shape(panel, 5, 2);
        studio.CreatPanel.SetActive(false);

        // ZnaniaVkladki tab 0 takes the skill objects, tab 1 the topic rows with each row's
        // button, open, close and score moved into row i of the 42, and tab 2 the three
        // ZnaniaEngein panels.
        foreach (var f in new[] { "LVLSkill", "ScoreLVLSkill", "ScoreImg", "Disain", "Texnol", "Speed", "Shtrav", "Op", "UpSkill", "HarTE", "HarBut" })
            SceneKit.Under(znania, f, menu.ZnaniaVkladki[0]);
        foreach (var f in new[] { "TematicksTransformArray" }) SceneKit.Under(znania, f, menu.ZnaniaVkladki[1]);
        foreach (var f in new[] { "BTematics", "Open", "Close", "ScoreTemat" }) SceneKit.UnderEach(znania, f, "TematicksTransformArray");
        SceneKit.Under(menu, "ZnaniaEngein", menu.ZnaniaVkladki[2]);
        // ZnaniaEngein 0, 1 and 2 take the texnol, graf and sound arrays, six, five and four long,
        // as the function tables are.
        foreach (var f in new[] { "texnolUnityTE", "texnolUnityName", "texnolUnityInf", "texnolUnityExplore", "texnolUnityOffB" })
            SceneKit.Under(znania, f, menu.ZnaniaEngein[0]);
        foreach (var f in new[] { "grafUnityTE", "grafUnityName", "grafUnityInf", "grafUnityExplore", "grafUnityOffB" })
            SceneKit.Under(znania, f, menu.ZnaniaEngein[1]);
        foreach (var f in new[] { "soundUnityTE", "soundUnityName", "soundUnityInf", "soundUnityExplore", "soundUnityOffB" })
            SceneKit.Under(znania, f, menu.ZnaniaEngein[2]);

        // Runs after every Under call, so contents already moved into tabs 1 and on are hidden
        // with them.
        foreach (var tabs in new[] { menu.StatsVkladki, menu.ZnaniaVkladki, menu.ZnaniaEngein, menu.ShopVkladki, menu.ShopVkladkiAvito,
                     menu.ShopVkladkiIvidel, menu.ShopVkladkiCodehunt, menu.StudioVkladki, ach.Vkladki })
            for (int i = 1; i < tabs.Length; i++) tabs[i].SetActive(false);

        // Both concept canvases start disabled; Fons goes under CreatCanvas, the rest under
        // ConceptPanel.
        concept.ConceptPanel.enabled = false;
        concept.CreatCanvas.enabled = false;
        foreach (var f in new[] { "TitelTE", "CoastTE", "SizeBloc", "ShanrTE", "ShanrBttn", "TematicBloc", "PlatformBloc", "EngienBloc" })
            SceneKit.Under(concept, f, concept.ConceptPanel.gameObject);
        // Button i goes into block i: 3 size blocks, 42 topic, 11 platform and 10 engine blocks,
        // whose listed lengths match their buttons and texts.
        SceneKit.UnderEach(concept, "SizeBttn", "SizeBloc");
        foreach (var f in new[] { "TematicTE", "TematicBttn" }) SceneKit.UnderEach(concept, f, "TematicBloc");
        foreach (var f in new[] { "PlatformTE", "PlatformInfTE", "PlatformBttn" }) SceneKit.UnderEach(concept, f, "PlatformBloc");
        foreach (var f in new[] { "EngienTE", "EngienBttn" }) SceneKit.UnderEach(concept, f, "EngienBloc");
        SceneKit.Under(concept, "Fons", concept.CreatCanvas.gameObject);

        // FillAll rebuilt ArrayAch, so each entry's NameTE and ProgressTE exist here; names come
        // from the table by index, and each progress text nests in its name, both in achievement
        // tab 0.
        for (int i = 0; i < ach.ArrayAch.Length; i++)
        {
            ach.ArrayAch[i].NameTE.text = Achievements[i].name;
            ach.ArrayAch[i].NameTE.transform.SetParent(ach.Vkladki[0].transform);
            ach.ArrayAch[i].ProgressTE.transform.SetParent(ach.ArrayAch[i].NameTE.transform);
        }
    }
}
