/*
 * Covers the player's daily state through simulated waits and PlayerStats buttons. This includes
 * energy spent by freelance work and restored by food, an ad or rest, and the 45-day debt
 * countdown with the bank's offer. It also covers the cat's prize from year 8, level-ups changing
 * the room, SMS cards timing out, queued news that pause time, and Escape closing bottom panels.
 * DayStart, Work and NoInterstitial set up each case, and Cards counts the SMS cards on screen
 * whose line holds a given text.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Energy, credit, the cat's prize, level-up, messages and news, the back button.</summary>
public class PlayerTests
{
    /// <summary>The start of a day: a day then takes 5.0 to 5.1 s.</summary>
    static void DayStart(Play play)
    {
        // Same as zeroing the day's counters in the calendar tests, but keeping the date.
        play.Sv.secondTime = 0;
        play.Sv.timeDayDelay = 0;
    }

    /// <summary>Takes freelance offer 0, made long: the given tasks, 20 days.</summary>
    static void Work(Play play, int tasks = 60, int pay = 500)
    {
        // With tasks at 1 the design share is 0, so the work is a single task; 100 for both times
        // makes it long.
        var offer = play.Sv.frilanceWork[0];
        (offer.texnolShar, offer.disainShar, offer.moneyWork, offer.timeWork, offer.allTimeWork) = (tasks, tasks > 1 ? tasks : 0, pay, 100, 100);
        // Selecting the offer starts the work, which sets workBool.
        play.Do("MenuManager.JobsPanel", "Frilance.SelectFrilance 0");
        play.Sv.selectFrilanceWork.MGDelay = -1;   // no hacker mini-game on the way
    }

    /// <summary>The Google network has no interstitial to show.</summary>
    static void NoInterstitial() => InterstitialAd.NoFill = true;

    /// <summary>
    /// Each card is one line of Screen, so a count of lines is a count of cards.
    /// </summary>
    static int Cards(Play play, string text) => play.Screen.Split('\n').Count(l => l.Contains("SMS(Clone)") && l.Contains(text));

    [Fact]
    public void EnergyDrainsWhileWorkingAndAtZeroRestGivesItBackWith14DaysOfCosts()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        // One working day takes 4 energy, so 6 becomes 2.
        sv.energi = 6;
        Work(play);
        DayStart(play);
        play.Do("wait 5.1");
        Assert.Equal(2f, sv.energi);
        Assert.Contains("PlayerStats/Health: 2", play.Screen);
        // The low-energy text starts with a markup tag.
        Assert.Contains("PlayerStats/HealthNap: <", play.Screen);
        // Below half energy, the button to restore it becomes available.
        Assert.True(PlayerStats.instance.UpEnergi.interactable);

        // The next day takes energy to 0 rather than below it, and the news pauses time.
        play.Do("wait 5.1");
        Assert.Equal(0f, sv.energi);
        Assert.Contains("PanelNews[0]/infoDie: <size=18>Ann!</size> / Твоя энергия на нуле.", play.Screen);
        Assert.True(Times.instance.pauseBool);
        // The OK button appears only after 2 s.
        play.Do("wait 2");
        Assert.True(PushSent.instance.PressNews[0].activeSelf);
        // Resting fills energy to 100, starts 14 days of costs and lets the clock run again.
        play.Do("PlayerStats.WaitTimeEnergi");
        Assert.Equal((100f, 14, false), (sv.energi, sv.delayReloadHealth, Times.instance.pauseBool));
        Assert.DoesNotContain("PanelNews", play.Screen);

        long money = (long)PlayerStats.instance.Data.Money;
        play.Do("wait 5.1");
        // One cost day lowers delayReloadHealth to 13, energy to 96 and money by 150 to 549, with
        // one card.
        Assert.Equal((13, 96f), (sv.delayReloadHealth, sv.energi));
        Assert.InRange(money - (long)PlayerStats.instance.Data.Money, 150, 549);
        Assert.Equal(1, Cards(play, "Отчисление с карты:(непредвиденные расходы)"));
    }

    [Fact]
    public void FoodOrAnAdRestoreEnergyAndTheButtonIsOffAboveHalf()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        Assert.False(PlayerStats.instance.UpEnergi.interactable);   // full energy: the button is off
        Assert.False(PlayerStats.instance.IndifUpEnergi.activeSelf);

        long money = (long)PlayerStats.instance.Data.Money;
        // 40 is below half energy, so the button is on again after a day.
        sv.energi = 40;
        DayStart(play);
        play.Do("wait 5.1");
        Assert.True(PlayerStats.instance.UpEnergi.interactable);
        // The ad adds 75, and 40 + 75 is held at 100.
        play.Do("PlayerStats.ReklamaHealth");                      // an interstitial is ready: +75, free
        Assert.Equal(100f, sv.energi);

        sv.energi = 30;
        NoInterstitial();
        // 30 + 25 gives 55, which is above half, so the button turns off.
        play.Do("PlayerStats.ReklamaHealth");                      // none: food for 350, +25
        Assert.Equal(55f, sv.energi);
        Assert.Equal(money - 350, (long)PlayerStats.instance.Data.Money);
        Assert.Equal(1, Cards(play, "Отчисление с карты(Еда):"));
        Assert.False(PlayerStats.instance.UpEnergi.interactable);

        // At zero the other choice: an ad video for full energy, no costs after.
        sv.energi = 3;
        // Three energy and a working day reach 0.
        Work(play);
        DayStart(play);
        play.Do("wait 5.1", "wait 2");
        Assert.Equal(0f, sv.energi);
        play.Do("PlayerStats.ReklamaDie");
        // A delayReloadHealth of -1 means no cost days follow.
        Assert.Equal((100f, -1, false), (sv.energi, sv.delayReloadHealth, Times.instance.pauseBool));
        Assert.False(PushSent.instance.Fons.activeSelf);
    }

    [Fact]
    public void DebtStartsTheBanksCountdownAndItsOfferLeaves1500()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        // With delayComunal 0, the bill on this day takes the 100 money below zero.
        PlayerStats.instance.Data.Money = new Securelong(100L);
        sv.delayComunal = 0;
        DayStart(play);
        play.Do("wait 5.1");
        Assert.True((long)PlayerStats.instance.Data.Money < 0);
        // Debt starts a 45-day countdown with a single warning card.
        Assert.Equal(45, sv.delayCredit);
        Assert.Equal(1, Cards(play, "У вас есть полтора месяца на выход из минуса, иначе будут последствия!"));

        // The countdown reaching 0 brings no news yet; the bank's news comes the day after and
        // pauses time.
        sv.delayCredit = 1;
        play.Do("wait 5.1");
        Assert.Equal(0, sv.delayCredit);
        Assert.DoesNotContain("PanelNews", play.Screen);
        play.Do("wait 5.1");
        Assert.Contains("PanelNews[2]/InfoSob: У нас проблемы. Банк требует", play.Screen);
        Assert.True(Times.instance.pauseBool);
        play.Do("wait 2");
        Assert.True(PushSent.instance.PressNews[5].activeSelf && PushSent.instance.ReklamaCredit.interactable);
        // The offer sets money to 1500, not adds to it, and turns the countdown off with -1.
        play.Do("PlayerStats.ReklamaCredit");
        Assert.Equal((1500L, -1, false), ((long)PlayerStats.instance.Data.Money, sv.delayCredit, Times.instance.pauseBool));
        Assert.Contains("PlayerStats/Money: 1500", play.Screen);
        Assert.DoesNotContain("PanelNews", play.Screen);
    }

    [Fact]
    public void MoneyBackAboveZeroStopsTheCountdown()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        PlayerStats.instance.Data.Money = new Securelong(100L);
        NoInterstitial();
        (sv.energi, sv.delayComunal) = (10, 30);
        DayStart(play);
        play.Do("wait 5.1", "PlayerStats.ReklamaHealth");
        Assert.Equal((-250L, 45), ((long)PlayerStats.instance.Data.Money, sv.delayCredit));
        // More spending while in debt neither restarts the countdown nor warns again.
        sv.delayCredit = 30;
        // The second meal makes it -600, and the countdown stays at 30.
        play.Do("PlayerStats.ReklamaHealth");
        Assert.Equal(30, sv.delayCredit);
        Assert.Equal(1, Cards(play, "У вас есть полтора месяца"));

        Work(play, 1, 5000);
        // Waits up to 30 s until workBool falls, so the single task's pay has arrived.
        for (int i = 0; i < 30 && sv.workBool; i++) play.Do("wait 1");
        // -600 + 5000 = 4400 is above zero, so the countdown is cleared to -1.
        Assert.Equal((4400L, -1), ((long)PlayerStats.instance.Data.Money, sv.delayCredit));
    }

    [Fact]
    public void AfterYear7TheCatBringsAPrizeAndTheNextOne20DaysLater()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        (sv.day, sv.mouth, sv.year, sv.delayPriz) = (1, 6, 7, 0);
        DayStart(play);
        play.Do("wait 5.1");
        Assert.False(PlayerStats.instance.PrizB.activeSelf);        // not before year 8
        Assert.Equal(0, Cards(play, "Кот"));

        sv.year = 8;
        // Two days in year 8 show the prize button, with one card though it is offered each day.
        play.Do("wait 5.1", "wait 5.1");
        Assert.True(PlayerStats.instance.PrizB.activeSelf);
        Assert.Equal(1, Cards(play, "Зацени, что принес!"));        // one message, though offered each day

        var before = ((long)PlayerStats.instance.Data.Money, (long)PlayerStats.instance.Data.Fans, sv.op, sv.sience);
        // The prize gives exactly one kind: money 100 to 2500, fans 50 to 250, op 1 to 3 or sience
        // 10 to 25.
        play.Do("PlayerStats.ReklamaPriz");
        var gain = ((long)PlayerStats.instance.Data.Money - before.Item1, (long)PlayerStats.instance.Data.Fans - before.Item2,
            sv.op - before.Item3, sv.sience - before.Item4);
        Assert.Single(new[] { gain.Item1, gain.Item2, gain.Item3, gain.Item4 }, g => g != 0);
        Assert.True(gain.Item1 is 0 or >= 100 and <= 2500 && gain.Item2 is 0 or >= 50 and <= 250
                    && gain.Item3 is 0 or >= 1 and <= 3 && gain.Item4 is 0 or >= 10 and <= 25);
        Assert.Equal(2, Cards(play, "Кот"));
        // Taking the prize adds a second cat card and sets the next prize 20 days away.
        Assert.Equal(20, sv.delayPriz);
        Assert.False(PlayerStats.instance.PrizB.activeSelf);

        // From 1, one day brings the counter to 0 without a prize; the prize shows on the day
        // after.
        sv.delayPriz = 1;
        play.Do("wait 5.1");
        Assert.False(PlayerStats.instance.PrizB.activeSelf);
        play.Do("wait 5.1");
        Assert.True(PlayerStats.instance.PrizB.activeSelf);
    }

    [Fact]
    public void PointsFromWorkRaiseTheLevelWithItsOpAndLevels10And25ChangeTheRoom()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        var room = RoomManager.instance;
        Assert.Same(room.RoomSprite[0], room.RoomImg.sprite);
        Assert.False(room.Window.activeSelf);

        (sv.LVL, sv.LVLscore, sv.op) = (9, 1224, 0);
        Work(play);
        for (int i = 0; i < 10 && sv.LVL == 9; i++) play.Do("wait 1");
        Assert.Equal((10, 60), (sv.LVL, sv.op));
        var screen = play.Screen;
        Assert.Contains("LVLpanel/Text0: Тебе добавлено OP: 60", screen);
        Assert.Contains("LVLpanel/Text1: 10", screen);
        Assert.Contains("LVLpanel/Text2: Твой уровень повышен!", screen);
        Assert.Contains("PlayerStats/LVL: 10", screen);
        // Level 10 switches the room to sprite 1 and shows the window.
        Assert.Same(room.RoomSprite[1], room.RoomImg.sprite);
        Assert.True(room.Window.activeSelf);

        (sv.LVL, sv.LVLscore) = (24, 3224);
        for (int i = 0; i < 10 && sv.LVL == 24; i++) play.Do("wait 1");
        Assert.Equal((25, 195), (sv.LVL, sv.op));
        Assert.Same(room.RoomSprite[2], room.RoomImg.sprite);
    }

    [Fact]
    public void SmsCardsLeaveAfter8SecondsOldestFirstAndNewsShowOneAtATime()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        NoInterstitial();
        sv.energi = 10;
        DayStart(play);
        play.Do("wait 5.1", "PlayerStats.ReklamaHealth");
        // Two food cards are shown 3 s apart.
        var first = PushSent.instance.SMS.Last();
        play.Do("wait 3", "PlayerStats.ReklamaHealth");
        var second = PushSent.instance.SMS.Last();
        Assert.Equal(2, Cards(play, "Еда"));
        // At this point the first card has been up 7.6 s and plays its closing animation, while
        // the second has been up 4.6 s and is still opening.
        play.Do("wait 4.6");
        Assert.Equal(("AttMoneyClose", "AttMoneyOpen"), (first.GetComponent<Animation>().playing, second.GetComponent<Animation>().playing));
        // At 8.1 s the first card is gone, while the second, at 5.1 s, stays.
        play.Do("wait 0.5");
        Assert.Equal(1, Cards(play, "Еда"));
        Assert.DoesNotContain(first, PushSent.instance.SMS);
        Assert.Contains(second, PushSent.instance.SMS);
        // The second card reaches 8.1 s and leaves the list empty.
        play.Do("wait 3");
        Assert.Equal(0, Cards(play, "Еда"));
        Assert.Empty(PushSent.instance.SMS);

        // 31/12/07: the day's news and the cat's news behind it.
        (sv.day, sv.mouth, sv.year) = (30, 12, 7);
        // Arriving at 31/12/07 shows news 18 first, while the cat's news waits behind it.
        DayStart(play);
        play.Do("wait 5.1");
        Assert.Contains("PanelNews[1]/ZagalovokNews: " + LangManager.Instance.lng.NewsArray[18].Text1, play.Screen);
        Assert.DoesNotContain("InfoSob", play.Screen);
        // Closing the first news brings up the cat's news in its place, keeping time paused.
        play.Do("wait 2", "PushSent.CloseNews");
        Assert.Contains("PanelNews[2]/InfoSob: <size=18>Ann!</size> / Тут такое дело... Вообщем <color=#1A7EA7>я купил кота", play.Screen);
        Assert.DoesNotContain("PanelNews[1]", play.Screen);
        Assert.True(Times.instance.pauseBool);
        // The next one's OK button comes 2 s later: a second quick tap finds nothing to press.
        Assert.False(PushSent.instance.PressPanel.activeSelf);
        play.Do("wait 2");
        Assert.True(PushSent.instance.PressPanel.activeSelf);
        // Closing the last queued news removes the overlay, restarts the clock and puts the cat in
        // the room.
        play.Do("PushSent.CloseNews");
        Assert.False(PushSent.instance.Fons.activeSelf || Times.instance.pauseBool);
        Assert.True(RoomManager.instance.CatAct.activeSelf);
    }

    [Fact]
    public void ANewsOverAStageLeavesTheStagePaused()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        // The game's first points take 4 ticks; the last of them ends the day 31/12/06.
        (sv.day, sv.mouth, sv.year, sv.secondTime, sv.timeDayDelay, sv.tutors[1]) = (31, 12, 6, 0, 1, true);
        // timeDayDelay 1 shortens the day, so the stage panel and the 01/01/07 news open together.
        play.Do("MenuManager.CreatPanel", "ConceptGame.SelectSize 1", "ConceptGame.SetName Test", "ConceptGame.SelectShanr 0",
            "ConceptGame.SelectTematic " + sv.sortTematiks[0], "ConceptGame.SelectPlatform 0", "ConceptGame.SelectEngien 0",
            "ConceptGame.SureConcept", "wait 4.5");
        Assert.True(MiniIndi.instance.StagePanel[0].activeSelf);
        Assert.Contains("Times/Timers[0]: 01/01/07", play.Screen);
        Assert.Contains("PanelNews[1]/ZagalovokNews: ", play.Screen);
        // After the news is closed, 5.2 s pass with no day change: the open stage panel keeps time
        // paused.
        play.Do("wait 2", "PushSent.CloseNews", "wait 5.2");
        Assert.False(PushSent.instance.Fons.activeSelf);
        Assert.True(Times.instance.pauseBool && MiniIndi.instance.StagePanel[0].activeSelf);
        Assert.Equal(1, sv.day);
    }

    [Fact]
    public void EscapeClosesTheOpenBottomPanel()
    {
        using var play = new Play();
        play.NewGame();
        var knopki = MenuManager.instance.Knopki;
        play.Do("MenuManager.ShopPanel");
        Assert.Contains("Knopki/Shop/HttpShop: Home page", play.Screen);
        play.Do("key Escape");
        Assert.DoesNotContain("Knopki/Shop", play.Screen);
        // A second ShopPanel call opens it again rather than closing it.
        play.Do("MenuManager.ShopPanel");                          // opens again: the panel knows it was closed
        Assert.Contains("Knopki/Shop/HttpShop: Home page", play.Screen);

        // Opening Znanie after Jobs leaves only Znanie open, so one Escape closes everything.
        play.Do("MenuManager.JobsPanel", "MenuManager.ZnaniePanel");
        Assert.Contains("Knopki/Znanie/", play.Screen);
        play.Do("key Escape");
        Assert.DoesNotContain("Knopki/", play.Screen);
        // None of the bottom panel names is still set in Knopki after Escape.
        Assert.DoesNotContain(new[] { "Jobs", "Znanie", "Shop", "Achivment", "Creat", "Studio" }, knopki.GetBool);
        play.Do("key Escape");                                     // nothing open: nothing opens
        Assert.DoesNotContain("Knopki/", play.Screen);
    }
}
