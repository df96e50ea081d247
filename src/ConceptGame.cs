/*
 * Runs the game-concept screen. OpenConceptPanel pauses the game, resets the draft in
 * sv.GameConcept and redraws it. Each Select method writes one field of the draft only when the
 * choice is allowed, then ViewConcept redraws every list and highlight. An unlicensed platform
 * opens a purchase prompt, and its confirmation reaches BuyPlatform through the id stored in
 * idBuyPlatform. SureConcept validates the draft, replaces it with a full Concept carrying the
 * year and engine cost, charges that cost and starts creation. The class also supplies genre and
 * topic names, a random background, and recalculated platform market shares.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Экран концепта игры: размер, название, жанр, изученная тематика, платформа с лицензией и движок.
/// Черновик хранится в sv.GameConcept (50 - "не выбрано"), кнопка старта начинает создание.
/// Также знает названия жанров и тематик, доли рынка платформ и их лицензии.
/// </summary>
public class ConceptGame : MonoBehaviour
{
    public static ConceptGame instance { get; set; }

    [Header("Экран концепта")]
    public Canvas ConceptPanel;
    public Text[] TitelTE;
    /// <summary>
    /// Index 0 is the colour for an unselected button and index 1 for the selected one.
    /// </summary>
    public Color[] SelectCol = new Color[2];
    public Text CoastTE;

    [Header("Размер")]
    public GameObject[] SizeBloc;
    public Image[] SizeBttn;

    [Header("Жанр")]
    public Text[] ShanrTE;
    public Image[] ShanrBttn;

    [Header("Тематика")]
    public GameObject[] TematicBloc;
    public Text[] TematicTE;
    public Image[] TematicBttn;

    [Header("Платформы")]
    public GameObject[] PlatformBloc;
    public Text[] PlatformTE;
    public Text[] PlatformInfTE;
    public Image[] PlatformBttn;

    [Header("Движки")]
    public GameObject[] EngienBloc;
    public Text[] EngienTE;
    public Image[] EngienBttn;

    [Header("Спрайты (0 - не выбрано)")]
    public Sprite[] platformSprite;
    public Sprite[] TematicSprite;

    [Header("Холст стадий создания")]
    public Canvas CreatCanvas;
    public GameObject[] Fons;

    /// <summary>
    /// Цена лицензии каждой платформы, платформа 0 (ПК) бесплатна.
    /// </summary>
    private int[] LicensePlatform = new int[] { 0, 4000, 6000, 2500, 1500, 12000, 9000, 20000, 30000, 25000, 40000 };

    /// <summary>
    /// Holds the platform between the prompt raised in SelectPlatform and the confirmation handled
    /// by BuyPlatform.
    /// </summary>
    private int idBuyPlatform;

    private void Awake()
    {
        instance = this;
    }

    public string GetNameShanr(int id)
    {
        // The id indexes the language table directly, so an out-of-range id throws.
        return LangManager.Instance.lng.GameZhanar[id];
    }

    public string GetNameTematika(int id)
    {
        return LangManager.Instance.lng.NameTematic[id];
    }

    public void OpenConceptPanel(bool State)
    {
        // The same flag pauses and mutes on opening and undoes both on closing.
        Times.instance.PauseAllGame(State);
        MenuManager.instance.KlavaMute(State);
        ConceptPanel.enabled = State;
        if (State)
        {
            // Every opening resets the draft, so a half-filled concept from an earlier visit is
            // discarded.
            PlayerSaves.instance.sv.GameConcept.Default();
            for (int i = 0; i < TitelTE.Length; i++)
            {
                TitelTE[i].text = LangManager.Instance.lng.TitelConcept[i];
            }
            ViewConcept();
        }
    }

    /// <summary>
    /// Обновляет все списки экрана и подсветку выбранного.
    /// </summary>
    private void ViewConcept()
    {
        Concept concept = PlayerSaves.instance.sv.GameConcept;
        for (int i = 0; i < SizeBloc.Length; i++)
        {
            // Средние и большие игры только со студией.
            SizeBloc[i].SetActive(i == 0 || PlayerSaves.instance.sv.isStudio);
            // idGamesize is 1-based (1–3), while i counts from 0, hence i + 1. A size of 0
            // highlights no button.
            SizeBttn[i].color = SelectCol[concept.idGamesize == i + 1 ? 1 : 0];
        }
        for (int i = 0; i < ShanrTE.Length; i++)
        {
            ShanrTE[i].text = GetNameShanr(i);
            // With idShanr at 50 (no selection), no genre button matches and none is highlighted.
            ShanrBttn[i].color = SelectCol[concept.idShanr == i ? 1 : 0];
        }
        for (int i = 0; i < TematicBloc.Length; i++)
        {
            // All topics are hidden first, so only the learned ones below become visible.
            TematicBloc[i].SetActive(false);
        }
        for (int p = 0; p < PlayerSaves.instance.sv.UnlockTematick.Length; p++)
        {
            // A value of 25 marks a topic as learned. sortTematiks maps save position p to the
            // topic id used for the UI arrays.
            if (PlayerSaves.instance.sv.UnlockTematick[p] == 25)
            {
                int id = PlayerSaves.instance.sv.sortTematiks[p];
                TematicBloc[id].SetActive(true);
                TematicTE[id].text = GetNameTematika(id);
                TematicBttn[id].color = SelectCol[concept.idTematic == id ? 1 : 0];
            }
        }
        ViewPlatforms();
        for (int i = 0; i < EngienBloc.Length; i++)
        {
            // Engine blocks are visible only for engines flagged isTrue. Text and highlight are
            // still written for hidden ones.
            EngienBloc[i].SetActive(PlayerSaves.instance.sv.Engien[i].isTrue);
            EngienTE[i].text = PlayerSaves.instance.sv.Engien[i].name + "\n" + LangManager.Instance.lng.coast + ": " + PlayerSaves.instance.sv.Engien[i].coast.ToString();
            EngienBttn[i].color = SelectCol[concept.engien == i ? 1 : 0];
        }
        // Shows the cost of the engine currently in the draft, so concept.engien must be a valid
        // Engien index.
        CoastTE.text = LangManager.Instance.lng.coast + ": " + PlayerSaves.instance.sv.Engien[concept.engien].coast.ToString();
    }

    public void ViewPlatforms()
    {
        for (int i = 0; i < PlatformBloc.Length; i++)
        {
            // A platform is shown only once it has been unlocked by time.
            PlatformBloc[i].SetActive(PlayerSaves.instance.sv.unlocPlatformsTime[i]);
            PlatformTE[i].text = LangManager.Instance.lng.NamePlatforms[i];
            // Licensed platforms show "available". The others show their LicensePlatform price, so
            // that array must cover every PlatformBloc index.
            PlatformInfTE[i].text = LangManager.Instance.lng.dolyMarket + ": " + PlayerSaves.instance.sv.platformProc[i].ToString() + "%\n" + LangManager.Instance.lng.license + ": " +
                (PlayerSaves.instance.sv.unlocPlatformsLicensie[i] ? LangManager.Instance.lng.available : LangManager.Instance.lng.notAvailable + " (" + LangManager.Instance.lng.coast + ": " + LicensePlatform[i].ToString() + ")");
            PlatformBttn[i].color = SelectCol[PlayerSaves.instance.sv.GameConcept.idPlatform == i ? 1 : 0];
        }
    }

    #region Выбор
    public void SelectSize(int size)
    {
        // Size 1 is always accepted, and sizes 2 and 3 only with a studio. Any other value leaves
        // the draft unchanged but still redraws.
        if (size == 1 || (PlayerSaves.instance.sv.isStudio && (size == 2 || size == 3)))
        {
            PlayerSaves.instance.sv.GameConcept.idGamesize = size;
        }
        ViewConcept();
    }

    public void SetName(string Name)
    {
        // Does not redraw. The name is checked only in SureConcept.
        PlayerSaves.instance.sv.GameConcept.nameGame = Name;
    }

    public void SelectShanr(int id)
    {
        PlayerSaves.instance.sv.GameConcept.idShanr = id;
        ViewConcept();
    }

    /// <summary>
    /// id - номер тематики; выбрать можно только изученную.
    /// </summary>
    public void SelectTematic(int id)
    {
        // Scans all save positions for this topic id and sets it only if that position is learned.
        // An unlearned id leaves the draft unchanged.
        for (int p = 0; p < PlayerSaves.instance.sv.sortTematiks.Length; p++)
        {
            if (PlayerSaves.instance.sv.sortTematiks[p] == id && PlayerSaves.instance.sv.UnlockTematick[p] == 25)
            {
                PlayerSaves.instance.sv.GameConcept.idTematic = id;
            }
        }
        ViewConcept();
    }

    /// <summary>
    /// Платформа без лицензии предлагает ее купить (PushSent.PressBuy -> BuyPlatform).
    /// </summary>
    public void SelectPlatform(int id)
    {
        // Platforms not yet released are ignored without any message.
        if (!PlayerSaves.instance.sv.unlocPlatformsTime[id])
        {
            return;
        }
        if (PlayerSaves.instance.sv.unlocPlatformsLicensie[id])
        {
            PlayerSaves.instance.sv.GameConcept.idPlatform = id;
            ViewConcept();
        }
        else
        {
            // Remembers the choice so that the prompt's confirmation buys this platform.
            idBuyPlatform = id;
            PushSent.instance.SetNews(2, string.Empty, "Чтобы выпускать игры на <color=#1A7EA7>" + LangManager.Instance.lng.NamePlatforms[id] + "</color>, нужна <color=#1A7EA7>лицензия</color>.\nЦена: <color=#30B454>" + LicensePlatform[id].ToString() + "</color>\n\n<color=#1A7EA7>Покупаем?</color>", 0, 3, 2, 0);
        }
    }

    public void BuyPlatform()
    {
        // Both sides are Securelong, so the balance check compares the protected money value.
        if (PlayerStats.instance.Data.Money >= new Securelong(LicensePlatform[idBuyPlatform]))
        {
            // With true, as in every charge in this file, the amount is taken away; the minus
            // message below matches this.
            PlayerStats.instance.ChangeMoney(true, new Securelong(LicensePlatform[idBuyPlatform]));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты:(лицензия)", "<color=#C93131>-" + LicensePlatform[idBuyPlatform].ToString() + "</color>", 0);
            // Granting the license and selecting the platform happen together, so the player does
            // not need to pick it again.
            PlayerSaves.instance.sv.unlocPlatformsLicensie[idBuyPlatform] = true;
            PlayerSaves.instance.sv.GameConcept.idPlatform = idBuyPlatform;
        }
        else
        {
            MenuManager.instance.AttensionMoney();
            PushSent.instance.SetSMS("Банк", "Недостаточно средств для покупки лицензии", string.Empty, 0);
        }
        // The prompt is closed whether or not the purchase went through.
        PushSent.instance.CloseNews();
        ViewConcept();
    }

    public void SelectEngien(int id)
    {
        if (PlayerSaves.instance.sv.Engien[id].isTrue)
        {
            PlayerSaves.instance.sv.GameConcept.engien = id;
        }
        ViewConcept();
    }
    #endregion

    /// <summary>
    /// Старт создания: все выбрано и есть название. Цена движка - первая трата игры.
    /// </summary>
    public void SureConcept()
    {
        Concept draft = PlayerSaves.instance.sv.GameConcept;
        // Requires a non-blank name, a size other than 0, a genre, topic and platform other than
        // 50, and an available engine. Any gap only shows the warning.
        if (draft.nameGame == null || draft.nameGame.Trim() == string.Empty || draft.idGamesize == 0 || draft.idShanr == 50
            || draft.idTematic == 50 || draft.idPlatform == 50 || !PlayerSaves.instance.sv.Engien[draft.engien].isTrue)
        {
            MenuManager.instance.AttensionMoney();
            return;
        }
        int coast = PlayerSaves.instance.sv.Engien[draft.engien].coast;
        // Replaces the draft with a new Concept that fixes the current year and the engine cost.
        PlayerSaves.instance.sv.GameConcept = new Concept(draft.idGamesize, draft.nameGame, PlayerSaves.instance.sv.year, draft.idShanr, draft.idTematic, draft.idPlatform, coast, draft.engien);
        // The engine cost is charged as the game's first expense.
        PlayerStats.instance.ChangeMoney(true, new Securelong(coast));
        PushSent.instance.SetSMS("Банк", "Отчисление с карты:(движок)", "<color=#C93131>-" + coast.ToString() + "</color>", 0);
        // Earlier creation progress is cleared before the in-creation flag is raised.
        PlayerSaves.instance.sv.CreatGame.Clear();
        PlayerSaves.instance.sv.gameCreatBool = true;
        OpenConceptPanel(false);
        MiniIndi.instance.FirstBalls();
    }

    /// <summary>
    /// Холст, общий для стадий создания.
    /// </summary>
    public void ParentActive(bool State)
    {
        CreatCanvas.enabled = State;
    }

    public void FonsRandom()
    {
        // The upper bound of the integer Random.Range is exclusive, so each entry of Fons can be
        // picked. Exactly one is then shown.
        int id = Random.Range(0, Fons.Length);
        for (int i = 0; i < Fons.Length; i++)
        {
            Fons[i].SetActive(i == id);
        }
    }

    /// <summary>
    /// Новые доли рынка: только у вышедших платформ, в сумме 100.
    /// </summary>
    public void UpdateProcPlatform()
    {
        int[] weight = new int[PlayerSaves.instance.sv.platformProc.Length];
        int all = 0;
        for (int i = 0; i < weight.Length; i++)
        {
            // Unreleased platforms weigh 0. Released ones draw from 10 to 100 inclusive.
            weight[i] = PlayerSaves.instance.sv.unlocPlatformsTime[i] ? Random.Range(10, 101) : 0;
            all += weight[i];
        }
        int sum = 0;
        int max = 0;
        for (int i = 0; i < weight.Length; i++)
        {
            // Integer division rounds down. For example, weights 10 and 20 (all 30) give 33 and
            // 66, which sum to 99.
            PlayerSaves.instance.sv.platformProc[i] = all > 0 ? weight[i] * 100 / all : 0;
            sum += PlayerSaves.instance.sv.platformProc[i];
            // The heaviest platform is tracked, and on a tie the earlier index is kept.
            if (weight[i] > weight[max])
            {
                max = i;
            }
        }
        // Остаток от округления достается самой крупной платформе.
        if (all > 0)
        {
            // In the example, the platform weighing 20 gets 100 − 99 = 1 more and ends at 67. This
            // is skipped when nothing is released, leaving every share at 0.
            PlayerSaves.instance.sv.platformProc[max] += 100 - sum;
        }
        ViewPlatforms();
    }
}
