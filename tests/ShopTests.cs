/*
 * Drives the in-game shop through the shared Play harness, which sends named UI actions, advances
 * time and exposes the rendered screen as text lines. Each test starts a new game, sets save
 * fields directly to reach a state, then presses tabs and buy buttons and checks both the save and
 * the screen. Column reads one text field from every cloned list block, so list contents and
 * button labels can be compared in display order. Notice checks the timing of the shared "not
 * enough money" popup, and tests call it right after a refused purchase.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The shop's computer parts, devices, books, donations and recruiting.</summary>
public class ShopTests
{
    /// <summary>Text number n of every shown block of that kind, in order.</summary>
    static string[] Column(Play play, string block, int n) => play.Screen.Split('\n')
        .Where(l => l.Contains($"/{block}(Clone)/Text{n}: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();

    /// <summary>The "not enough money" notice: panel 2, its OK button 2 s later, closed by it.</summary>
    static void Notice(Play play)
    {
        Assert.Contains("PanelNews[2]/InfoSob: К сожалению твои средства не позволят тебе это купить. / Иди работать!", play.Screen);
        // The two waits bracket the 2 s delay of the OK button: it is still hidden at 1.9 s and
        // shown by 2.1 s, so any change to that delay in either direction fails here.
        play.Do("wait 1.9");
        Assert.False(PushSent.instance.PressNews[1].activeInHierarchy);
        play.Do("wait 0.2");
        Assert.True(PushSent.instance.PressNews[1].activeInHierarchy);
        // Closing must both hide the backdrop and lift the game pause the notice set; callers rely
        // on the game running again afterwards.
        play.Do("PushSent.CloseNews");
        Assert.False(PushSent.instance.Fons.activeSelf);
        Assert.False(Times.instance.pauseBool);
    }

    [Fact]
    public void AvitiaSellsThePartsTheLevelAllowsAndTheComputerFollowsTheChosenOnes()
    {
        using var play = new Play().NewGame();
        // At level 12 the first four CPUs are offered for sale, and the fifth shows its required
        // level instead of a buy label, so Buy 4 is refused without touching the money.
        play.Sv.LVL = 12;
        play.Money = 12000;
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 1", "MenuManager.SelectVkladkaAvito 1");
        var lng = LangManager.Instance.lng;
        Assert.Equal(lng.CPU.Select(c => c.name), Column(play, "BlockAvitia", 0));
        Assert.Equal(new[] { "Выбрано", "Купить", "Купить", "Купить", "LVL 17" }, Column(play, "BlockAvitia", 4).Take(5));
        play.Do("ShopScript.Buy 4");
        Assert.Equal(12000, play.Money);

        // The first Buy of CPU 1 only purchases it, for 12000 − 8210 = 3790; CPU 0 stays chosen
        // and CPU 1 becomes choosable.
        play.Do("ShopScript.Buy 1");
        Assert.Equal(8210, play.Money);
        Assert.Equal(new[] { "Выбрано", "Выбрать" }, Column(play, "BlockAvitia", 4).Take(2));
        // A second Buy on an owned item chooses it, so each tab needs buy-then-choose; the monitor
        // and case tabs (6 and 5) together cost 8210 − 1205 = 7005.
        play.Do("ShopScript.Buy 1", "MenuManager.SelectVkladkaAvito 6", "ShopScript.Buy 1", "ShopScript.Buy 1",
            "MenuManager.SelectVkladkaAvito 5", "ShopScript.Buy 1", "ShopScript.Buy 1");
        Assert.Equal(1205, play.Money);
        var room = play.Sv.roomSetting;
        Assert.Equal((1, 1, 1), (room.cpu, room.monitor, room.corpus));
        Assert.Equal(new[] { "Выбрать", "Выбрано" }, Column(play, "BlockAvitia", 4).Take(2));
        // The room's computer line is rebuilt from the chosen parts, and the chosen monitor and
        // case swap the active monitor object and the case sprite.
        Assert.Contains("RoomManager/KompCharacter: <color=#E05E5E>Мощность: 115</color> / Графика: 125<color=#6EA5FF> / Скорость: 120</color>", play.Screen);
        Assert.True(RoomManager.instance.Monitors[1].activeSelf && !RoomManager.instance.Monitors[0].activeSelf);
        Assert.Same(RoomManager.instance.SpriteKomp[1], RoomManager.instance.KompCorpus.sprite);

        // Too little money for a CPU: the notice, and nothing bought.
        play.Do("MenuManager.SelectVkladkaAvito 1", "ShopScript.Buy 2");
        Assert.False(play.Sv.unlockCPU[2]);
        Assert.Equal(1205, play.Money);
        Notice(play);

        // Back from the home tab, a store page left open earlier is not the one to go back to.
        play.Do("MenuManager.SelectVkladka 0", "MenuManager.CloseVkladkiShop");
        Assert.Contains("HttpShop: Home page", play.Screen);
    }

    [Fact]
    public void IvidelOffersOnlyTheDevicesAlreadyOut()
    {
        using var play = new Play().NewGame();
        play.Money = 20000;
        var lng = LangManager.Instance.lng;
        // On a new game's start date only the first two consoles and a single phone are listed.
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 2", "MenuManager.SelectVkladkaIvidel 1");
        Assert.Equal(lng.Console.Take(2).Select(c => c.name), Column(play, "BlockIvidel", 0));
        Assert.Equal(new[] { "Выбрано", "Купить" }, Column(play, "BlockIvidel", 3));
        // The first BuyIvidel costs 20000 − 5500 = 14500; the second call on the owned console
        // chooses it and swaps the room's console sprite.
        play.Do("ShopScript.BuyIvidel 1", "ShopScript.BuyIvidel 1");
        Assert.Equal(5500, play.Money);
        Assert.Equal(1, play.Sv.roomSetting.console);
        Assert.Equal(new[] { "Выбрать", "Выбрано" }, Column(play, "BlockIvidel", 3));
        Assert.Same(ShopScript.instance.ConsoleImg[1], RoomManager.instance.Console.sprite);
        play.Do("MenuManager.SelectVkladkaIvidel 2");
        Assert.Equal(new[] { lng.Phone[0].name }, Column(play, "BlockIvidel", 0));

        // The day before a console comes out (the state the job starts from); the calendar brings it.
        (play.Sv.day, play.Sv.mouth, play.Sv.year) = (19, 4, 7);
        play.Until(() => play.Sv.day == 20, 6);
        Assert.Contains("SMSpanel/Text1: В магазине доступен новый продукт!", play.Screen);
        play.Do("wait 2", "PushSent.CloseNews", "MenuManager.SelectVkladkaIvidel 1");
        Assert.Equal(lng.Console.Take(3).Select(c => c.name), Column(play, "BlockIvidel", 0));
        // With 5500 left the new console is unaffordable, so it stays locked and the shared notice
        // appears.
        play.Do("ShopScript.BuyIvidel 2");
        Assert.False(play.Sv.unlockConsole[2]);
        Notice(play);
    }

    [Fact]
    public void LitraBooksTakeResearchUntilStudiedAndStudioBooksNeedAStudio()
    {
        using var play = new Play().NewGame();
        // Without a studio only books 1 to 3 are listed; book 1 shows its research progress and
        // the others the level they need. With no research points, ExploreLitra changes nothing.
        play.Sv.LVL = 5;
        var lng = LangManager.Instance.lng;
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 3");
        Assert.Equal(new[] { 1, 2, 3 }.Select(i => lng.Litra[i].name), Column(play, "BlockLitra", 0));
        Assert.Equal(new[] { "0/250", "LVL 11", "LVL 15" }, Column(play, "BlockLitra", 2));
        play.Do("ShopScript.ExploreLitra 1");
        Assert.Equal(0, play.Sv.unlockSkillLitra[1]);

        // Each ExploreLitra call moves one point from research into the book, so 250 calls take
        // 252 down to 2 and mark the book studied.
        play.Sv.sience = 252;
        for (int i = 0; i < 250; i++) play.Do("ShopScript.ExploreLitra 1");
        Assert.Equal("Изучено", Column(play, "BlockLitra", 2)[0]);
        // A studied book and a level-locked book both ignore the call, so research stays at 2.
        play.Do("ShopScript.ExploreLitra 1", "ShopScript.ExploreLitra 2");
        Assert.Equal((2, 0), (play.Sv.sience, play.Sv.unlockSkillLitra[2]));

        // Reopening the tab after the studio flag is set lists every book, including those only a
        // studio may buy.
        play.Sv.isStudio = true;
        play.Do("MenuManager.SelectVkladka 3");
        Assert.Equal(lng.Litra.Select(b => b.name), Column(play, "BlockLitra", 0));
    }

    [Fact]
    public void CodeHunterFindsWorkersAndTheChosenCardTakesTheChosenSeat()
    {
        using var play = new Play().NewGame();
        play.Sv.isStudio = true;
        play.Money = 600000;
        var shop = ShopScript.instance;
        // Price option 2 with time option 0; the chances line comes from the chosen price option.
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 6", "ShopScript.PressPriceCH 2", "ShopScript.PressTimeCH 0");
        Assert.Contains("HarPriceCH[0]: Шансы: /  / <color=#2374BFFF>100%</color> / <color=#7529D3FF>20%</color> / <color=#F8D97FFF>0.8%</color>", play.Screen);
        // The search costs 600000 − 100000 = 500000 and stores a delay of 7, while the screen
        // shows 8 days; the option selectors hide once a search is running.
        play.Do("ShopScript.BuyCode");
        Assert.Equal(100000, play.Money);
        Assert.Equal(7, play.Sv.CardCreat.delayTime);
        Assert.Contains("TimeCH[0]: Идет поиск кандидатов: / 8 д", play.Screen);
        Assert.False(shop.SelectParametr[0].activeInHierarchy);

        // A week later the pack arrives through the news queue and its screen opens.
        play.Until(() => shop.CardParent.enabled, 60);
        Assert.Equal(28, play.Sv.day);
        Assert.True(Times.instance.pauseBool);
        Assert.Same(shop.PachkaSprite[0], shop.Pachka.sprite);
        play.Do("ShopScript.CreatCard");
        Assert.All(shop.NameCard, n => Assert.False(string.IsNullOrEmpty(n.text)));
        Assert.Equal(new[] { "свободно", "свободно" }, shop.NameCardWorker.Take(2).Select(n => n.text));
        var first = (shop.NameCard[0].text, shop.DisainCard[0].text, shop.TexnolCard[0].text, shop.SpeedCard[0].text);
        // ChangeWorker true shifts the cards so the first card's stats end up in slot 2.
        play.Do("ShopScript.ChangeWorker true");
        Assert.Equal(first, (shop.NameCard[2].text, shop.DisainCard[2].text, shop.TexnolCard[2].text, shop.SpeedCard[2].text));

        // Choosing seat 1 marks it red; SureWorker seats a worker with that card's skills there,
        // empties the pack list, closes the panel and unpauses.
        play.Do("ShopScript.SelectChangherWorker 1");
        Assert.Equal(Color.red, shop.NameCardWorker[1].color);
        play.Do("ShopScript.SureWorker");
        var seat = play.Sv.Studio.ListWorker[1];
        Assert.True(seat.inPlace && !play.Sv.Studio.ListWorker[0].inPlace);
        Assert.Equal((first.Item2, first.Item3, first.Item4), (seat.Disain.ToString(), seat.Texnol.ToString(), seat.Speed.ToString()));
        Assert.Empty(play.Sv.CardList);
        Assert.False(shop.CardParent.enabled || Times.instance.pauseBool);
        Assert.True(StudioScript.instance.Workerobj[1].activeSelf);
    }

    [Fact]
    public void TheStoreDeclinesAPurchaseFromTheGameAndOnlyACompletedNoadsTurnsTheAdsOff()
    {
        using var play = new Play().NewGame();
        // The donate tab shows the external shop address and keeps every donation card hidden.
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 5");
        Assert.Contains("MenuManager/Knopki/Shop/HttpShop: https://plati.razrabu", play.Screen);
        Assert.All(ShopScript.instance.DonateCard, c => Assert.False(c.activeSelf));
        // Starting a purchase alone changes nothing; only a completed purchase grants the item.
        play.Do("PurchaseManager.BuyProductID noads");
        Assert.False(PurchaseManager.CheckBuyState("noads"));
        Assert.NotEqual("Куплено", ShopScript.instance.Donat1.text);

        // Completing it sets the bought state, adds 3 fans, relabels the button and shows a
        // thank-you message.
        UnityPurchasing.CompletePurchase("noads");
        Assert.True(PurchaseManager.CheckBuyState("noads"));
        Assert.Equal(3, (long)PlayerStats.instance.Data.Fans);
        Assert.Equal("Куплено", ShopScript.instance.Donat1.text);
        Assert.Contains("SMSpanel/Text2: Lumen Forge Team", play.Screen);

        // The no-ads branches: the fast search needs no video, food gives the full 75.
        Advertisement.NextResult = ShowResult.Skipped;
        play.Money = 60000;
        play.Do("MenuManager.SelectVkladka 6", "ShopScript.PressTimeCH 1", "ShopScript.BuyCode");
        Assert.Equal(5, play.Sv.CardCreat.delayTime);
        play.Sv.energi = 40;
        play.Until(() => PlayerStats.instance.UpEnergi.interactable, 6);
        play.Do("PlayerStats.ReklamaHealth");
        Assert.Equal((100f, 9650L), (play.Sv.energi, play.Money));
    }

    [Fact]
    public void ACompletedGoldPackPurchaseBringsFivePacksAndAHiredWorkerStaysWhenTheNextOneOpens()
    {
        using var play = new Play().NewGame();
        play.Sv.isStudio = true;
        var shop = ShopScript.instance;
        // A completed gold_5 purchase queues five packs, and a moment later opens the pack screen
        // with pack sprite 2.
        UnityPurchasing.CompletePurchase("gold_5");
        play.Do("wait 0.1");
        Assert.Equal(5, play.Sv.CardList.Count);
        Assert.True(shop.CardParent.enabled);
        Assert.Same(shop.PachkaSprite[2], shop.Pachka.sprite);

        // Cards from this pack use card background 2.
        play.Do("ShopScript.CreatCard");
        Assert.Same(shop.CardFonSprite[2], shop.FonsCard[0].sprite);
        // Hiring into seat 0 removes one pack and leaves the screen open because four remain.
        play.Do("ShopScript.SelectChangherWorker 0", "ShopScript.SureWorker");
        var hired = play.Sv.Studio.ListWorker[0];
        Assert.True(hired.inPlace);
        Assert.Equal(4, play.Sv.CardList.Count);
        Assert.True(shop.CardParent.enabled);

        // Opening the next pack must not overwrite the worker already seated in seat 0, and seat 1
        // stays free.
        play.Do("ShopScript.CreatCard");
        Assert.Equal(hired, play.Sv.Studio.ListWorker[0]);
        Assert.False(play.Sv.Studio.ListWorker[1].inPlace);
    }
}
