using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game through the host, with its own data folder.</summary>
public sealed class Play : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Play(string language = "ru_RU")
    {
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        PlayerPrefs.SetString("Language", language);
        Host.Launch();
    }

    /// <summary>Runs the player's commands one by one; fails on any exception the game throws.</summary>
    public string Do(params string[] commands)
    {
        var output = string.Join("\n", commands.Select(Host.Execute).Where(o => o.Length > 0));
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors) + output);
        return output;
    }

    public string Screen => Host.Screen();

    public Save Sv => PlayerSaves.instance.sv;

    public string DataFile(string name) => Path.Combine(data, name);

    public long Money
    {
        get => PlayerStats.instance.Data.Money;
        set => PlayerStats.instance.Data.Money = new Securelong(value);
    }

    /// <summary>Plays on until the condition holds, at most that long.</summary>
    public void Until(Func<bool> done, float seconds, float step = 0.2f)
    {
        for (float t = 0; t < seconds && !done(); t += step) Do(FormattableString.Invariant($"wait {step}"));
        Assert.True(done());
    }

    /// <summary>Plays on for that many game days, pressing the OK of each news pop-up as it comes; a stage's
    /// screen waiting for the player stops it.</summary>
    public void Days(int days)
    {
        for (int day = Sv.day; days > 0 && !PushSent.instance.StageOn; Do("wait 0.5"))
        {
            if (PushSent.instance.PressPanel.activeSelf) Do("PushSent.CloseNews");
            if (Sv.day != day) (day, days) = (Sv.day, days - 1);
        }
    }

    /// <summary>Scene 1 with no save, through the start tutorial.</summary>
    public Play NewGame(string name = "Ann")
    {
        Do("StartMenu.StartGames", "wait 1.2", "Tutors.PressAvatar 2", "Tutors.NextPage_Start", "Tutors.PressNamePlayer " + name, "Tutors.NextPage_Start");
        while (Tutors.instance) Do("Tutors.NextPage_Start");
        Do("wait 3.1", "PushSent.CloseNews");
        return this;
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", null);
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}
