/*
 * Exercises the start menu's cloud save and the Play Games achievements across relaunches of the
 * host. A save uploaded with UpdateSave stays in the cloud after the local copy is removed, and
 * can be selected and started again. A stored save that the menu rejects is deleted and leaves an
 * earlier cloud copy in place. An achievement unlocked from stored money is reported online, and
 * restored from there when the local flag is cleared. PlayerPrefs key "SavesGame" holds the local
 * save in every case.
 */
using UnityEngine;
using Xunit;

/// <summary>The cloud save through the start menu, and achievements kept online by Play Games.</summary>
public class CloudSaveTests
{
    [Fact]
    public void ALocalSaveGoesToTheCloudAndComesBack()
    {
        using var play = new Play();
        // The 6 s wait moves the day on, giving a value to compare after the round trip.
        play.NewGame("Ann").Do("wait 6");
        var day = play.Sv.day;
        // Quitting writes the save under "SavesGame", which the relaunch then finds.
        Engine.Quit();
        Host.Launch();
        var menu = StartMenu.Instance;
        play.Do("StartMenu.Setting true");
        // With a local save and nothing uploaded, panel 1 with its upload button shows.
        Assert.True(menu.PanelGoogleSave[1].activeSelf && !menu.PanelGoogleSave[0].activeSelf);
        Assert.True(menu.PanelGoogleSaveTrueBttn.activeSelf);
        // After the upload, panel 0 lists the cloud copy by the player's name.
        play.Do("StartMenu.UpdateSave");
        Assert.True(menu.PanelGoogleSave[0].activeSelf && !menu.PanelGoogleSave[1].activeSelf);
        Assert.Contains("PanelGoogleSave[0]/NamePlayerGoogle: Ann", play.Screen);

        // RemoveSave takes effect only after SureSetting true, and it deletes the local key.
        play.Do("StartMenu.SureSetting true", "StartMenu.RemoveSave");
        Assert.False(PlayerPrefs.HasKey("SavesGame"));
        Host.Launch();
        play.Do("StartMenu.Setting true");
        Assert.Contains("PanelGoogleSave[0]/NamePlayerGoogle: Ann", play.Screen);
        Assert.Contains("PanelGoogleSave[0]/StudioNameGoogle: Фрилансер", play.Screen);
        // With no local save, there is nothing for the cloud copy to overwrite, so no rewrite
        // prompt appears.
        Assert.False(StartMenu.Instance.RewriteGoogleSave.activeSelf);

        // SelectSave fills the new-game panel from the cloud copy, and StartGames then loads it.
        play.Do("StartMenu.SelectSave");
        Assert.Contains("conGame/NamePlayer[0]: Ann", play.Screen);
        play.Do("StartMenu.StartGames", "wait 1.2");
        // No tutorial object is created for the loaded game.
        Assert.Null(Tutors.instance);
        Assert.Equal(("Ann", day), (play.Sv.namePlayer, play.Sv.day));
    }

    [Fact]
    public void ADroppedSaveIsNoLocalSaveAndLeavesTheCloudCopy()
    {
        using var play = new Play();
        // Drop stores a bare Save that has only a name, then relaunches and opens the settings.
        void Drop()
        {
            PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(new Save { namePlayer = "Bob" }));
            Host.Launch();
            play.Do("StartMenu.Setting true");
        }
        Drop();
        // Such a save is treated as no save: the panel asks for a new story and offers no upload.
        Assert.Contains("PanelGoogleSaveTrue: Создай свою историю в главном меню!", play.Screen);
        Assert.False(StartMenu.Instance.PanelGoogleSaveTrueBttn.activeSelf);

        play.NewGame("Ann");
        Engine.Quit();
        Host.Launch();
        play.Do("StartMenu.Setting true", "StartMenu.UpdateSave");
        Drop();
        // The bare save is deleted at launch, while Ann's earlier cloud copy is still listed.
        Assert.False(PlayerPrefs.HasKey("SavesGame"));
        Assert.Contains("PanelGoogleSave[0]/NamePlayerGoogle: Ann", play.Screen);
        Assert.False(StartMenu.Instance.RewriteGoogleSave.activeSelf);
    }

    [Fact]
    public void ACloudSaveOfAnotherVersionIsOfferedAsAnUpgrade()
    {
        using var play = new Play();
        // Setting only tutors[0] gives a save that differs from the ones a played game writes.
        var old = new Save { namePlayer = "Old" };
        old.tutors[0] = true;
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(old));
        Host.Launch();
        var menu = StartMenu.Instance;
        play.Do("StartMenu.Setting true", "StartMenu.UpdateSave");
        Assert.True(menu.PanelGoogleSave[0].activeSelf);
        // Reopening the settings puts the menu back on the upload panel, and it lists no cloud
        // name.
        play.Do("StartMenu.Setting false", "StartMenu.Setting true");
        Assert.True(menu.PanelGoogleSave[1].activeSelf && !menu.PanelGoogleSave[0].activeSelf);
        Assert.DoesNotContain("NamePlayerGoogle", play.Screen);
    }

    [Fact]
    public void AnUnlockedAchievementIsReportedAndRestoredFromPlayGames()
    {
        using var play = new Play();
        play.NewGame();
        Engine.Quit();
        // The stored save is edited between Quit and Launch, so the start reads the changed money
        // total.
        var sv = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SavesGame"));
        sv.statsPlayer.allMoney = 25000; // "Первые деньги" at 20000
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
        Host.Launch();
        play.Do("StartMenu.StartGames", "wait 1.2");
        // On start, the money total unlocks achievement 3 and reports it to Play Games.
        Assert.True(play.Sv.unlockAchivment[3].State);
        Assert.True(GoogleOnline.Instance.ChekAchGoolge("ACHIEVEMENT_3"));

        // The local flag lost: signed in, the next start takes it from Play Games.
        Engine.Quit();
        sv = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SavesGame"));
        // A fresh AchParametr clears the flag, and zero money rules out unlocking it again from
        // the counter.
        sv.unlockAchivment[3] = new AchParametr();
        sv.statsPlayer.allMoney = 0;
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
        Host.Launch();
        play.Do("StartMenu.StartGames", "wait 1.2");
        Assert.True(play.Sv.unlockAchivment[3].State);
        // The restore brings back only reported achievements; 4 was never reported.
        Assert.False(GoogleOnline.Instance.ChekAchGoolge("ACHIEVEMENT_4"));
    }
}
