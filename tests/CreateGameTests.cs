/*
 * Follows a game through development. The concept screen takes its cost and starts work, and three
 * stages are set with MiniIndi sliders. Debugging points build up, and PressReliz puts the game on
 * sale with a critics' mark. Weekly sales pay money and fans until the sale ends, and the game
 * then moves into the statistics top list. Helpers build a concept from ConceptGame commands or
 * jump straight to the debugging stage, so that the mark formula, top list order, platform
 * licences and ad campaigns can each be tested alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The concept screen, the stages, debugging, the release, the sales and the statistics.</summary>
public class CreateGameTests
{
    /// <summary>
    /// The first entry of sortTematiks is a topic the new game already knows, so SelectTematic
    /// accepts it.
    /// </summary>
    static int LearnedTopic(Play play) => play.Sv.sortTematiks[0];

    /// <summary>
    /// Concept fills in the concept but does not confirm it; callers press SureConcept when they
    /// need it.
    /// </summary>
    static void Concept(Play play, string name, int genre, int topic, int platform = 0) =>
        play.Do("ConceptGame.SelectSize 1", "ConceptGame.SetName " + name, "ConceptGame.SelectShanr " + genre, "ConceptGame.SelectTematic " + topic,
            "ConceptGame.SelectPlatform " + platform, "ConceptGame.SelectEngien 0");

    /// <summary>A game at the debugging stage, as the last stage leaves it.</summary>
    static void Debugging(Play play, int texnol, int disain, int bugs, int topic)
    {
        // Stage 4 with gameCreatBool set is the state the last stage leaves, so PressReliz works
        // at once with exactly these points and bugs.
        play.Sv.GameConcept = new Concept(1, "Test", play.Sv.year, 0, topic, 0, 1000, 0);
        play.Sv.CreatGame.Stage = 4;
        (play.Sv.CreatGame.TexnolBall, play.Sv.CreatGame.DisainBall, play.Sv.CreatGame.BagBall) = (texnol, disain, bugs);
        play.Sv.gameCreatBool = true;
    }

    [Fact]
    public void AGameGoesFromTheConceptThroughTheStagesToReleaseSalesAndStatistics()
    {
        using var play = new Play().NewGame();
        play.Do("MenuManager.CreatPanel");
        // Without tutors[1], opening the panel first shows tutorial pages, which are paged through
        // until Tutors.instance is gone.
        Assert.Contains("CreatStageTE: " + LangManager.Instance.lng.CreatTutorStage[0], play.Screen);
        while (Tutors.instance) play.Do("Tutors.NextPage_Creat");
        Assert.Contains("ConceptPanel/TitelTE[0]: " + LangManager.Instance.lng.TitelConcept[0], play.Screen);
        Concept(play, "Foo", 0, LearnedTopic(play));
        play.Do("ConceptGame.SureConcept");
        Assert.True(play.Sv.gameCreatBool);
        // The new game starts with 10000; the concept costs 1000.
        Assert.Equal(9000, (long)PlayerStats.instance.Data.Money);
        // yearGame 6 is the year the new game starts in.
        Assert.Equal(("Foo", 1000, 6), (play.Sv.GameConcept.nameGame, play.Sv.GameConcept.minusMoney, play.Sv.GameConcept.yearGame));

        (play.Sv.texnolPlayer, play.Sv.disainPlayer) = (1000, 0);
        // Each stage opens its panel after some days; the sliders are set and NextPage starts that
        // stage's timer.
        for (int stage = 1; stage <= 3; stage++)
        {
            while (!MiniIndi.instance.StagePanel[0].activeSelf) play.Days(1);
            Assert.Equal(stage, play.Sv.CreatGame.Stage);
            Assert.Contains("StagePanel[0]/InfStage: Foo", play.Screen);
            play.Do("MiniIndi.Polzunok1 40", "MiniIndi.Polzunok3 20", "MiniIndi.NextPage");
            Assert.True(play.Sv.CreatGame.TimeStage > 0);
        }
        while (play.Sv.CreatGame.Stage != 4) play.Days(1);
        // Points are read once stage 4 is reached, before debugging adds anything else.
        int points = play.Sv.CreatGame.TexnolBall + play.Sv.CreatGame.DisainBall;
        Assert.True(points > 0);
        // Each skill has its own chance of a double point.
        Assert.Contains("TexnolBall(Clone)/Text: +2", play.Screen);
        Assert.DoesNotContain("DisainBall(Clone)/Text: +2", play.Screen);
        // Two more days of debugging run before the create panel shows the bug count.
        play.Days(2);
        play.Do("MenuManager.CreatPanel");
        Assert.Contains("Creat/NameGameTE: Foo", play.Screen);
        Assert.Contains("Creat/BagTE: " + play.Sv.CreatGame.BagBall, play.Screen);

        play.Do("RelizGameScript.PressReliz");
        var game = play.Sv.gameReliz.Single();
        Assert.InRange(game.rate, 1, 10);
        Assert.False(play.Sv.gameCreatBool);
        Assert.Equal((0, 50), (play.Sv.CreatGame.Stage, play.Sv.GameConcept.idShanr));
        // The mark appears in the release message with one decimal.
        Assert.Contains("Оценка критиков: <color=#1A7EA7>" + game.rate.ToString("#0.0"), play.Screen);
        // With one game out, the average mark is simply that game's mark.
        Assert.Equal((1, game.rate, 1), (play.Sv.statsPlayer.allGameKol, play.Sv.statsPlayer.avergRate, play.Sv.statsPlayer.kolIndi));

        long before = PlayerStats.instance.Data.Money;
        Assert.Equal(0, (long)PlayerStats.instance.Data.Fans);
        play.Days(7);
        // After 7 days one week is counted and its Money is paid in full.
        Assert.Equal(1, game.CountWeek);
        Assert.Equal(before + game.Money, (long)PlayerStats.instance.Data.Money);
        // Fans come with the week's pay, by the mark, and lift the next downloads only a few times.
        Assert.Equal((long)(game.Money * game.rate / 200), (long)PlayerStats.instance.Data.Fans);
        PlayerStats.instance.Data.Fans = new Securelong(50000);
        play.Days(7);
        // Even with 50000 fans, the second week's downloads are capped at four times the first
        // week's.
        Assert.InRange(game.DowlnWeek[1], 1, 4 * game.DowlnWeek[0]);
        // Together that makes 85 days, and the sale has ended.
        play.Days(71);
        Assert.Empty(play.Sv.gameReliz);
        Assert.False(play.Sv.gameRelizBool);
        // The statistics record this game's money and downloads both as totals and as best values.
        Assert.Equal((game.Money, game.Money, (int)game.DowlnAll), (play.Sv.statsPlayer.moneyGame, play.Sv.statsPlayer.maxMoney, play.Sv.statsPlayer.maxDowln));
        Assert.Same(game, play.Sv.statsPlayer.IndiList[0]);

        play.Do("MenuManager.StatsPanelOpen true");
        Assert.Contains("KolGame: Создано игры: / <color=#0C9CDBFF><size=60>1<", play.Screen);
        play.Do("MenuManager.SelectVkladkaStats 1");
        Assert.Contains("TopGame(Clone)/Text3: Foo", play.Screen);
        var row = PlayerStats.instance.Parent.GetComponentsInChildren<UnityEngine.UI.Image>();
        // Image 8 of the row is a bar filled by first-week downloads over DowlnMax.
        Assert.Equal(game.DowlnWeek[0] / game.DowlnMax, row[8].fillAmount);
    }

    [Fact]
    public void TheConceptIsRefusedUntilNamedAndChosen()
    {
        using var play = new Play().NewGame();
        play.Sv.tutors[1] = true;
        play.Do("MenuManager.CreatPanel");
        Concept(play, "", 0, LearnedTopic(play));
        // Size 2 is not taken at the start, so idGamesize stays 1, and an empty name makes
        // SureConcept do nothing.
        play.Do("ConceptGame.SelectSize 2", "ConceptGame.SureConcept");
        Assert.False(play.Sv.gameCreatBool);
        Assert.Equal(1, play.Sv.GameConcept.idGamesize);
        // This finds the first topic id whose learned value, found by its position in
        // sortTematiks, is under 25.
        var unlearned = Enumerable.Range(0, 42).First(t => play.Sv.UnlockTematick[System.Array.IndexOf(play.Sv.sortTematiks, t)] < 25);
        play.Do("ConceptGame.SetName Foo", "ConceptGame.SelectTematic " + unlearned);
        Assert.NotEqual(unlearned, play.Sv.GameConcept.idTematic);
        // Closing and reopening the panel clears the concept, so a name alone is refused and no
        // money is taken.
        play.Do("ConceptGame.OpenConceptPanel false", "MenuManager.CreatPanel", "ConceptGame.SetName Foo", "ConceptGame.SureConcept");
        Assert.False(play.Sv.gameCreatBool);
        Assert.Equal(10000, (long)PlayerStats.instance.Data.Money);
    }

    [Fact]
    public void APlatformWithoutLicenceOffersItAndSellsItForItsPrice()
    {
        using var play = new Play().NewGame();
        play.Sv.tutors[1] = true;
        // The licence offer for platform 1 appears 2.1 s after the platform is chosen.
        play.Do("MenuManager.CreatPanel", "ConceptGame.SelectPlatform 1", "wait 2.1");
        Assert.Contains("PanelNews[2]/InfoSob: Чтобы выпускать игры на <color=#1A7EA7>Nexo Box", play.Screen);
        // With 100 money the purchase is refused and nothing is charged.
        PlayerStats.instance.Data.Money = new Securelong(100);
        play.Do("PushSent.PressBuy true");
        Assert.False(play.Sv.unlocPlatformsLicensie[1]);
        Assert.Equal(100, (long)PlayerStats.instance.Data.Money);
        PlayerStats.instance.Data.Money = new Securelong(10000);
        play.Do("ConceptGame.SelectPlatform 1", "wait 2.1", "PushSent.PressBuy true");
        Assert.True(play.Sv.unlocPlatformsLicensie[1]);
        // The licence costs 4000, leaving 6000, and the platform is chosen right away.
        Assert.Equal((6000, 1), ((long)PlayerStats.instance.Data.Money, play.Sv.GameConcept.idPlatform));
        Assert.DoesNotContain("InfoSob", play.Screen);
        Assert.Contains("PlatformInfTE[1]: " + LangManager.Instance.lng.dolyMarket, play.Screen);
    }

    [Fact]
    public void TheMarkWeighsPointsAgainstTheBestScoreBugsAndTheTrend()
    {
        using var play = new Play().NewGame();
        int topic = LearnedTopic(play);
        // Trending only topic + 1 (mod 42) ensures the test topic is not a trend.
        play.Sv.TrendId = new[] { (topic + 1) % 42, (topic + 1) % 42, (topic + 1) % 42 };
        Debugging(play, 30, 30, 0, topic);
        play.Do("RelizGameScript.PressReliz");
        // 30 + 30 points and no bugs give a mark of 10, and bestScore becomes 60 × 1.1 = 66.
        Assert.Equal(10, play.Sv.gameReliz[0].rate);
        Assert.Equal(60 * 1.1f, play.Sv.bestScore, 3);
        Debugging(play, 15, 15, 10, topic);
        play.Do("RelizGameScript.PressReliz");
        // Half the first game's points gives 10 × 0.5 = 5, minus 10 bugs × 10 / 41 ≈ 2.44, so the
        // mark is about 2.56.
        Assert.Equal(10 * 0.5f - 10 * 10 / 41f, play.Sv.gameReliz[1].rate, 3);
        play.Sv.TrendId[2] = topic;
        Debugging(play, 15, 15, 10, topic);
        play.Do("RelizGameScript.PressReliz");
        // Putting the topic into the trend adds exactly 1, giving about 3.56.
        Assert.Equal(play.Sv.gameReliz[1].rate + 1, play.Sv.gameReliz[2].rate, 3);
        Debugging(play, 1, 1, 50, topic);
        play.Do("RelizGameScript.PressReliz");
        // 1 + 1 points against 50 bugs would go below 1, so the mark is held at 1.
        Assert.Equal(1, play.Sv.gameReliz[3].rate);
        Assert.Equal(4, play.Sv.statsPlayer.allGameKol);
        // Each release adds its own on-sale panel, so four releases give four panels.
        Assert.Equal(4, PanelCount());
    }

    /// <summary>
    /// Counts the GameOnSale clones under ParentReliz, one per game on sale.
    /// </summary>
    static int PanelCount() => RelizGameScript.instance.ParentReliz.GetComponentsInChildren<RectTransform>().Count(t => t.gameObject.name == "GameOnSale(Clone)");

    [Fact]
    public void AFinishedSaleTakesItsPlaceInTheTopListBestMarksFirst()
    {
        using var play = new Play().NewGame();
        var top = play.Sv.statsPlayer.IndiList;
        // Marks 8 and 5 seeded in slots 0 and 1 give the new game a place between them.
        top[0].rate = 8;
        top[1].rate = 5;
        Debugging(play, 30, 30, 0, LearnedTopic(play));
        play.Do("RelizGameScript.PressReliz", "wait 2.1", "PushSent.CloseNews");
        var game = play.Sv.gameReliz[0];
        game.rate = 6;
        (game.CountWeek, game.CountDay) = (11, 83);
        play.Days(1);
        // The finished game is inserted by mark between 8 and 5, which shifts 5 down.
        Assert.Equal(new[] { 8f, 6f, 5f, 0f }, top.Take(4).Select(g => g.rate));
        Assert.Same(game, top[1]);
        Assert.False(play.Sv.gameRelizBool);
        Assert.Equal(0, PanelCount());
        Assert.Contains("Продажи игры Test закончились", play.Screen);
    }

    [Fact]
    public void AnAdCampaignNeedsTheMoneyAndRunsOnceUntilItCoolsDown()
    {
        using var play = new Play().NewGame();
        Debugging(play, 30, 30, 0, LearnedTopic(play));
        play.Do("RelizGameScript.PressReliz", "wait 2.1", "PushSent.CloseNews", "RelizGameScript.SelectReliz 0");
        var game = play.Sv.gameReliz[0];
        // Campaign 3 costs more than the 10000 available, so nothing is bought or charged.
        play.Do("RelizGameScript.BuyAdBoost 3");
        Assert.False(game.Adboost[3]);
        Assert.Equal(10000, (long)PlayerStats.instance.Data.Money);
        // The second tap on campaign 0 while it runs is ignored: 1500 is charged once and the
        // factor is 1.3.
        play.Do("RelizGameScript.BuyAdBoost 0", "RelizGameScript.BuyAdBoost 0");
        Assert.Equal((true, 1.3f), (game.Adboost[0], game.KoefAdBoost[0]));
        Assert.Equal(8500, (long)PlayerStats.instance.Data.Money);
        // After 3 days the campaign ends, its factor returns to 1 and a cooldown blocks buying it
        // again.
        play.Days(3);
        Assert.Equal((false, true, 1f), (game.Adboost[0], game.CooldownTime[0], game.KoefAdBoost[0]));
        play.Do("RelizGameScript.BuyAdBoost 0");
        Assert.False(game.Adboost[0]);
        // Within 7 more days the cooldown clears and the campaign can be bought again.
        play.Days(7);
        Assert.False(game.CooldownTime[0]);
        play.Do("RelizGameScript.BuyAdBoost 0");
        Assert.True(game.Adboost[0]);
    }
}
