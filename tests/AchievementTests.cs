/*
 * Checks achievements in a new game. The first case starts a game concept named devtycoon and
 * checks that this unlocks achievement 17 and only that one. It then checks the Play Games report
 * and the achievements panel. The second case lets daily updates unlock achievements from the
 * level and freelance money counters. It also checks that an unlock stays when a counter later
 * falls.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Achievements: values reach their targets and unlock, once; the panel lists them.</summary>
public class AchievementTests
{
    [Fact]
    public void TheNamedPuzzleGameUnlocksItsAchievementOnceAndThePanelListsIt()
    {
        using var play = new Play().NewGame();
        // Setting tutors[1] skips the tutorial pages the create panel otherwise opens with.
        play.Sv.tutors[1] = true;
        // The topic is looked up by its position in sortTematiks; a value of 25 counts as learned,
        // so SelectTematic 10 is accepted.
        play.Sv.UnlockTematick[System.Array.IndexOf(play.Sv.sortTematiks, 10)] = 25;
        play.Do("MenuManager.CreatPanel", "ConceptGame.SelectSize 1", "ConceptGame.SetName devtycoon", "ConceptGame.SelectShanr 3",
            "ConceptGame.SelectTematic 10", "ConceptGame.SelectPlatform 0", "ConceptGame.SelectEngien 0", "ConceptGame.SureConcept");
        Assert.True(play.Sv.unlockAchivment[17].State);
        Assert.True(play.Sv.songDT);
        Assert.False(play.Sv.unlockAchivment[18].State || play.Sv.unlockAchivment[19].State || play.Sv.unlockAchivment[11].State);
        // Exactly one match shows the unlock message was shown once, not repeated.
        Assert.Single(Regex.Matches(play.Screen, "Text1: Ностальгия"));
        Assert.True(GoogleOnline.Instance.ChekAchGoolge("ACHIEVEMENT_17"));

        play.Do("MenuManager.AchivmentPanel");
        var screen = play.Screen;
        Assert.Contains("ArrayAch[17].NameTE: Ностальгия", screen);
        Assert.Contains("ArrayAch[17].ProgressTE: <color=#30B454>Открыто</color>", screen);
        // Achievement 3 counts against 20000, so the starting 10000 shows as half done.
        Assert.Contains("ArrayAch[3].ProgressTE: 10000/20000", screen);
        Assert.Contains("ArrayAch[18].ProgressTE: 0/1", screen);
    }

    [Fact]
    public void TheDailyUpdateUnlocksFromTheSavesOwnCounters()
    {
        using var play = new Play().NewGame();
        play.Sv.LVL = 10;
        play.Sv.statsPlayer.moneyFrillance = 9999;
        play.Days(1);
        // With LVL 10 and 9999 freelance money, only 6 and 7 unlock among 0 to 34, while 24 only
        // records 9999 as its progress.
        var unlocked = Enumerable.Range(0, 35).Where(i => play.Sv.unlockAchivment[i].State).ToArray();
        Assert.Equal(new[] { 6, 7 }, unlocked);
        Assert.Equal(9999, play.Sv.unlockAchivment[24].Vaule);
        // Dropping LVL to 5 does not lock 7 again, though achievement 8's value follows the new
        // level down to 5.
        play.Sv.LVL = 5;
        play.Days(1);
        Assert.True(play.Sv.unlockAchivment[7].State);
        Assert.Equal(5, play.Sv.unlockAchivment[8].Vaule);
    }
}
