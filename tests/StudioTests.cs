/*
 * Builds a studio state on top of a new game, either through the studio offer and its tutorial or
 * directly with the Studio helper, then checks hiring, removing and paying workers, worker energy
 * and rest, the building upgrade, engine creation and deletion, and the profile panel. Studio sets
 * the save flags and one seated worker, then switches the view, so it must run after NewGame and
 * before anything reads the studio view. Time moves through Days and waits, and the monthly
 * payment, energy and rest timers are checked against exact numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The studio and its workers, engines, the profile.</summary>
public class StudioTests
{
    /// <summary>A studio as StudioPreset leaves it, with one worker in seat 0.</summary>
    static Play Studio(Play play, int energy = 100)
    {
        // Marking both studio tutorials done keeps them from opening when the studio view is first
        // shown.
        play.Sv.tutors[1] = play.Sv.tutors[2] = play.Sv.isStudio = true;
        play.Sv.Studio.Name = "Mega";
        play.Sv.Studio.delayCoastMoney = 30;
        play.Sv.Studio.ListWorker[0] = new WorkerParametr { inPlace = true, isMan = true, FirstName = 1, LastName = 1, Money = 15000, Texnol = 300, Disain = 300, Speed = 300, energi = energy, maxEnergi = 100 };
        // ChangePlace toggles between the flat and the studio; 0.6 s lets the transition finish.
        play.Do("MenuManager.ChangePlace", "wait 0.6");
        return play;
    }

    [Fact]
    public void TheStudioOfferLeadsThroughItsTutorialToAStudioWithAWorker()
    {
        using var play = new Play().NewGame();
        // With 700000 money the studio offer arrives after one day.
        PlayerStats.instance.Data.Money = new Securelong(700000);
        play.Days(1);
        Assert.Contains("пора расширяться", play.Screen);
        play.Do("wait 2.1", "PushSent.PressBuy true", "wait 0.6");
        Assert.Contains("StudioStageTE: " + LangManager.Instance.lng.StudioTutorStage[0], play.Screen);
        play.Do("Tutors.NextPage_Studio", "Tutors.PressNameStudio Mega", "Tutors.NextPage_Studio");
        while (Tutors.instance) play.Do("Tutors.NextPage_Studio");
        Assert.True(play.Sv.isStudio);
        // The studio costs 700000 − 50000 = 650000 and starts the upkeep countdown at 30 days; a
        // pack screen opens for the first hire.
        Assert.Equal(("Mega", 50000L, 30), (play.Sv.Studio.Name, play.Money, play.Sv.Studio.delayCoastMoney));
        Assert.True(ShopScript.instance.CardParent.enabled);

        play.Do("ShopScript.CreatCard", "ShopScript.SelectChangherWorker 1", "ShopScript.SureWorker");
        Assert.True(play.Sv.Studio.ListWorker[1].inPlace);
        Assert.False(ShopScript.instance.CardParent.enabled);
        Assert.True(StudioScript.instance.Workerobj[1].activeSelf);
        play.Do("MenuManager.StudioPanel");
        Assert.Contains("StudioInf[0]: Сотрудников: 1/2", play.Screen);

        // Selecting a seated worker reopens the card panel with their salary, and
        // RemoveWorkerInStudio frees the seat and unpauses.
        play.Do("StudioScript.SelectWorkerInStudio 1");
        Assert.True(ShopScript.instance.CardParent.enabled);
        Assert.Contains("CardParent/MoneyCard: " + play.Sv.Studio.ListWorker[1].Money, play.Screen);
        play.Do("StudioScript.RemoveWorkerInStudio");
        Assert.False(play.Sv.Studio.ListWorker[1].inPlace || StudioScript.instance.Workerobj[1].activeSelf || Times.instance.pauseBool);

        play.Do("MenuManager.ChangePlace", "wait 0.6");
        Assert.False(MenuManager.instance.Studio.enabled);
        play.Do("MenuManager.ChangePlace", "wait 0.6");
        Assert.True(MenuManager.instance.Studio.enabled);
    }

    [Fact]
    public void DecliningTheOfferPostponesItAWeek()
    {
        using var play = new Play().NewGame();
        // With the starting money, the offer notice quotes the 650000 price.
        play.Do("MenuManager.ChangePlace", "wait 2.1");
        Assert.Contains("650000 зеленых", play.Screen);
        play.Do("PushSent.CloseNews");
        PlayerStats.instance.Data.Money = new Securelong(650000);
        // Declining sets a 7-day delay: the offer is still absent after 7 days and returns on the
        // 8th.
        play.Do("MenuManager.ChangePlace", "wait 2.1", "PushSent.PressBuy false");
        Assert.Equal(7, play.Sv.delayStudioDelay);
        Assert.Contains("Я напишу позже", play.Screen);
        play.Days(7);
        Assert.DoesNotContain("пора расширяться", play.Screen);
        play.Days(1);
        Assert.Contains("пора расширяться", play.Screen);
    }

    [Fact]
    public void WorkersArePaidMonthlyWithTheUpkeepAndWorkUntilTheyMustRest()
    {
        using var play = Studio(new Play().NewGame(), energy: 9);
        // A countdown of 0 makes the next day the payday, and the quit and relaunch check that it
        // survives saving.
        play.Sv.Studio.delayCoastMoney = 0;
        // Quit and continue: the game goes on in the flat, seat 1 stays empty.
        Engine.Quit();
        Host.Launch();
        play.Do("StartMenu.StartGames", "wait 1.2");
        play.Days(1);
        // Payday takes 10000 − 15000 salary − 4600 upkeep = −9600 and resets the countdown to 30;
        // a worker not in the studio view rests, 9 → 12.
        Assert.Equal(10000L - 15000 - 4600, play.Money);
        Assert.Contains("(зарплаты)", play.Screen);
        Assert.Equal((30, 12), (play.Sv.Studio.delayCoastMoney, play.Sv.Studio.ListWorker[0].energi));

        play.Do("MenuManager.ChangePlace", "wait 0.6");
        play.Sv.Studio.ListWorker[0].energi = 9;
        // The job with the largest technical share keeps the worker busy for the days that follow.
        play.Do("Frilance.SelectFrilance " + Enumerable.Range(0, 5).OrderBy(i => -play.Sv.frilanceWork[i].texnolShar).First(), "wait 3");
        Assert.Contains("Workerobj[0]/Text1: " + LangManager.Instance.lng.FirstNameM[1], play.Screen);
        Assert.Contains("Workerobj[0]/SharPannel/", play.Screen);
        // A working day takes energy from 9 to 4; at 0 the next day restores 100 and starts a rest
        // of 3 to 7 days.
        play.Days(1);
        Assert.Equal(4, play.Sv.Studio.ListWorker[0].energi);
        play.Sv.Studio.ListWorker[0].energi = 0;
        play.Days(1);
        Assert.Equal(100, play.Sv.Studio.ListWorker[0].energi);
        Assert.InRange(play.Sv.Studio.ListWorker[0].delayStopWork, 3, 7);
        play.Days(7); // the empty seat's rest ends too
        // An empty seat keeps maxEnergi 0 even after the rest period ends.
        Assert.Equal(0, play.Sv.Studio.ListWorker[1].maxEnergi);
    }

    [Fact]
    public void EachStageOfTheLargestGameAddsItsWorkersEnergyOnce()
    {
        using var play = Studio(new Play().NewGame());
        play.Do("MenuManager.CreatPanel");
        while (Tutors.instance) play.Do("Tutors.NextPage_Creat");
        // Size 3 is the largest game; each stage is awaited by days and then paged through.
        play.Do("ConceptGame.SelectSize 3", "ConceptGame.SetName Big", "ConceptGame.SelectShanr 0", "ConceptGame.SelectTematic " + play.Sv.sortTematiks[0],
            "ConceptGame.SelectPlatform 0", "ConceptGame.SelectEngien 0", "ConceptGame.SureConcept");
        for (int stage = 1; stage <= 2; stage++)
        {
            while (!MiniIndi.instance.StagePanel[0].activeSelf) play.Days(1);
            // Three panels of 45 x 1/2 each for the worker with equal skills.
            play.Do("MiniIndi.NextPage");
            // The worker's energy for the stage is 66 per stage, so it reads 132 after the second
            // and is stored once per stage.
            Assert.Contains("Worker[0]/Text0: " + 66 * stage + "%", play.Screen);
            while (MiniIndi.instance.StagePanel[0].activeSelf || MiniIndi.instance.StagePanel[1].activeSelf) play.Do("MiniIndi.NextPage");
            Assert.Equal(66 * stage, play.Sv.CreatGame.WorkerEnergiStage[0]);
        }
    }

    [Fact]
    public void TheBuildingIsUpgradedWhenTheMoneyAllows()
    {
        using var play = Studio(new Play().NewGame());
        PlayerStats.instance.Data.Money = new Securelong(400000);
        // 400000 is refused with no change and no upgrade button; with 500000 the upgrade takes
        // 450000, and the display shows Number and Stage each plus one.
        play.Do("MenuManager.StudioPanel", "StudioScript.UnlockZdanieLVL");
        Assert.Equal((0, 0, 400000L), (play.Sv.Studio.Number, play.Sv.Studio.Stage, play.Money));
        Assert.False(StudioScript.instance.StudioUpdate.activeSelf);
        PlayerStats.instance.Data.Money = new Securelong(500000);
        play.Do("StudioScript.UnlockZdanieLVL");
        Assert.Equal((1, 0, 50000L), (play.Sv.Studio.Number, play.Sv.Studio.Stage, play.Money));
        Assert.Contains("StudioZdanie: Этап: 2 / Уровень: 1/5", play.Screen);
    }

    [Fact]
    public void AnEngineIsMadeFromItsFunctionsForMoneyAndResearchAndDeleted()
    {
        using var play = Studio(new Play().NewGame());
        // An empty name keeps the creation flow on the name panel; a real name moves it to the
        // function panel.
        play.Do("MenuManager.StudioPanel", "MenuManager.SelectVkladkaStudio 1", "StudioScript.ChangeStageCreatEngien", "StudioScript.SetIcon 2",
            "StudioScript.SetName ", "StudioScript.TrueName");
        Assert.True(StudioScript.instance.CreatParametr[1].activeSelf);
        play.Do("StudioScript.SetName Eng", "StudioScript.TrueName", "StudioScript.ConfigureStage");
        Assert.True(StudioScript.instance.CreatParametr[2].activeSelf);
        Assert.Contains("EngienFunction(Clone)/Text0: <color=#5511F2>3 LVL</color>", play.Screen);
        play.Do("StudioScript.SelectFunctionStage 1", "StudioScript.SelectFunctionStage 0", "StudioScript.ConfigureStage",
            "StudioScript.SelectFunctionStage 0", "StudioScript.ConfigureStage", "StudioScript.SelectFunctionStage 0", "StudioScript.ConfigureStage");
        // Without enough research the engine is not created and a notice appears after 2 s.
        Assert.False(play.Sv.Engien[1].isTrue);
        play.Do("wait 2.1");
        Assert.Contains("не хватает очков <color=#006AFF>исследования", play.Screen);
        play.Do("PushSent.CloseNews");
        play.Sv.sience = 100;
        play.Do("StudioScript.ConfigureStage");
        var engine = play.Sv.Engien[1];
        // With 100 research, creation spends 30 research and 16800 money, leaving −6800, and the
        // chosen design function is recorded.
        Assert.Equal(("Eng", 2, 3f, 16800), (engine.name, engine.idIcon, engine.lvl, engine.coast));
        Assert.Equal(new[] { true, false, false, false, false }, engine.FunctionDisain);
        Assert.Equal((70, 10000L - 16800), (play.Sv.sience, play.Money));
        Assert.Contains("PanelBlocEngien[1]/Text0: Eng", play.Screen);

        // Deleting asks for confirmation; after yes, the engine and its block are removed.
        play.Do("StudioScript.PressEngien 1", "wait 2.1", "PushSent.PressYesNo true");
        Assert.False(play.Sv.Engien[1].isTrue);
        Assert.DoesNotContain("PanelBlocEngien[1]", play.Screen);
    }

    [Fact]
    public void TheProfileShowsStatisticsTopGamesAndSettings()
    {
        using var play = new Play().NewGame();
        // The profile pauses the game and shows total earnings; only the selected tab's contents
        // are shown.
        play.Do("MenuManager.StatsPanelOpen true");
        Assert.True(Times.instance.pauseBool);
        Assert.Contains("AllMoney: Всего заработано: <color=#30B454FF><size=55>10000<", play.Screen);
        play.Do("MenuManager.SelectVkladkaStats 2");
        Assert.Contains("StatsVkladki[2]/GoogleTE: Подключена", play.Screen);
        Assert.DoesNotContain("StatsVkladki[0]", play.Screen);
        // The radio button toggles the music flag and stops the menu music; SwitchMusic picks a
        // track.
        play.Do("MenuManager.RadioSwitch");
        Assert.True(play.Sv.musicDIS);
        Assert.False(MenuManager.instance.MenuMusic.isPlaying);
        play.Do("MenuManager.RadioSwitch", "PlayerStats.SwitchMusic 1");
        Assert.Equal((false, 1), (play.Sv.musicDIS, play.Sv.whatMus));
        play.Do("MenuManager.SelectVkladkaStats 1");
        Assert.DoesNotContain("StatsVkladki[2]", play.Screen);
        play.Do("MenuManager.StatsPanelOpen false");
        Assert.False(Times.instance.pauseBool || MenuManager.instance.StatsPanel.enabled);
    }
}
