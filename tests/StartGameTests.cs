/*
 * Covers the path from the start menu into play: the start tutorial with its input checks and the
 * preset it leaves, a save written on quit and read on the next launch, and the rule that a save
 * with the first tutorial unfinished is dropped. The last test reads both language files directly
 * and checks the array lengths the game indexes by position.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new game through the start tutorial, and a saved game that continues.</summary>
public class StartGameTests
{
    [Fact]
    public void NewGameRunsTheStartTutorialIntoTheStartingPreset()
    {
        using var play = new Play();
        // The wait covers the start animation and the load of scene 1, where the start tutorial
        // opens on stage 0.
        play.Do("StartMenu.StartGames", "wait 1.2");
        Assert.Contains("StageTE: " + LangManager.Instance.lng.StartTutorStage[0], play.Screen);
        // No avatar chosen, then an empty name: the page stays.
        play.Do("Tutors.NextPage_Start", "Tutors.PressAvatar 2", "Tutors.NextPage_Start", "Tutors.PressNamePlayer ", "Tutors.NextPage_Start");
        Assert.Contains("StageTE: " + LangManager.Instance.lng.StartTutorStage[1], play.Screen);
        // The loop relies on the tutorial object being destroyed when it finishes, because Unity
        // converts a destroyed object to false.
        play.Do("Tutors.PressNamePlayer Ann", "Tutors.NextPage_Start");
        while (Tutors.instance) play.Do("Tutors.NextPage_Start");

        var sv = play.Sv;
        Assert.True(sv.tutors[0]);
        Assert.Equal(("Ann", 2, 100f), (sv.namePlayer, sv.avatarId, sv.energi));
        Assert.Equal((20, 12, 6), (sv.day, sv.mouth, sv.year));
        Assert.Equal(10000, (long)PlayerStats.instance.Data.Money);
        // The preset shuffles the 42 topics as a permutation, spreads platform shares summing to
        // 100, and gives every freelance job either a payment or no skill shares.
        Assert.Equal(Enumerable.Range(0, 42), sv.sortTematiks.OrderBy(t => t));
        Assert.Equal(100, sv.platformProc.Sum());
        Assert.All(sv.frilanceWork, w => Assert.True(w.moneyWork > 0 || w.texnolShar + w.disainShar == 0));
        var screen = play.Screen;
        // The date is shown as two-digit day, month and year, and the starting money appears as a
        // green +10000 entry.
        Assert.Contains("Timers[0]: 20/12/06", screen);
        Assert.Contains("Text0: <color=#30B454>+10000</color>", screen);
        Assert.Contains("InfoSob: Привет, <size=18>Ann</size>", screen);
        // Freelance job 4 is absent until the greeting news is closed and the jobs panel is
        // opened.
        Assert.DoesNotContain("IzdatelTE[4]: ", screen);
        play.Do("wait 3.1", "PushSent.CloseNews", "MenuManager.JobsPanel");
        Assert.Contains("workFrilance[4]/IzdatelTE[4]: ", play.Screen);
    }

    [Fact]
    public void QuitSavesAndTheNextStartContinues()
    {
        using (var play = new Play())
        {
            play.NewGame("Bob").Do("wait 12");
            var before = (play.Sv.day, (long)PlayerStats.instance.Data.Money);
            // Quitting writes the save, and Launch restarts scene 0, which reads it back to show
            // the saved name before starting.
            Engine.Quit();
            Host.Launch();
            Assert.Contains("NamePlayer[0]: Bob", play.Screen);
            play.Do("StartMenu.StartGames", "wait 1.2");
            Assert.Null(Tutors.instance);
            Assert.Equal("Bob", play.Sv.namePlayer);
            // The continued game must keep the day and money from before quitting, with no
            // tutorial, and with time running.
            Assert.Equal(before, (play.Sv.day, (long)PlayerStats.instance.Data.Money));
            Assert.Contains("PlayerStats/Money: " + before.Item2, play.Screen);
            Assert.True(Times.instance.GameOn);
        }
    }

    [Fact]
    public void ASaveWithTheFirstTutorialUnfinishedIsDroppedForANewGame()
    {
        using var play = new Play();
        // A default Save has the first tutorial flag unset, so the start replaces it with a new
        // game and runs the tutorial.
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(new Save { namePlayer = "Old" }));
        play.Do("StartMenu.StartGames", "wait 1.2");
        Assert.NotNull(Tutors.instance);
        Assert.NotEqual("Old", JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SavesGame")).namePlayer);
    }

    [Fact]
    public void TheLanguageFilesHoldWhatTheCodeIndexes()
    {
        foreach (var language in new[] { "ru_RU", "en_US" })
        {
            var lng = JsonUtility.FromJson<Lang>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Language", language + ".json")));
            // Both languages must have the same array lengths, because code indexes these arrays
            // by fixed positions.
            Assert.Equal(new[] { 155, 11, 5, 9, 4, 7, 4, 8, 22, 6, 6, 5, 4, 6, 42, 11, 3 },
                new[] { lng.NewsArray.Length, lng.CPU.Length, lng.MotherBoard.Length, lng.GPU.Length, lng.Operativka.Length, lng.Corpus.Length,
                    lng.Monitor.Length, lng.Console.Length, lng.Phone.Length, lng.Litra.Length, lng.funcTexnol.Length, lng.funcDisain.Length,
                    lng.funcSound.Length, lng.GameZhanar.Length, lng.NameTematic.Length, lng.NamePlatforms.Length, lng.GameStage.Length });
            Assert.All(lng.MiniGame_1, block => Assert.Equal(block.Text.Length, block.Word.Length));
            Assert.All(lng.JobsFrilance, job => Assert.Equal(2, job.string2.Length));
            Assert.All(lng.GameStage, stage => Assert.Equal(3, stage.string3.Length));
            Assert.False(string.IsNullOrEmpty(lng.NewGame));
        }
    }
}
