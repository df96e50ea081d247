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
