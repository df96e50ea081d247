/*
 * Tests drive a game session through Play. Do fires UI actions by name, Until advances game time
 * until a condition holds (within a limit), Screen returns the rendered text, and Sv is the save
 * state that every check reads. Offer rewrites an offer slot before it is selected, so each job
 * starts from known terms. Hacker builds on Offer to reach the mini-game with game time paused.
 * Each test starts its own NewGame and disposes the session at the end through using.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

/// <summary>Freelance, the hacker's mini-game, knowledge.</summary>
public class WorkTests
{
    /// <summary>Gives offer n the terms a test needs (the state the job starts from).</summary>
    static FrilanceWork Offer(Play play, int n, int texnol, int disain, int pay, float time)
    {
        // The slot is changed in place and returned, so a test must call this before
        // SelectFrilance for the new terms to take effect.
        var offer = play.Sv.frilanceWork[n];
        (offer.texnolShar, offer.disainShar, offer.moneyWork, offer.timeWork, offer.allTimeWork) = (texnol, disain, pay, time, time);
        return offer;
    }

    /// <summary>A small job whose hacker must come: 8 points, MGDelay 5..7. One skill only, so the last two
    /// points can't fall in the hacker's frame (the job would end under him, and a win would not close him).</summary>
    static MiniGame Hacker(Play play)
    {
        // 8 technology points, no design, pay 400, 125 time units, in slot 0.
        Offer(play, 0, 8, 0, 400, 125);
        play.Do("MenuManager.JobsPanel", "Frilance.SelectFrilance 0");
        // Waits for the mini-game panel to open, bounded by 90.
        play.Until(() => MiniGame.instance.MiniGamePanel.enabled, 90);
        // The mini-game pauses game time while it is open.
        Assert.True(Times.instance.pauseBool);
        return MiniGame.instance;
    }

    [Fact]
    public void AFreelanceJobIsPaidBySmsWhenItsPointsAreDoneInTime()
    {
        using var play = new Play().NewGame();
        play.Do("MenuManager.JobsPanel");
        var lng = LangManager.Instance.lng;
        var screen = play.Screen;
        // All five offer slots must show their publisher, task text, deadline, points and pay from
        // the language tables and Sv.
        for (int i = 0; i < 5; i++)
        {
            var w = play.Sv.frilanceWork[i];
            Assert.Contains($"IzdatelTE[{i}]: {lng.IzdatelFrilance[w.izdatel]}", screen);
            Assert.Contains($"WorkInf1TE[{i}]: {lng.JobsFrilance[w.idWork].string2[0]}", screen);
            // The deadline is shown in days as timeWork / 5, so 125 shows as 25 д.
            Assert.Contains($"SrokTE[{i}]: Срок: <color=#A90018>{w.timeWork / 5} д.</color>", screen);
            Assert.Contains($"SharTexnolTE[{i}]: {w.texnolShar}", screen);
            Assert.Contains($"MoneyTE[{i}]: {w.moneyWork}", screen);
        }

        // 3 + 3 points within 125 is small enough to finish before the deadline.
        Offer(play, 2, 3, 3, 500, 125);
        var before = play.Money;
        play.Do("Frilance.SelectFrilance 2", "MenuManager.JobsPanel");
        Assert.True(play.Sv.workBool);
        var slot = play.Sv.frilanceWork[2];
        Assert.True(slot.ready);
        // The wait before a new offer is 7 to 24 and is displayed one higher, so a delay of 7
        // shows 8 д.
        Assert.InRange(slot.delayWork, 7, 24);
        Assert.Contains($"delayWork[2]: Новое задание через: / <color=#A90018>{slot.delayWork + 1} д.</color>", play.Screen);
        // While the job runs the other offers can't be taken.
        Assert.All(new[] { 0, 1, 3, 4 }, i => Assert.False(Frilance.instance.JobSelectButton[i].interactable));

        // The job ends on its own as time runs, within a limit of 120.
        play.Until(() => !play.Sv.workBool, 120);
        // On success the full pay of 500 is added and also counted in the freelance earnings stat.
        Assert.Equal(before + 500, play.Money);
        Assert.Equal(500, play.Sv.statsPlayer.moneyFrillance);
        Assert.Contains("SMSpanel/Text0: <color=#30B454>+500</color>", play.Screen);
        Assert.True(Frilance.instance.JobSelectButton[0].interactable);
    }

    [Fact]
    public void AFreelanceJobPastItsDeadlineCosts35PercentOfItsPay()
    {
        using var play = new Play().NewGame();
        // 120 points in 5 time units can't be done, so the deadline passes and 35% of 1000, that
        // is 350, is taken.
        Offer(play, 0, 60, 60, 1000, 5);
        var before = play.Money;
        play.Do("MenuManager.JobsPanel", "Frilance.SelectFrilance 0");
        play.Until(() => !play.Sv.workBool, 30);
        Assert.Equal(before - 350, play.Money);
        // A failed job adds nothing to the freelance earnings stat.
        Assert.Equal(0, play.Sv.statsPlayer.moneyFrillance);
        Assert.Contains("SMSpanel/Text0: <color=#C93131>-350</color>", play.Screen);
    }

    [Fact]
    public void TheHackerIsBeatenByTheRightWordThroughAllBlocks()
    {
        using var play = new Play().NewGame();
        var game = Hacker(play);
        var job = play.Sv.selectFrilanceWork;
        var left = (job.texnolShar, job.disainShar);

        // A wrong word turns red and costs half a second.
        int wrong = Array.FindIndex(game.PressTE, t => t.text != game.ConsoleTE.text);
        var time = float.Parse(game.TimeTE.text, CultureInfo.CurrentCulture);
        play.Do("MiniGame.Mini_1_PressText " + wrong);
        Assert.Equal(game.RedGray[0], game.PressTE[wrong].color);
        // The range allows for frame time passing around the half-second penalty.
        Assert.InRange(time - float.Parse(game.TimeTE.text, CultureInfo.CurrentCulture), 0.4f, 0.7f);

        // The player presses the word the console asks for (a decoy may read the same: then the next one).
        for (int presses = 0; game.MiniGamePanel.enabled; presses++)
        {
            // Bounds the loop so that a stuck mini-game fails the test instead of hanging it.
            Assert.True(presses < 60);
            var console = game.Console.text;
            // The matches are copied into a list before pressing, because a press changes the
            // button texts.
            foreach (var i in Enumerable.Range(0, game.PressTE.Length).Where(i => game.PressTE[i].text == game.ConsoleTE.text).ToList())
            {
                play.Do("MiniGame.Mini_1_PressText " + i);
                // If the console line changed or the panel closed, the press was right; otherwise
                // it hit a decoy and the next match is tried.
                if (game.Console.text != console || !game.MiniGamePanel.enabled) break;
            }
        }
        // Winning the mini-game lifts the pause.
        Assert.False(Times.instance.pauseBool);
        Assert.True(job.texnolShar <= left.texnolShar - 2 && job.disainShar <= left.disainShar - 2);
        var screen = play.Screen;
        Assert.Contains("TexnolBall(Clone)/Text: +2", screen);
        Assert.Contains("SMSpanel/Text1: Я случайно.", screen);
    }

    [Fact]
    public void WhenTheHackersTimeRunsOutTheJobGrowsByAFifth()
    {
        using var play = new Play().NewGame();
        // 12 technology points, so a fifth is 12 / 5 = 2 in integer division.
        Offer(play, 0, 12, 0, 1200, 125);
        play.Do("MenuManager.JobsPanel", "Frilance.SelectFrilance 0");
        play.Until(() => MiniGame.instance.MiniGamePanel.enabled, 90);
        var job = play.Sv.selectFrilanceWork;
        var left = (job.texnolShar, job.disainShar);
        // Checked on the frame it closes, before the work ticks go on.
        play.Until(() => !MiniGame.instance.MiniGamePanel.enabled, 7.6f, 0.02f);
        // Expected 12 + 2 = 14 technology and 0 + 0 = 0 design.
        Assert.Equal(left.texnolShar + left.texnolShar / 5, job.texnolShar);
        Assert.Equal(left.disainShar + left.disainShar / 5, job.disainShar);
        Assert.Contains("SMSpanel/Text1: Нам не понравилось, сделайте так.", play.Screen);
        Assert.Contains($"Text0: <color=#FFC300>+{left.texnolShar / 5}</color>  <color=#2AC4EC>+{left.disainShar / 5}</color>", play.Screen);
        // Losing the mini-game does not end the job.
        Assert.True(play.Sv.workBool);
    }

    [Fact]
    public void KnowledgeSpendsOpOnSkillsAndResearchOnTopicsAndEngineFunctions()
    {
        using var play = new Play().NewGame();
        // Three OP pay for three skill raises; 60 research covers one topic and three engine
        // functions.
        play.Sv.op = 3;
        play.Sv.sience = 60;
        play.Do("MenuManager.ZnaniePanel");
        Assert.Contains("ZnaniaVkladki[0]/Op: OP 3", play.Screen);
        Assert.All(ZnaniaScript.instance.UpSkill, s => Assert.True(s.activeSelf));
        play.Do("ZnaniaScript.UpdateHaraPlayer 0", "ZnaniaScript.UpdateHaraPlayer 1", "ZnaniaScript.UpdateHaraPlayer 2");
        // Each skill goes from 10 to 11 for one OP each, leaving 0.
        Assert.Equal((11f, 11f, 11f, 0), (play.Sv.disainPlayer, play.Sv.texnolPlayer, play.Sv.speedPlayer, play.Sv.op));
        Assert.Equal("11", ZnaniaScript.instance.HarTE[2].text);
        Assert.All(ZnaniaScript.instance.UpSkill, s => Assert.False(s.activeSelf));

        // Three topics are offered after the three learned ones; studying one to 25 offers the next.
        play.Do("MenuManager.SelectVkladkaZnania 1");
        var order = play.Sv.sortTematiks;
        // sortTematiks lists the three learned topics first, so entries 3 to 5 are offered and
        // entry 6 is not.
        Assert.All(order.Skip(3).Take(3), t => Assert.Contains($"TematicksTransformArray[{t}]/ScoreTemat[{t}]: 0/25", play.Screen));
        Assert.DoesNotContain($"TematicksTransformArray[{order[6]}]/", play.Screen);
        // Each study step costs one research: 25 steps take 60 down to 35.
        for (int i = 0; i < 25; i++) play.Do("ZnaniaScript.UpdateTematic " + order[3]);
        Assert.Equal(25, play.Sv.UnlockTematick[3]);
        Assert.Equal(35, play.Sv.sience);
        Assert.False(ZnaniaScript.instance.BTematics[order[3]].interactable);
        Assert.Contains($"TematicksTransformArray[{order[3]}]/ScoreTemat[{order[3]}]: 25/25", play.Screen);
        Assert.Contains($"TematicksTransformArray[{order[6]}]/ScoreTemat[{order[6]}]: 0/25", play.Screen);

        // The starter engine's functions: 12, 10 and 8 research in the scene's data.
        play.Do("MenuManager.SelectVkladkaZnania 2", "ZnaniaScript.UnlockTexnolUnity 0",
            "MenuManager.SelectInVrkladkaZnaniaEng 1", "ZnaniaScript.UnlockGrafUnity 0",
            "MenuManager.SelectInVrkladkaZnaniaEng 2", "ZnaniaScript.UnlockSoundUnity 0");
        var engine = play.Sv.Engien[0];
        Assert.True(engine.FunctionTexnol[0] && engine.FunctionDisain[0] && engine.FunctionSound[0]);
        // 35 - 12 - 10 - 8 leaves 5 research.
        Assert.Equal(5, play.Sv.sience);
        Assert.False(ZnaniaScript.instance.soundUnityOffB[0].interactable);
        Assert.Contains("ZnaniaScript/Sience[0]: Исследования: 5", play.Screen);
    }

    [Fact]
    public void SkillsStopAtTheirCapAndNothingIsSpentWithoutOpOrResearch()
    {
        using var play = new Play().NewGame();
        play.Do("MenuManager.ZnaniePanel", "ZnaniaScript.UpdateHaraPlayer 0", "MenuManager.SelectVkladkaZnania 1",
            "ZnaniaScript.UpdateTematic " + play.Sv.sortTematiks[3], "MenuManager.SelectVkladkaZnania 2",
            "ZnaniaScript.UnlockTexnolUnity 0", "MenuManager.SelectInVrkladkaZnaniaEng 1", "ZnaniaScript.UnlockGrafUnity 0");
        // With 0 OP and 0 research, design stays 10, the topic stays at 0 and no engine function
        // unlocks.
        Assert.Equal((10f, 0, 0), (play.Sv.disainPlayer, play.Sv.UnlockTematick[3], play.Sv.sience));
        Assert.False(play.Sv.Engien[0].FunctionTexnol[0] || play.Sv.Engien[0].FunctionDisain[0]);

        play.Sv.op = 5;
        play.Sv.disainPlayer = 299;
        play.Do("MenuManager.SelectVkladkaZnania 0", "ZnaniaScript.UpdateHaraPlayer 0", "ZnaniaScript.UpdateHaraPlayer 0");
        // The first click raises 299 to the cap of 300 and costs OP 5 to 4; the second click is
        // refused and costs nothing.
        Assert.Equal((300f, 4), (play.Sv.disainPlayer, play.Sv.op));
        // A studio raises the cap to 1000.
        play.Sv.isStudio = true;
        play.Sv.texnolPlayer = 999;
        play.Do("ZnaniaScript.UpdateHaraPlayer 0", "ZnaniaScript.UpdateHaraPlayer 1", "ZnaniaScript.UpdateHaraPlayer 1");
        // With a studio, design goes 300 to 301 and technology 999 to 1000; the third click is
        // refused, so OP ends at 4 - 2 = 2.
        Assert.Equal((301f, 1000f, 2), (play.Sv.disainPlayer, play.Sv.texnolPlayer, play.Sv.op));
    }
}
