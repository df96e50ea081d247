/*
 * Runs the game clock and the timers tied to it. Each frame Update adds elapsed time and drives
 * the per-frame countdowns in MiliSecUpdate. It counts ticks of timeOnSec seconds for
 * SecondUpdate, and every fifth tick it advances the date, rolls it through the calendar and runs
 * the daily counters in DayUpdate. All clock and counter state lives in PlayerSaves.instance.sv,
 * so the other managers share it and it is stored with the save. StartTime_GameOn is meant to run
 * once at game start, and PauseAllGame halts every timer here at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so Unity can store and edit its vectors and sprite arrays in the inspector.
/// </summary>
[System.Serializable]
public class StudioPos
{
    public Vector2 RadioPos;
    public Sprite[] StudioSprite;
    public Vector2 CenterPos;
    public Vector2 GG;
    public Vector2[] Worker;
}
public class Times : MonoBehaviour
{
    public static Times instance { get; set; }

    [Header("Переменная старта игры")]
    public bool GameOn;

    [Header("Тексты дат")]
    public Text[] Timers;

    [Header("Переменная Pause")]
    public bool pauseBool;
    /// <summary>
    /// Days per month starting with January, indexed by sv.mouth - 1; February is always 28, so
    /// there are no leap years.
    /// </summary>
    private int[] Calendar = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

    private void Start()
    {
        // Assigned in Start rather than Awake, so it stays null until this component's Start has
        // run.
        instance = this;
    }


    /// <summary>
    /// The date text is drawn first, then saved activities are resumed before the menu and events
    /// start, and GameOn is raised last.
    /// </summary>
    public void StartTime_GameOn()
    {
        TimeStringUpdate();
        // Work and game creation are resumed as alternatives, so if both flags are set only
        // StartWork runs; a release is resumed regardless.
        if (PlayerSaves.instance.sv.workBool)
        {
            MenuManager.instance.StartWork();
        }
        else if (PlayerSaves.instance.sv.gameCreatBool)
        {
            MiniIndi.instance.StartGameCreatOnStart();
        }

        if (PlayerSaves.instance.sv.gameRelizBool)
        {
            RelizGameScript.instance.Startifonreliz();
        }

        MenuManager.instance.StartMenuManager();
        PushSent.instance.ChekTimeEvent();
        PushSent.instance.ChangePikabu();
        GameOn = true;
    }
    void Update()
    {
        // While paused nothing advances: not the clock, the per-frame countdowns or the daily
        // counters.
        if (!pauseBool)
        {
            PlayerSaves.instance.sv.secondTime += Time.deltaTime;
            MiliSecUpdate();
            if (PlayerSaves.instance.sv.secondTime >= PlayerSaves.instance.sv.timeOnSec)
            {
                // A tick lasts timeOnSec seconds; resetting to 0 drops the part of the frame
                // beyond the threshold instead of carrying it over.
                PlayerSaves.instance.sv.secondTime = 0;
                PlayerSaves.instance.sv.timeDayDelay++;
                SecondUpdate();
            }
            // A day is five ticks, so with timeOnSec = 2 the date moves roughly every 10 seconds
            // of unpaused play.
            if (PlayerSaves.instance.sv.timeDayDelay >= 5)
            {
                PlayerSaves.instance.sv.day++;
                PlayerSaves.instance.sv.timeDayDelay = 0;
                TimeFormat();
                DayUpdate();
                // Raises GameOn on the first day change even if StartTime_GameOn never ran.
                if (!GameOn)
                {
                    GameOn = true;
                }

            }
        }

    }
    void MiliSecUpdate()
    {
        //Фриланс Таймер
        if (PlayerSaves.instance.sv.workBool)
        {
            // Counted in real seconds every frame, not in ticks, and the panel is refreshed every
            // frame.
            PlayerSaves.instance.sv.selectFrilanceWork.timeWork -= Time.deltaTime;
            MenuManager.instance.UpdateParametrPanelShar(true);
        }
        //Создание делее
        if (PlayerSaves.instance.sv.gameCreatBool && PlayerSaves.instance.sv.CreatGame.TimeStage > 0)
        {
            // Stage is 1-based, hence Stage - 1 as the row; the column is StageTimeInt truncated
            // to an int.
            PlayerSaves.instance.sv.CreatGame.StageTime[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt] -= Time.deltaTime;
            PlayerSaves.instance.sv.CreatGame.TimeStage -= Time.deltaTime;

            // MGDelay counts down. Once it drops between -1 and 0, the news is sent and the value
            // is pinned at -1 so it fires once; for example 0.01 minus a 0.02 frame gives -0.01,
            // and the next frame sends it. An exact 0, or a value at or below -1, sends nothing.
            if (PlayerSaves.instance.sv.CreatGame.MGDelay > 0)
            {
                PlayerSaves.instance.sv.CreatGame.MGDelay -= Time.deltaTime;
            }
            else if (PlayerSaves.instance.sv.CreatGame.MGDelay < 0 && PlayerSaves.instance.sv.CreatGame.MGDelay > -1)
            {
                PushSent.instance.SetNews(4, string.Empty, string.Empty, 0, 0, 2, 0);
                PlayerSaves.instance.sv.CreatGame.MGDelay = -1;
            }
            MenuManager.instance.UpdateParametrPanelShar(false);
            // EndStage runs in the frame the stage time reaches zero; ChekTimeStage below runs
            // every frame regardless.
            if (PlayerSaves.instance.sv.CreatGame.TimeStage <= 0)
            {
                MiniIndi.instance.EndStage();
            }
            MiniIndi.instance.ChekTimeStage();
        }

        if (PlayerSaves.instance.sv.gameRelizBool)
        {
            RelizGameScript.instance.UpdateStatPanels();
        }
    }
    void SecondUpdate()
    {
        // Runs once per tick: each tick spends one unit of DelayTime and calls CreatFirstBalls
        // until DelayTime reaches 0.
        if (PlayerSaves.instance.sv.gameCreatBool && PlayerSaves.instance.sv.CreatGame.DelayTime > 0)
        {
            PlayerSaves.instance.sv.CreatGame.DelayTime--;
            MiniIndi.instance.CreatFirstBalls();
        }
    }

    void DayUpdate()
    {
        // Energy regains 3 per day, minus 7 while freelancing or 6 while creating, with work
        // taking precedence, and is clamped to 0..100; from 50 that gives 46, 47 or 53.
        PlayerSaves.instance.sv.energi = Mathf.Clamp(PlayerSaves.instance.sv.energi + 3 - (PlayerSaves.instance.sv.workBool ? 7 : (PlayerSaves.instance.sv.gameCreatBool ? 6 : 0)), 0, 100);
        PlayerStats.instance.UpdateEnergi();
        PushSent.instance.ChekTimeEvent();

        Achivment.Instance.UpdateAchivment();
        //Что то изменилось в индистрии
        Frilance.instance.UpdateFrilance();

        // Most daily counters decrement while positive and act at zero. This reset uses the int
        // overload of Random.Range, whose top is excluded, so it is 36 to 61 days.
        if (PlayerSaves.instance.sv.delayProcPlatform > 0)
        {
            PlayerSaves.instance.sv.delayProcPlatform--;
        }
        else
        {
            ConceptGame.instance.UpdateProcPlatform();
            PlayerSaves.instance.sv.delayProcPlatform = Random.Range(36, 62);
        }

        if (PlayerSaves.instance.sv.delayTrend > 0)
        {
            PlayerSaves.instance.sv.delayTrend--;
        }
        else
        {
            // Each trend slot gets an independent random index from 0 to UnlockTematick.Length -
            // 1, so two slots can share a theme.
            for (int i = 0; i < PlayerSaves.instance.sv.TrendId.Length; i++)
            {
                PlayerSaves.instance.sv.TrendId[i] = Random.Range(0, PlayerSaves.instance.sv.UnlockTematick.Length);
            }
            MenuManager.instance.UpdateTrend();
            // 35 to 62 days until the next trend change.
            PlayerSaves.instance.sv.delayTrend = Random.Range(35, 63);
        }

        if (!PlayerSaves.instance.sv.isStudio)
        {
            if (PlayerSaves.instance.sv.delayStudioDelay > 0)
            {
                PlayerSaves.instance.sv.delayStudioDelay--;
            }
            else if (PlayerSaves.instance.sv.delayStudioDelay == 0)
            {
                // At 0 the money is checked every day. The counter moves to -1 only when the offer
                // is sent, so the offer is made once and waits until the player has 650000.
                if (PlayerStats.instance.Data.Money >= new Securelong(650000L))
                {
                    PlayerSaves.instance.sv.delayStudioDelay = -1;
                    PushSent.instance.SetNews(2, string.Empty, "Привет " + PlayerSaves.instance.sv.namePlayer + "!\nЯ думаю нам <color=#1A7EA7>пора расширяться</color>, я нашел нам площядку для начала деятельности, как большая студия!\n\nПриятная обстановка, полное спокойствие, хороший район!\n<color=#1A7EA7>Ты согласен подписать договор?</color>", 0, 3, 2, 1);
                }
            }
        }
        // Each remaining day calls MinusReloadHealth; at 0 the counter parks at -1 so neither
        // branch runs again until something sets it.
        if (PlayerSaves.instance.sv.delayReloadHealth > 0)
        {
            PlayerSaves.instance.sv.delayReloadHealth--;
            PlayerStats.instance.MinusReloadHealth();
        }
        else if (PlayerSaves.instance.sv.delayReloadHealth == 0)
        {
            PlayerSaves.instance.sv.delayReloadHealth = -1;
        }

        if (PlayerSaves.instance.sv.delayCredit > 0)
        {
            PlayerSaves.instance.sv.delayCredit--;
        }
        else if (PlayerSaves.instance.sv.delayCredit == 0)
        {
            PushSent.instance.SetNews(2, string.Empty, "У нас проблемы. Банк требует <color=#1A7EA7>свои деньги обратно</color>. Почему ты не наладил дела?\nЛадно. Они предложили <color=#1A7EA7>решение</color>, <color=#1A7EA7>это погасит твой долг</color>.", 0, 5, 2, 0);
        }

        if (PlayerSaves.instance.sv.delayComunal > 0)
        {
            PlayerSaves.instance.sv.delayComunal--;
        }
        else
        {
            RoomManager.instance.KomunalMOney();

            // After paying, the counter counts 30 days back to 0 and the next payment comes the
            // day after, so utilities are charged every 31 days.
            PlayerSaves.instance.sv.delayComunal = 30;
        }


        // UpdateTimeCH runs each day of the countdown, PlusCard runs once at 0, and -1 then leaves
        // both branches idle.
        if (PlayerSaves.instance.sv.CardCreat.delayTime > 0)
        {
            PlayerSaves.instance.sv.CardCreat.delayTime--;
            ShopScript.instance.UpdateTimeCH();
        }
        else if (PlayerSaves.instance.sv.CardCreat.delayTime == 0)
        {
            ShopScript.instance.PlusCard(false, 0, 0);
            PlayerSaves.instance.sv.CardCreat.delayTime = -1;
        }

        if (PlayerSaves.instance.sv.delayPriz > 0)
        {
            PlayerSaves.instance.sv.delayPriz--;
        }
        else
        {
            // The prize check needs both a year above 7 and an ad reported ready by
            // CheckReadyGoogle; the counter is not reset here.
            if (PlayerSaves.instance.sv.year > 7)
            {
                if (AdManager.Instance.CheckReadyGoogle())
                {
                    PlayerStats.instance.ChekPriz();
                }
            }
        }

        if (PlayerSaves.instance.sv.delayFun > 0)
        {
            PlayerSaves.instance.sv.delayFun--;
        }
        else
        {
            // ChangePikabu runs on the day the counter is 0 and again after 7 more days, so every
            // 8th day.
            PlayerSaves.instance.sv.delayFun = 7;
            PushSent.instance.ChangePikabu();
        }

        // Studio upkeep runs only once the studio is bought; workers are paid every 31 days, the
        // same cycle as utilities.
        if (PlayerSaves.instance.sv.isStudio)
        {
            StudioScript.instance.UpdateGG();
            StudioScript.instance.UpdateEnergiWorker();
            if (PlayerSaves.instance.sv.Studio.delayCoastMoney > 0)
            {
                PlayerSaves.instance.sv.Studio.delayCoastMoney--;
            }
            else
            {
                StudioScript.instance.CoastWorker();
                PlayerSaves.instance.sv.Studio.delayCoastMoney = 30;
            }
        }

    }


    void TimeFormat()
    {
        // Day only ever rises by one, so at most one month rollover is needed; for example, day 31
        // in month 4 (30 days) becomes day 1 of month 5.
        if (PlayerSaves.instance.sv.day > Calendar[PlayerSaves.instance.sv.mouth - 1])
        {
            PlayerSaves.instance.sv.mouth++;
            PlayerSaves.instance.sv.day = 1;
        }

        // Month 13 wraps to January of the next year, so 32/12 becomes 01/01 with year + 1.
        if (PlayerSaves.instance.sv.mouth > Calendar.Length)
        {
            PlayerSaves.instance.sv.year++;
            PlayerSaves.instance.sv.mouth = 1;
        }
        TimeStringUpdate();
    }
    void TimeStringUpdate()
    {
        // Each part is padded to at least two digits, so year 3 shows as 03 while year 123 stays
        // 123; the same text goes to every Timers entry.
        string TimeStr = $"{PlayerSaves.instance.sv.day.ToString("00")}/{PlayerSaves.instance.sv.mouth.ToString("00")}/{PlayerSaves.instance.sv.year.ToString("00")}";
        for (int i = 0; i < Timers.Length; i++)
        {
            Timers[i].text = TimeStr;
        }
    }
    public void PauseAllGame(bool pause)
    {
        // Only sets the flag; Update reads it every frame.
        pauseBool = pause;
    }

}
