/*
 * Carries a game from the end of creation through its sales. PressReliz turns a draft at stage 4
 * into a RelizGame with a rating and hype, adds it to sv.gameReliz, updates the statistics and
 * resets the draft. UpdateStatPanels, called repeatedly, advances each game's day timer. Each day
 * DayReliz adds downloads and ticks ad campaigns, and every 7th day it pays out the week. When all
 * weeks are filled, EndReliz records totals and top-10 lists, removes the game and rebuilds the
 * panels. BuyAdBoost starts a campaign for the game chosen through SelectReliz.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Конец создания, выход игры, продажи 12 недель, рекламные кампании и статистика игр.
/// Игры в продаже лежат в sv.gameReliz, у каждой своя панель с графиком недель.
/// </summary>
public class RelizGameScript : MonoBehaviour
{
    public static RelizGameScript instance { get; set; }

    [Header("Конец создания")]
    public Text NameGameTE;
    public Text InfGameTE;
    public Text TexnolTE;
    public Text DisainTE;
    public Text BagTE;
    public Button RelizButton;

    [Header("Игры в продаже")]
    public Transform ParentReliz;
    public GameObject PrefabReliz;

    /// <summary>
    /// Both lists are index-aligned with sv.gameReliz and must be rebuilt by Startifonreliz after
    /// any game is added or removed.
    /// </summary>
    List<GameObject> PanelReliz = new List<GameObject>();
    List<ImageGrafic> GraficReliz = new List<ImageGrafic>();
    /// <summary>
    /// Set by a panel button. After a game ends it can point past the list, which BuyAdBoost
    /// checks.
    /// </summary>
    int idReliz;

    /// <summary>
    /// Рекламные кампании: цена, длительность и перезарядка в днях, множитель скачиваний.
    /// </summary>
    private AdBoostParametr[] AdBoost = new AdBoostParametr[]
    {
        new AdBoostParametr { price = 1500, Time = 3, Timedelay = 7, Value = 1.3f },
        new AdBoostParametr { price = 5000, Time = 5, Timedelay = 10, Value = 1.6f },
        new AdBoostParametr { price = 15000, Time = 7, Timedelay = 14, Value = 2f },
        new AdBoostParametr { price = 50000, Time = 10, Timedelay = 20, Value = 3f },
    };

    /// <summary>
    /// Цена одного скачивания по размеру игры (инди, средняя, AAA).
    /// </summary>
    private int[] PriceDowln = new int[] { 1, 3, 8 };

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Экран конца создания: очки игры падают, пока идет отладка.
    /// </summary>
    public void OpenEndCreatGame()
    {
        NameGameTE.text = PlayerSaves.instance.sv.GameConcept.nameGame;
        InfGameTE.text = ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.GameConcept.idShanr) + "/" + ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.GameConcept.idTematic);
        TexnolTE.text = PlayerSaves.instance.sv.CreatGame.TexnolBall.ToString();
        DisainTE.text = PlayerSaves.instance.sv.CreatGame.DisainBall.ToString();
        BagTE.text = PlayerSaves.instance.sv.CreatGame.BagBall.ToString();
        // Release is possible only while a game is in creation and at stage 4. PressReliz repeats
        // this check.
        RelizButton.interactable = PlayerSaves.instance.sv.gameCreatBool && PlayerSaves.instance.sv.CreatGame.Stage == 4;
    }

    /// <summary>
    /// Выход игры: оценка от очков относительно лучшего результата, минус баги, плюс ползунки,
    /// движок и тренд.
    /// </summary>
    public void PressReliz()
    {
        Save sv = PlayerSaves.instance.sv;
        if (!sv.gameCreatBool || sv.CreatGame.Stage != 4)
        {
            return;
        }
        RelizGame game = new RelizGame(sv.GameConcept, sv.CreatGame, ConceptGame.instance.GetNameShanr(sv.GameConcept.idShanr) + "/" + ConceptGame.instance.GetNameTematika(sv.GameConcept.idTematic) + ", " + LangManager.Instance.lng.NamePlatforms[sv.GameConcept.idPlatform]);
        // The engine level and the technical level are added together and passed as the engine
        // bonus.
        game.rate = GetRate(game.Texnol, game.Disain, game.Bag, game.KoefPolzun, sv.Engien[sv.GameConcept.engien].lvl + sv.CreatGame.TexnicalLVL, game.idTematic);
        // Rounds to the nearest whole number: a rate of 6.6 becomes 7.1, which gives 7.
        game.colRate = Mathf.Clamp((int)(game.rate + 0.5f), 1, 10);
        // Integer division: colRate 7 gives hype 1 + 3 = 4, which is also the ceiling for later
        // decay.
        game.hype = game.Maxhype = 1 + game.colRate / 2;
        sv.gameReliz.Add(game);
        sv.gameRelizBool = true;

        // Any size other than 1 or 2 is counted as AAA.
        sv.statsPlayer.allGameKol++;
        sv.statsPlayer.avergRate += game.rate;
        if (game.idGamesize == 1) sv.statsPlayer.kolIndi++;
        else if (game.idGamesize == 2) sv.statsPlayer.kolMedium++;
        else sv.statsPlayer.kolAAA++;

        sv.gameCreatBool = false;
        sv.GameConcept.Default();
        sv.CreatGame.Clear();
        MiniIndi.instance.CloseSharPanel();
        MenuManager.instance.ChekButtonCreat();
        MenuManager.instance.MusicvStartReliz();

        PushSent.instance.SetNews(2, string.Empty, "Игра <color=#1A7EA7>" + game.nameGame + "</color> вышла!\n" + game.infGame + "\n\nОценка критиков: <color=#1A7EA7>" + game.rate.ToString("#0.0") + "</color>/10", 0, 1);
        // Rebuilds the panels so the new game gets its own.
        Startifonreliz();
    }

    float GetRate(float texnol, float disain, float bag, float koef, float lvlEngien, int tematic)
    {
        Save sv = PlayerSaves.instance.sv;
        // Ползунки сдвигают очки на свою сумму, движок и функции - на свой уровень в процентах.
        float score = (texnol + disain) * (1 + koef) * (1 + lvlEngien / 100f);
        // bestScore only grows, so a new record scores a full 10 before bugs are subtracted.
        if (score > sv.bestScore)
        {
            sv.bestScore = score;
        }
        // Баги снимают оценку своей долей во всех очках игры.
        float rate = 10 * score / sv.bestScore - 10 * bag / (texnol + disain + bag + 1);
        // A topic in the trend list adds 1. The break means it adds at most once.
        for (int i = 0; i < sv.TrendId.Length; i++)
        {
            if (sv.TrendId[i] == tematic)
            {
                rate += 1;
                break;
            }
        }
        return Mathf.Clamp(rate, 1, 10);
    }

    /// <summary>
    /// Каждый игровой день: скачивания от оценки, фанатов, шумихи, доли платформы и рекламы;
    /// каждые 7 дней - выплата за неделю и фанаты с нее; после 12-й недели продажи заканчиваются.
    /// </summary>
    public void UpdateStatPanels()
    {
        Save sv = PlayerSaves.instance.sv;
        // Iterates backwards so that EndReliz's RemoveAt does not shift games not yet visited.
        for (int g = sv.gameReliz.Count - 1; g >= 0; g--)
        {
            RelizGame game = sv.gameReliz[g];
            // Real seconds accumulate; one game day passes every 5 × timeOnSec seconds.
            game.TimeDelay += Time.deltaTime;
            if (game.TimeDelay >= 5 * sv.timeOnSec)
            {
                game.TimeDelay = 0;
                DayReliz(game);
                // CountWeek is advanced on each 7th day, so sales end on the day the last week is
                // paid.
                if (game.CountWeek == game.DowlnWeek.Length)
                {
                    EndReliz(g);
                    // Skips ViewPanel because the game was removed and the panels were rebuilt.
                    continue;
                }
            }
            // Guards against panels that have not been built yet.
            if (g < PanelReliz.Count)
            {
                ViewPanel(g);
            }
        }
    }

    void DayReliz(RelizGame game)
    {
        Save sv = PlayerSaves.instance.sv;
        float boost = 1;
        // The multiplier is taken before the countdown, so a campaign of Time 3 boosts exactly 3
        // days, including the day it expires.
        for (int i = 0; i < game.Adboost.Length; i++)
        {
            boost *= game.KoefAdBoost[i];
            if (game.Adboost[i])
            {
                game.TimeAdboost[i]--;
                if (game.TimeAdboost[i] <= 0)
                {
                    game.Adboost[i] = false;
                    game.KoefAdBoost[i] = 1;
                    game.CooldownTime[i] = true;
                    // When a campaign ends, its cooldown starts at once with the Timedelay of that
                    // tier.
                    game.TimeDelayAdboost[i] = AdBoost[i].Timedelay;
                }
            }
            else if (game.CooldownTime[i])
            {
                // Once the cooldown reaches 0, the tier can be bought again.
                game.TimeDelayAdboost[i]--;
                if (game.TimeDelayAdboost[i] <= 0)
                {
                    game.CooldownTime[i] = false;
                }
            }
        }
        // A 30% market share gives 1.5. A share of 0 is floored at 0.1, and 100% is capped at 5.
        float platform = Mathf.Clamp(sv.platformProc[game.idPlatform] / 20f, 0.1f, 5);
        // Фанаты поднимают скачивания мягко: 50000 фанов - меньше чем втрое, и недельная выручка
        // остается в int при любом их числе.
        float fans = 1 + Mathf.Log10(1 + (long)PlayerStats.instance.Data.Fans / 1000f);
        // For example, rate 7, size 1, fans 1, hype 4, platform 1.5 and no campaign give 49 × 10 ×
        // 4 × 1.5 = 2940 downloads that day.
        float dowln = game.rate * game.rate * 10 * game.idGamesize * fans * game.hype * platform * boost;
        // Each day's downloads are truncated to a whole number before being added.
        game.DowlnWeek[game.CountWeek] += (int)dowln;
        game.DowlnAll += (int)dowln;
        game.CountDay++;
        if (game.CountDay % 7 == 0)
        {
            // Pays the week's downloads at the price for the game's size. idGamesize is 1-based,
            // hence − 1.
            int money = (int)game.DowlnWeek[game.CountWeek] * PriceDowln[game.idGamesize - 1];
            game.Money += money;
            // Keeps the best week so far, which scales the panel's bar graph.
            game.DowlnMax = Mathf.Clamp(game.DowlnWeek[game.CountWeek], game.DowlnMax, float.MaxValue);
            // With false, the amount is added; the plus message below matches this.
            PlayerStats.instance.ChangeMoney(false, new Securelong(money));
            // Фанаты приходят с продажами: доля недельной выручки по оценке (при 10 - 5%).
            PlayerStats.instance.ChangeFans(false, new Securelong((long)(money * game.rate / 200)));
            PushSent.instance.SetSMS("Продажи", game.nameGame + ": неделя " + (game.CountWeek + 1).ToString() + ", скачиваний " + game.DowlnWeek[game.CountWeek].ToString(), "<color=#30B454>+" + money.ToString() + "</color>", 0);
            game.CountWeek++;
            // Шумиха спадает к концу продаж.
            game.hype = Mathf.Clamp(game.hype * 0.85f, 0.1f, game.Maxhype);
        }
    }

    void EndReliz(int g)
    {
        Save sv = PlayerSaves.instance.sv;
        RelizGame game = sv.gameReliz[g];
        sv.statsPlayer.moneyGame += game.Money;
        // Keeps the larger of this game's income and the previous record. The next line does the
        // same for downloads.
        sv.statsPlayer.maxMoney = Mathf.Clamp(game.Money, sv.statsPlayer.maxMoney, int.MaxValue);
        sv.statsPlayer.maxDowln = Mathf.Clamp((int)game.DowlnAll, sv.statsPlayer.maxDowln, int.MaxValue);
        // Chooses the top list by size, again counting any size other than 1 or 2 as AAA.
        RelizGame[] list = game.idGamesize == 1 ? sv.statsPlayer.IndiList : game.idGamesize == 2 ? sv.statsPlayer.MediumList : sv.statsPlayer.AAAList;
        // Топ-10: лучшие оценки первыми, пустое место - с оценкой 0.
        for (int i = 0; i < list.Length; i++)
        {
            // The game takes the first slot with a lower rating, and the entries below shift down,
            // dropping the last. An equal rating does not displace an older game, and a game rated
            // below every slot is not listed.
            if (game.rate > list[i].rate)
            {
                for (int j = list.Length - 1; j > i; j--)
                {
                    list[j] = list[j - 1];
                }
                list[i] = game;
                break;
            }
        }
        sv.gameReliz.RemoveAt(g);
        sv.gameRelizBool = sv.gameReliz.Count > 0;
        PushSent.instance.SetSMS("Продажи", "Продажи игры " + game.nameGame + " закончились. Скачиваний: " + game.DowlnAll.ToString(), "<color=#30B454>" + game.Money.ToString() + "</color>", 0);
        // Indexes shift after RemoveAt, so all panels are rebuilt.
        Startifonreliz();
    }

    /// <summary>
    /// Пересобирает панели игр в продаже (и после загрузки сохранения).
    /// </summary>
    public void Startifonreliz()
    {
        for (int i = 0; i < PanelReliz.Count; i++)
        {
            Destroy(PanelReliz[i]);
        }
        PanelReliz.Clear();
        GraficReliz.Clear();
        for (int i = 0; i < PlayerSaves.instance.sv.gameReliz.Count; i++)
        {
            GameObject panel = Instantiate(PrefabReliz, ParentReliz);
            PanelReliz.Add(panel);
            // Bars are taken in child order, and ViewPanel pairs image[i] with DowlnWeek[i], so
            // the prefab must not have more images than there are weeks.
            GraficReliz.Add(new ImageGrafic(panel.GetComponentsInChildren<Image>()));
            // Copies the index so each listener captures its own value instead of the shared loop
            // variable.
            int temp = i;
            panel.GetComponentInChildren<Button>().onClick.AddListener(() => SelectReliz(temp));
            ViewPanel(i);
        }
    }

    void ViewPanel(int g)
    {
        RelizGame game = PlayerSaves.instance.sv.gameReliz[g];
        // Texts are used in child order, so the prefab needs at least four of them.
        Text[] texts = PanelReliz[g].GetComponentsInChildren<Text>();
        texts[0].text = game.nameGame + " (" + game.rate.ToString("#0.0") + ")";
        // Clamped so the label never shows past the last week after the final payment.
        texts[1].text = "Неделя " + Mathf.Clamp(game.CountWeek + 1, 1, game.DowlnWeek.Length).ToString() + "/" + game.DowlnWeek.Length.ToString();
        texts[2].text = "Скачиваний: " + game.DowlnAll.ToString();
        texts[3].text = "Доход: " + game.Money.ToString();
        for (int i = 0; i < GraficReliz[g].image.Length; i++)
        {
            // Each bar is that week's downloads over the best week: 3000 against 6000 fills it
            // halfway.
            GraficReliz[g].image[i].fillAmount = game.DowlnMax > 0 ? game.DowlnWeek[i] / game.DowlnMax : 0;
        }
    }

    public void SelectReliz(int id)
    {
        idReliz = id;
    }

    /// <summary>
    /// Рекламная кампания для выбранной игры: есть деньги, кампания не идет и не на перезарядке.
    /// </summary>
    public void BuyAdBoost(int id)
    {
        // A stale selection left after a game has ended only shows the warning.
        if (idReliz >= PlayerSaves.instance.sv.gameReliz.Count)
        {
            MenuManager.instance.AttensionMoney();
            return;
        }
        RelizGame game = PlayerSaves.instance.sv.gameReliz[idReliz];
        // A tier can be bought only if it is neither running nor cooling down for this game and
        // the money covers its price.
        if (!game.Adboost[id] && !game.CooldownTime[id] && PlayerStats.instance.Data.Money >= new Securelong(AdBoost[id].price))
        {
            PlayerStats.instance.ChangeMoney(true, new Securelong(AdBoost[id].price));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты:(реклама " + game.nameGame + ")", "<color=#C93131>-" + AdBoost[id].price.ToString() + "</color>", 0);
            game.Adboost[id] = true;
            // The duration is in game days, and DayReliz counts it down. The multiplier applies
            // until it runs out.
            game.TimeAdboost[id] = AdBoost[id].Time;
            game.KoefAdBoost[id] = AdBoost[id].Value;
        }
        else
        {
            MenuManager.instance.AttensionMoney();
        }
    }
}
