/*
 * Each test starts a new game driven by Play and reaches a video offer. It sets
 * Advertisement.NextResult to a result other than finished, calls the route and checks that
 * nothing changed, then calls the route again and checks the reward. The second call pays without
 * NextResult being reset, so the tests rely on the set result covering only the next video.
 */
using System;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rewards behind a video (AdManager): each route gives its reward, a video not watched to the end none.</summary>
public class AdTests
{
    [Fact]
    public void AtZeroEnergyTheVideoGivesTheEnergyBack()
    {
        using var play = new Play().NewGame();
        var offer = play.Sv.frilanceWork[0];
        (offer.texnolShar, offer.disainShar, offer.moneyWork, offer.timeWork, offer.allTimeWork) = (200, 200, 9000, 125, 125);
        play.Do("MenuManager.JobsPanel", "Frilance.SelectFrilance 0");
        play.Sv.energi = 3;
        play.Until(() => PushSent.instance.PanelNews[0].activeInHierarchy, 20);
        Assert.Equal(0, play.Sv.energi);
        Assert.True(PushSent.instance.ReklamaDie.interactable);

        Advertisement.NextResult = ShowResult.Skipped;
        play.Do("PlayerStats.ReklamaDie");
        Assert.Equal(0, play.Sv.energi);
        Assert.True(PushSent.instance.PanelNews[0].activeInHierarchy);
        play.Do("PlayerStats.ReklamaDie");
        Assert.Equal(100, play.Sv.energi);
        // The panel must be closed and the pause lifted, so the game runs on after the reward.
        Assert.False(PushSent.instance.PanelNews[0].activeInHierarchy || Times.instance.pauseBool);
    }

    [Fact]
    public void TheNewAvatarIsSavedAfterTheVideo()
    {
        using var play = new Play().NewGame();
        play.Do("MenuManager.StatsPanelOpen true", "PlayerStats.OpenChangeAvatar true", "PlayerStats.SelectAvatar 2");
        // Avatar 2 takes no video, so the button stays off; choosing avatar 4 turns it on.
        Assert.False(PlayerStats.instance.Reklamabttn.interactable);
        play.Do("PlayerStats.SelectAvatar 4");
        Assert.True(PlayerStats.instance.Reklamabttn.interactable);
        // The failed video must keep the avatar chosen earlier, 2, in the save.
        Advertisement.NextResult = ShowResult.Failed;
        play.Do("PlayerStats.ReklamaChangeAvatar");
        Assert.Equal(2, play.Sv.avatarId);
        play.Do("PlayerStats.ReklamaChangeAvatar");
        Assert.Equal(4, play.Sv.avatarId);
        Assert.False(PlayerStats.instance.PanelChangeAvatar.activeSelf);
        Assert.Same(PlayerStats.instance.SpriteAvatar[4], PlayerStats.instance.AvatarPlayer[0].sprite);
    }

    [Fact]
    public void TheCatsPrizeComesAfterTheVideo()
    {
        using var play = new Play().NewGame();
        (play.Sv.year, play.Sv.delayPriz) = (8, 0);
        var stats = PlayerStats.instance;
        play.Until(() => stats.PrizB.activeSelf, 6);
        Assert.Contains("SMSpanel/Text1: Зацени, что принес!", play.Screen);
        // Money, fans, op and sience are captured as one tuple, so a change in any of them after
        // the video counts as the prize being paid.
        var before = (play.Money, (long)stats.Data.Fans, play.Sv.op, play.Sv.sience);

        Advertisement.NextResult = ShowResult.Skipped;
        play.Do("PlayerStats.ReklamaPriz");
        Assert.True(stats.PrizB.activeSelf);
        Assert.Equal(before, (play.Money, (long)stats.Data.Fans, play.Sv.op, play.Sv.sience));
        play.Do("PlayerStats.ReklamaPriz");
        Assert.False(stats.PrizB.activeSelf);
        Assert.Equal(20, play.Sv.delayPriz);
        Assert.NotEqual(before, (play.Money, (long)stats.Data.Fans, play.Sv.op, play.Sv.sience));
        Assert.Contains("SMSpanel/Text2: Кот", play.Screen);
    }

    [Fact]
    public void TheVideoShortensTheRecruitingSearchToFiveDays()
    {
        using var play = new Play().NewGame();
        play.Money = 100000;
        play.Do("MenuManager.ShopPanel", "MenuManager.SelectVkladka 6", "ShopScript.PressTimeCH 1");
        Advertisement.NextResult = ShowResult.Skipped;
        play.Do("ShopScript.BuyCode");
        Assert.Equal(-1, play.Sv.CardCreat.delayTime);
        play.Do("ShopScript.BuyCode");
        Assert.Equal(5, play.Sv.CardCreat.delayTime);
        Assert.Contains("TimeCH[0]: Идет поиск кандидатов: / 6 д", play.Screen);
    }

    [Fact]
    public void AfterTheCreditCountdownTheVideoLeavesTheAccountAt1500()
    {
        using var play = new Play().NewGame();
        // In debt, one day left of the bank's 45 (the state the job starts from).
        play.Money = -4000;
        play.Sv.delayCredit = 1;
        play.Until(() => PushSent.instance.PanelNews[2].activeInHierarchy, 12);
        Assert.Contains("InfoSob: У нас проблемы. Банк требует", play.Screen);
        // Two more steps after the bank's warning open press news 5 with the credit video enabled.
        play.Do("wait 2");
        Assert.True(PushSent.instance.PressNews[5].activeInHierarchy && PushSent.instance.ReklamaCredit.interactable);

        Advertisement.NextResult = ShowResult.Skipped;
        play.Do("PlayerStats.ReklamaCredit");
        Assert.Equal(-4000, play.Money);
        play.Do("PlayerStats.ReklamaCredit");
        // The finished video replaces the debt of 4000 with a balance of 1500 and sets the
        // countdown to -1.
        Assert.Equal(1500, play.Money);
        Assert.Equal(-1, play.Sv.delayCredit);
        Assert.False(PushSent.instance.PanelNews[2].activeInHierarchy);
    }
}
