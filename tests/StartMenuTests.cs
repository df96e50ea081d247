/*
 * Exercises scene 0 by writing PlayerPrefs or a remote settings file and relaunching the scene
 * through Host.Launch. SaveAndRestart writes a save with the first tutorial flag as given and
 * restarts, so each test can compare the new-game and continue views. The other tests check the
 * language toggle and its persistence, the settings panels and save removal, the link buttons'
 * printed open commands, the timing of the start animation and scene switch, and the rotation of
 * remote news and the update notice.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 0, the start menu: the start screen, the language, the settings, remote news, the links and the start.</summary>
public class StartMenuTests
{
    /// <summary>A save made by the test (first tutorial done), read at the next start.</summary>
    static void SaveAndRestart(string name, bool tutor, bool studio)
    {
        // The studio name is set even for a non-studio save, so the freelancer label in that case
        // must come from the studio flag.
        var sv = new Save { namePlayer = name, avatarId = 2, isStudio = studio, Studio = new StudioParametr { Name = "Mega" } };
        sv.tutors[0] = tutor;
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
        // Relaunching makes StartMenu.Instance a new object, so callers re-read it afterwards.
        Host.Launch();
    }

    [Fact]
    public void TheStartScreenShowsNewGameOrTheSavedPlayer()
    {
        using var play = new Play();
        var menu = StartMenu.Instance;
        Assert.Contains("StartMenu/statusTE: Новая игра", play.Screen);
        Assert.Contains("StartMenu/VersionTE: Ver. 1.0", play.Screen);
        Assert.True(menu.newGame.activeSelf && !menu.conGame.activeSelf);

        // A save with the first tutorial done shows the continue view, and every name, studio and
        // avatar field reads from the save.
        SaveAndRestart("Ann", true, true);
        menu = StartMenu.Instance;
        Assert.True(!menu.newGame.activeSelf && menu.conGame.activeSelf);
        Assert.Contains("StartMenu/statusTE: Продолжить", play.Screen);
        Assert.Contains("conGame/NamePlayer[0]: Ann", play.Screen);
        Assert.All(menu.StudioName, t => Assert.Equal("Mega", t.text));
        Assert.All(menu.NamePlayer, t => Assert.Equal("Ann", t.text));
        Assert.All(menu.Avatar, a => Assert.Same(menu.AvatarSprite[2], a.sprite));
        SaveAndRestart("Ann", true, false);
        Assert.Contains("conGame/StudioName[0]: Фрилансер", play.Screen);

        // The first tutorial unfinished: the save is dropped, "new game".
        SaveAndRestart("Old", false, false);
        Assert.Contains("StartMenu/statusTE: Новая игра", play.Screen);
        Assert.False(PlayerPrefs.HasKey("SavesGame"));
    }

    [Fact]
    public void TheLanguageButtonCyclesAndIsKeptForTheNextStart()
    {
        using var play = new Play();
        // The button switches the language immediately and stores the choice, so the next launch
        // starts in English; a second press switches back.
        play.Do("StartMenu.SwitchBttn");
        Assert.Equal("en_US", PlayerPrefs.GetString("Language"));
        Assert.Equal("New game", LangManager.Instance.lng.NewGame);
        Assert.Contains("langBttnTE: English", play.Screen);

        Host.Launch();
        Assert.Contains("StartMenu/statusTE: New game", play.Screen);
        Assert.Contains("langBttnTE: English", play.Screen);
        play.Do("StartMenu.SwitchBttn");
        Assert.Equal("ru_RU", PlayerPrefs.GetString("Language"));
        Assert.Equal("Новая игра", LangManager.Instance.lng.NewGame);
        Assert.Contains("langBttnTE: Русский", play.Screen);
    }

    [Fact]
    public void SettingsShowTheLocalSaveAndRemoveIt()
    {
        using var play = new Play();
        var menu = StartMenu.Instance;
        // With no save, settings show the second local-save panel; once a save exists, the first
        // panel with the player's name appears instead.
        play.Do("StartMenu.Setting true");
        Assert.True(menu.Panels[1].activeSelf && !menu.Panels[0].activeSelf);
        Assert.True(menu.SaveLocalPanels[1].activeSelf && !menu.SaveLocalPanels[0].activeSelf);
        play.Do("StartMenu.Setting false");
        Assert.True(menu.Panels[0].activeSelf && !menu.Panels[1].activeSelf);

        SaveAndRestart("Ann", true, false);
        menu = StartMenu.Instance;
        play.Do("StartMenu.Setting true");
        Assert.True(menu.SaveLocalPanels[0].activeSelf && !menu.SaveLocalPanels[1].activeSelf);
        Assert.Contains("SaveLocalPanels[0]/NamePlayer[1]: Ann", play.Screen);
        play.Do("StartMenu.SureSetting true");
        Assert.True(menu.SurePanel.activeSelf);
        // Removing the save deletes the key and reloads the scene, which is why a different
        // StartMenu instance and the new-game view follow.
        play.Do("StartMenu.RemoveSave");
        Assert.False(PlayerPrefs.HasKey("SavesGame"));
        Assert.NotSame(menu, StartMenu.Instance);
        Assert.Contains("StartMenu/statusTE: Новая игра", play.Screen);
        Assert.DoesNotContain("Ann", play.Screen);
    }

    [Fact]
    public void TheLinksOpenTheirAddresses()
    {
        using var play = new Play();
        var console = Console.Out;
        var printed = new StringWriter();
        // Output is captured and restored in finally so a failed action cannot leave the console
        // redirected; only two of the three buttons print an open command.
        Console.SetOut(printed);
        try { play.Do("StartMenu.UrlTranslate Vk", "StartMenu.UrlTranslate Google", "StartMenu.UrlTranslate Facebook"); }
        finally { Console.SetOut(console); }
        Assert.Equal(new[] { "open https://vk.com/galriviogames", "open https://play.google.com/store/apps/details?id=com.galrivio.devtycoon2" },
            printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }

    [Fact]
    public void StartGamesPlaysTheClipStopsTheMusicThenLoadsTheGame()
    {
        using var play = new Play();
        var menu = StartMenu.Instance;
        Assert.True(menu.audio.isPlaying);
        // At 0.9 s the clip plays and the music has stopped while scene 0 is still loaded; by 1.1
        // s scene 1 is loaded.
        play.Do("StartMenu.StartGames", "wait 0.9");
        Assert.Equal("StartMenuGameAnim", menu.GetComponent<Animation>().playing);
        Assert.False(menu.audio.isPlaying);
        Assert.Equal(0, Engine.SceneIndex);
        play.Do("wait 0.2");
        Assert.Equal(1, Engine.SceneIndex);
    }

    [Fact]
    public void RemoteSettingsShowTheUpdateNoticeAndTurnTheNews()
    {
        using var play = new Play();
        // Each news string ends in a digit that picks its image, e.g. "Sale now1" shows "Sale now"
        // with image 1; a version other than the game's own shows the update notice.
        File.WriteAllText(play.DataFile("remote-settings.json"),
            "{\"VarGameUpdate\":\"9.9\",\"GameNewsCol\":2,\"GameNews1\":\"Sale now1\",\"GameNews2\":\"New build0\"}");
        Host.Launch();
        var menu = StartMenu.Instance;
        Assert.True(menu.updateGame.activeSelf);
        var news = new[] { ("Sale now", 1), ("New build", 0) };
        // The first news item shown is not fixed, so the test finds it, then expects the other one
        // to appear between 6.9 and 7.1 s.
        int first = Array.FindIndex(news, n => n.Item1 == menu.newsTE.text);
        Assert.InRange(first, 0, 1);
        void Shows((string text, int img) n)
        {
            Assert.Contains("StartMenu/newsTE: " + n.text, play.Screen);
            Assert.Equal(new[] { n.img }, Enumerable.Range(0, 10).Where(i => menu.newsImg[i].activeSelf));
        }
        Shows(news[first]);
        play.Do("wait 6.9");
        Shows(news[first]);
        play.Do("wait 0.2");
        Shows(news[1 - first]);

        // The game's own version: no update notice, the news still shows; in scene 1 the news line turns every 10 s.
        File.WriteAllText(play.DataFile("remote-settings.json"), "{\"VarGameUpdate\":\"1.0\",\"GameNewsCol\":2,\"GameNews1\":\"Sale now1\",\"GameNews2\":\"New build0\"}");
        Host.Launch();
        Assert.False(StartMenu.Instance.updateGame.activeSelf);
        Assert.Contains("StartMenu/newsTE: ", play.Screen);
        play.Do("StartMenu.StartGames", "wait 1.2");
        var line = MenuManager.instance.NewsTE;
        var shown = line.text;
        play.Do("wait 10");
        Assert.Equal(news.Single(n => n.Item1 != shown).Item1, line.text);
        play.Do("wait 10");
        Assert.Equal(shown, line.text);
    }
}
