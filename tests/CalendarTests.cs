/*
 * Moves the in-game calendar forward by simulated waits from dates set directly, and checks what
 * each new day triggers. These are month and year rollover, dated news that pause the clock until
 * closed, and a platform unlock announced by SMS. They also include redealt platform shares,
 * freelance offer timers, trends, the joke and the monthly utility bill. The Date helper zeroes
 * the day's counters so that each "wait 5.1" crosses exactly one day boundary.
 */
using System.Linq;
using Xunit;

/// <summary>The calendar and its daily events (dated news, offers, platform shares, trends, utilities, the joke).</summary>
public class CalendarTests
{
    /// <summary>Sets the date at the start of a day: a day then takes 5 ticks of timeOnSec 1, 5.0 to 5.1 s.</summary>
    static void Date(Play play, int day, int month, int year)
    {
        // Zeroing secondTime and timeDayDelay together with the date matters: time left over from
        // earlier waits would move the day boundary and break the exact day counts.
        var sv = play.Sv;
        (sv.day, sv.mouth, sv.year, sv.secondTime, sv.timeDayDelay) = (day, month, year, 0, 0);
    }

    [Fact]
    public void DaysPassAndTheYearRollsOverIntoItsDatedNews()
    {
        using var play = new Play();
        play.NewGame();
        Date(play, 30, 12, 6);
        // 4.9 s covers four of the five ticks, so the day is still 30 and timeDayDelay stands at
        // 4.
        play.Do("wait 4.9");
        Assert.Equal((30, 4f), (play.Sv.day, play.Sv.timeDayDelay));
        // 0.25 s more reaches the fifth tick, and the timer shows 31/12/06 as dd/mm/yy.
        play.Do("wait 0.25");
        Assert.Contains("Times/Timers[0]: 31/12/06", play.Screen);

        // The next day is 01/01/07, which brings news 0 into PanelNews[1].
        play.Do("wait 5.1");
        var news = LangManager.Instance.lng.NewsArray[0];
        var screen = play.Screen;
        Assert.Contains("Times/Timers[0]: 01/01/07", screen);
        Assert.Contains("PanelNews[1]/ZagalovokNews: " + news.Text1, screen);
        Assert.Contains("PanelNews[1]/InfoNews: " + news.Text2, screen);
        // The pop-up holds the calendar until its OK button is pressed.
        play.Do("wait 5.2");
        // Day 1 after 5.2 s more shows that the open news holds the clock.
        Assert.Equal(1, play.Sv.day);
        Assert.True(PushSent.instance.PressPanel.activeSelf);
        // After the news is closed, one more day passes normally and the panel is gone.
        play.Do("PushSent.CloseNews", "wait 5.1");
        Assert.Contains("Times/Timers[0]: 02/01/07", play.Screen);
        Assert.DoesNotContain("PanelNews", play.Screen);

        // Starting at 12/7/08, one day reaches 13/7/08, the date of news 26.
        Date(play, 12, 7, 8);
        play.Do("wait 5.1");
        Assert.Contains("PanelNews[1]/ZagalovokNews: " + LangManager.Instance.lng.NewsArray[26].Text1, play.Screen);
    }

    [Fact]
    public void EachMonthEndsAfterItsOwnLength()
    {
        using var play = new Play();
        play.NewGame();
        // Each pair is a last day and the day after it, in year 20: 30/5 goes to 31/5, so May has
        // 31 days, and 28/2 goes to 1/3 in year 20.
        foreach (var (from, to) in new[] { ((31, 1), (1, 2)), ((28, 2), (1, 3)), ((30, 4), (1, 5)), ((30, 5), (31, 5)), ((31, 12), (1, 1)) })
        {
            Date(play, from.Item1, from.Item2, 20);
            play.Do("wait 5.1");
            // Only the pair that ends on 1/1 expects the year to advance to 21.
            Assert.Equal((to.Item1, to.Item2, to == (1, 1) ? 21 : 20), (play.Sv.day, play.Sv.mouth, play.Sv.year));
        }
    }

    [Fact]
    public void TheNewsOf20April07UnlocksPlatform5AndConsole2AndSaysSoBySms()
    {
        using var play = new Play();
        play.NewGame();
        Date(play, 19, 4, 7);
        // From 19/4/07, one day reaches 20/4/07.
        Assert.False(play.Sv.unlocPlatformsTime[5] || play.Sv.unlockConsoleTime[2]);
        play.Do("wait 5.1");
        var screen = play.Screen;
        Assert.Contains("PanelNews[1]/ZagalovokNews: " + LangManager.Instance.lng.NewsArray[4].Text1, screen);
        // The unlock is announced by SMS as well as by the news.
        Assert.Contains("SMSpanel/Text1: В магазине доступен новый продукт!", screen);
        Assert.Contains("SMSpanel/Text2: Ividel", screen);
        Assert.True(play.Sv.unlocPlatformsTime[5] && play.Sv.unlockConsoleTime[2]);
        // The shares are dealt again the same day, the new platform included.
        Assert.True(play.Sv.platformProc[5] > 0);
        // The redeal keeps the shares summing to 100 and sets the next redeal 36 to 61 days ahead.
        Assert.Equal(100, play.Sv.platformProc.Sum());
        Assert.InRange(play.Sv.delayProcPlatform, 36, 61);

        // The OK button needs the 2 s wait; then shop tab 2 and sub-tab 1 list console 2 by its
        // name.
        play.Do("wait 2", "PushSent.CloseNews", "MenuManager.ShopPanel", "MenuManager.SelectVkladka 2", "MenuManager.SelectVkladkaIvidel 1");
        Assert.Contains("BlockIvidel(Clone)/Text0: " + LangManager.Instance.lng.Console[2].name, play.Screen);
    }

    [Fact]
    public void TheDailyTimersRefreshOffersSharesTrendsAndTheJoke()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        Date(play, 10, 5, 9);
        (sv.delayProcPlatform, sv.delayTrend, sv.delayFun) = (0, 0, 0);
        // Zeroing the three delays makes shares, trends and the joke all refresh on the next day.
        sv.frilanceWork[0].reloadTime = 0;                                       // a shown offer whose time is up
        (sv.frilanceWork[1].ready, sv.frilanceWork[1].delayWork) = (true, 0);    // a taken slot at the end of its delay
        (sv.frilanceWork[2].ready, sv.frilanceWork[2].delayWork) = (true, 3);    // a taken slot still waiting
        // The -1 is a marker: a value of 0 or more afterwards proves offer 0 was regenerated.
        sv.frilanceWork[0].moneyWork = -1;
        play.Do("wait 5.1");

        Assert.Equal(11, sv.day);
        // The new offer lasts at least 3 days.
        Assert.True(sv.frilanceWork[0].moneyWork >= 0 && sv.frilanceWork[0].reloadTime >= 3);
        // Slot 1 at delay 0 is freed, while slot 2 counts down from 3 to 2 and stays taken.
        Assert.False(sv.frilanceWork[1].ready);
        Assert.Equal((true, 2), (sv.frilanceWork[2].ready, sv.frilanceWork[2].delayWork));
        play.Do("MenuManager.JobsPanel");
        // The jobs panel shows 3 days for the slot whose delayWork is 2.
        Assert.Contains("delayFrilance[2]/delayWork[2]: Новое задание через: / <color=#A90018>3 д.</color>", play.Screen);

        Assert.Equal(100, sv.platformProc.Sum());
        // Date jumps straight to year 9, so the 20/4/07 unlock never ran and platforms from index
        // 5 on get no share.
        Assert.All(sv.platformProc.Skip(5), p => Assert.Equal(0, p));
        Assert.InRange(sv.delayProcPlatform, 36, 61);
        Assert.InRange(sv.delayTrend, 35, 62);
        // Trend images use the topic sprite one index above the topic id.
        for (int i = 0; i < sv.TrendId.Length; i++)
            Assert.Same(ConceptGame.instance.TematicSprite[sv.TrendId[i] + 1], MenuManager.instance.TrendImg[i].sprite);
        // The joke counter restarts at 7 days, and its text is taken from the Funs list.
        Assert.Equal(7, sv.delayFun);
        Assert.Contains(PushSent.instance.PikabuTE.text, LangManager.Instance.lng.Funs);
    }

    [Fact]
    public void UtilitiesChargeEvery31DaysByTheComputersParts()
    {
        using var play = new Play();
        play.NewGame();
        var sv = play.Sv;
        Date(play, 10, 5, 9);
        // CPU 3 (140 W), GPU 2 (220 W), board, monitor, memory, console 0 and phone 0: 652 W.
        (sv.roomSetting.cpu, sv.roomSetting.gpu, sv.delayComunal) = (3, 2, 1);
        // The money is read before the day so that the bill can be computed exactly.
        long money = (long)PlayerStats.instance.Data.Money;
        play.Do("wait 5.1");
        // delayComunal falls from 1 to 0 with no charge; the bill comes on the following day.
        Assert.Equal((0, money), (sv.delayComunal, (long)PlayerStats.instance.Data.Money));

        play.Do("wait 5.1");
        long bill = money - (long)PlayerStats.instance.Data.Money;
        // 652 W gives a bill between 652 × 2.3 = 1499.6 and 652 × 3.4 = 2216.8, cast to 1499 and
        // 2216.
        Assert.InRange(bill, (long)(652 * 2.3f), (long)(652 * 3.4f));
        // The counter restarts at 30, so the next bill comes 31 days later.
        Assert.Equal(30, sv.delayComunal);
        var screen = play.Screen;
        Assert.Contains("SMSpanel/Text2: ЖКХ", screen);
        Assert.Contains("За этот месяц вы потратили <color=#C93131>652</color>", screen);
        // The SMS shows the exact amount taken from the money.
        Assert.Contains("SMSpanel/Text0: <color=#C93131>-" + bill + "</color>", screen);
    }
}
