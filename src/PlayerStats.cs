/*
 * Keeps the player's money, fans, energy, avatar and level on screen and drives the per-frame
 * progress of freelance work and game creation. Most values live in PlayerSaves.instance.sv, with
 * money and fans also held in Data; change methods write there and then call the matching Update
 * method to refresh text, bars and achievement counters. Start_PlayerStats has to run once the
 * save is loaded, because it copies money and fans into Data and does the first full refresh.
 * FixedUpdate turns energy, skills and computer stats into tick intervals (ps), and Update spends
 * them on points, bugs and level score. Many actions branch on the "noads" purchase, either
 * handing off to AdManager.ShowVideo or applying a cost and effect directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts, and this class itself in Update, reach the component
    /// through it, so the last instance to wake is the one in use.
    /// </summary>
    public static PlayerStats instance { get; set; }

    [Header("Тексты Имени")]
    public Text[] NamePlayer;

    [Header("Деньги/Фанаты")]
    public Text Money;

    public Text Fans;

    [Header("Настройки Аватара")]
    public GameObject[] AvatarManArray;

    public Image[] AvatarPlayer;

    public Sprite[] SpriteAvatar;
    public Animator[] AvatarPlayerAnim;

    [Header("_Смена аватара")]
    public Image[] AvatarChange;

    /// <summary>
    /// Index 0 is the tint for unselected avatars in the change panel, index 1 the tint for the
    /// highlighted one.
    /// </summary>
    public Color[] AvatarChangeCol = new Color[2];

    public GameObject PanelChangeAvatar;
    public Button Reklamabttn;
    /// <summary>
    /// Avatar highlighted in the change panel; it can differ from the saved avatarId until
    /// ChangeAvatarSucces writes it back.
    /// </summary>
    int idAvatar;

    [Header("Энергия")]
    public Text Health;

    public Text HealthNap;
    public Image HealthScoreBar;
    public Button UpEnergi;
    public GameObject IndifUpEnergi;

    [Header("_Priz")]
    public GameObject PrizB;
    /// <summary>
    /// True once the cat's message for the current prize offer has been sent; ChekPriz sets it and
    /// ReklamaPriz clears it, so the message goes out once per offer.
    /// </summary>
    bool CatBool;
    public Parametrs ps = new Parametrs();

    /// <summary>
    /// Each of these holds the Time.time at which the next tick of its kind may fire; starting at
    /// 0, the first tick fires on the first eligible frame.
    /// </summary>
    float frillanceDeltaTexnol;
    float frillanceDeltaDisain;

    float creatgameDeltaTexnol;
    float creatgameDeltaDisain;
    float creatgameDelatBag;

    /// <summary>
    /// Game-creation ticks in Update run only while this is true; this class only reads it.
    /// </summary>
    public bool Stage;

    /// <summary>
    /// Scratch value for the interval just rolled; each tick overwrites it before use.
    /// </summary>
    float deltaUpdate;

    [Header("Панель Настроек")]
    public GameObject MusicPanelSwitch;
    public Image[] KnopkiWhoSong;
    public Text GoogleTE;
    public Sprite[] RadioSP;
    public Image RadioStats;
    public Button GoogleAuth;

    [Header("Панель статистики")]
    public Text KolGame;
    public Text AvageRate;
    public Text AvageMoney;
    public Text MaxMoneyGame;
    public Text AllMoney;
    public Text AllMoneyFrill;
    public Text MaxDowln;

    [Header("Панель топа игр")]
    public GameObject Prefab;
    public Transform Parent;
    public Sprite[] Sizesprite;

    /// <summary>
    /// Three pools of ten rows, one per list, matching the ten entries ViewGameStats reads from
    /// each of IndiList, MediumList and AAAList.
    /// </summary>
    GameObject[] PoolObjectIndi = new GameObject[10];
    GameObject[] PoolObjectMedium = new GameObject[10];
    GameObject[] PoolObjectAAA = new GameObject[10];

    [Header("Уровень игрока")]
    public Text LVL;

    public Image LVLscoreI;
    [HideInInspector]
    public int[] LVLscore = { 100, 225, 350, 475, 600, 725, 850, 975, 1100, 1225, 1350, 1475, 1600, 1725, 1850, 1975, 2100, 2225, 2350, 2475, 2600, 2725, 2850, 2975, 3100, 3225, 3350, 3475, 3600, 3725, 3850, 3975, 4100, 4225, 4350, 4475, 4600, 4725, 4850, 4975, 5100, 5225, 5350, 5475, 5600, 5725, 5850, 5975, 6100, 6225 };
    /// <summary>
    /// OP granted on reaching level n is read at index n-1; like LVLscore it has 50 entries.
    /// </summary>
    int[] LVLOP = { 60, 30, 30, 30, 30, 30, 135,
                60, 60, 60, 60, 60, 135,
                30, 30, 30, 30, 30, 135,
                60, 60, 60, 60, 60, 135,
                60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, };

    public Static_Data Data = new Static_Data();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds all thirty table rows once, so ViewGameStats only fills and activates existing
    /// objects.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < PoolObjectIndi.Length; i++)
        {
            PoolObjectIndi[i] = Instantiate(Prefab, Parent);
            PoolObjectMedium[i] = Instantiate(Prefab, Parent);
            PoolObjectAAA[i] = Instantiate(Prefab, Parent);
        }
        // Indie rows go to sibling positions 1–10, medium rows to 12–21 and AAA rows to 23–32,
        // leaving one free position before each group.
        int indexSibl = 1;
        for (int i = 0; i < PoolObjectIndi.Length; i++)
        {
            PoolObjectIndi[i].transform.SetSiblingIndex(indexSibl);
            indexSibl++;
        }
        indexSibl++;
        for (int i = 0; i < PoolObjectMedium.Length; i++)
        {
            PoolObjectMedium[i].transform.SetSiblingIndex(indexSibl);
            indexSibl++;
        }
        indexSibl++;
        for (int i = 0; i < PoolObjectAAA.Length; i++)
        {
            PoolObjectAAA[i].transform.SetSiblingIndex(indexSibl);
            indexSibl++;
        }
    }

    /// <summary>
    /// Minus true subtracts, false adds. Only additions raise the lifetime statsPlayer.allMoney
    /// total and push the money leaderboard when signed in; both paths end in UpdateStatsPlayer,
    /// which also arms or clears the credit timer.
    /// </summary>
    public void ChangeMoney(bool Minus, Securelong Money)
    {
        if (!Minus)
        {
            Data.Money = new Securelong((long)Mathf.Clamp((long)(Data.Money + Money), -9.223372e+18f, 9.223372e+18f));
            PlayerSaves.instance.sv.statsPlayer.allMoney += (long)Money;
            if (GoogleOnline.Instance.ChekAuth())
            {
                GoogleOnline.Instance.leaderBooardsMoneySend();
            }
        }
        else
        {
            Data.Money =new Securelong((long)Mathf.Clamp((long)(Data.Money - Money), -9.223372e+18f, 9.223372e+18f));
        }
        // While achievement 16 is still locked, a negative balance sets its value to 1 before the
        // check; once unlocked, this block is skipped.
        if (!PlayerSaves.instance.sv.unlockAchivment[16].State)
        {
            if ((long)Data.Money < 0)
            {
                PlayerSaves.instance.sv.unlockAchivment[16].Vaule = 1;
            }
            Achivment.Instance.ChekAch();
        }
        UpdateStatsPlayer();
    }

    /// <summary>
    /// Same add/subtract pattern as ChangeMoney, without a lifetime total or achievement; only
    /// gains push the fans leaderboard.
    /// </summary>
    public void ChangeFans(bool Minus, Securelong Fans)
    {
        if (!Minus)
        {
            Data.Fans = new Securelong((long)Mathf.Clamp((long)(Data.Fans + Fans), -9.223372e+18f, 9.223372e+18f));
            if (GoogleOnline.Instance.ChekAuth())
            {
                GoogleOnline.Instance.leaderBooardsFansSend();
            }
        }
        else
        {
            Data.Fans = new Securelong((long)Mathf.Clamp((long)(Data.Fans - Fans), -9.223372e+18f, 9.223372e+18f));
        }
        UpdateStatsPlayer();
    }

    /// <summary>
    /// Order matters: Data has to be filled from the save before UpdateStatsPlayer reads it, and
    /// UpdateLVL runs any pending level-ups before rooms are refreshed.
    /// </summary>
    public void Start_PlayerStats()
    {
        Data.Money =new Securelong(PlayerSaves.instance.sv.money);
        Data.Fans = new Securelong (PlayerSaves.instance.sv.fans);
        UpdateStatsPlayer();
        VieweSpritePalyer();
        UpdateEnergi();
        UpdateLVL();
        RoomManager.instance.UpdateKompHar();
        for (int i = 0; i < NamePlayer.Length; i++)
        {
            NamePlayer[i].text = PlayerSaves.instance.sv.namePlayer;
        }
        // Rooms are rebuilt only once tutors[0] is set, and the cat appears only after year 7.
        if (PlayerSaves.instance.sv.tutors[0])
        {
            RoomManager.instance.RoomsUpdate();
            if (PlayerSaves.instance.sv.year > 7)
            {
                RoomManager.instance.ActiveCat();
            }
        }
        if (PlayerSaves.instance.sv.CardList.Count > 0)
        {
            PushSent.instance.SetNews(5, string.Empty, string.Empty, 0, 1, 0, 0);
        }
        // When signed in, each achievement's State is overwritten from the online service; the
        // loop length comes from ArrayAch, so unlockAchivment needs at least that many entries.
        if (GoogleOnline.Instance.ChekAuth())
        {
            for (int i = 0; i < Achivment.Instance.ArrayAch.Length; i++)
            {
                PlayerSaves.instance.sv.unlockAchivment[i].State = GoogleOnline.Instance.ChekAchGoolge(Achivment.Instance.ArrayAch[i].id);
            }
        }
    }

    /// <summary>
    /// Refreshes the money and fan labels, then feeds achievement counters: entries 11–15 get the
    /// current fan count and entries 3–5 the lifetime money total, while still locked. With 1200
    /// fans, each locked entry 11–15 gets Vaule 1200. ChekAch runs on every pass, locked or not.
    /// </summary>
    public void UpdateStatsPlayer()
    {
        Money.text = Data.Money.ToString();
        Fans.text = Data.Fans.ToString();
        Credit();

        for (int i = 11; i < 16; i++)
        {
            if (!PlayerSaves.instance.sv.unlockAchivment[i].State)
            {
                PlayerSaves.instance.sv.unlockAchivment[i].Vaule = (long)Data.Fans;
            }
            Achivment.Instance.ChekAch();
        }

        for (int i = 3; i < 6; i++)
        {
            if (!PlayerSaves.instance.sv.unlockAchivment[i].State)
            {
                PlayerSaves.instance.sv.unlockAchivment[i].Vaule = PlayerSaves.instance.sv.statsPlayer.allMoney;
            }
            Achivment.Instance.ChekAch();
        }
    }
    /// <summary>
    /// delayCredit of -1 means no countdown. The first time money is negative it is set to 45 and
    /// the bank SMS is sent; while money stays negative the value is left alone, so the SMS is not
    /// repeated. Any non-negative balance resets it to -1.
    /// </summary>
    public void Credit()
    {
        if ((long)Data.Money < 0)
        {
            if (PlayerSaves.instance.sv.delayCredit == -1)
            {
                PlayerSaves.instance.sv.delayCredit = 45;
                PushSent.instance.SetSMS("Банк", "У вас есть полтора месяца на выход из минуса, иначе будут последствия!", string.Empty, 0);
            }
        }
        else
        {
            PlayerSaves.instance.sv.delayCredit = -1;
        }
    }

    /// <summary>
    /// With the noads purchase the debt is settled at once through RewievCredit; otherwise this
    /// only sets idReklama to 5 and shows the video.
    /// </summary>
    public void ReklamaCredit()
    {

        if (!PurchaseManager.CheckBuyState("noads"))
        {
            AdManager.Instance.idReklama = 5;
            AdManager.Instance.ShowVideo();
        }
        else
        {
            RewievCredit();
        }
    }
    /// <summary>
    /// Subtracting Money - 1500 from Money leaves exactly 1500: from -4000, ChangeMoney subtracts
    /// -5500 and the balance becomes 1500. Since that is non-negative, the UpdateStatsPlayer inside
    /// ChangeMoney already resets delayCredit through Credit.
    /// </summary>
    public void RewievCredit()
    {
        ChangeMoney(true, new Securelong((long)Data.Money - 1500));
        PlayerSaves.instance.sv.delayCredit = -1;
        PushSent.instance.CloseNews();
        UpdateStatsPlayer();
    }

    /// <summary>
    /// avatarId must be a valid index into SpriteAvatar and AvatarManArray; all avatar objects are
    /// hidden first so only the saved one stays active, and idAvatar is synced to it.
    /// </summary>
    public void VieweSpritePalyer()
    {
        for (int i = 0; i < AvatarPlayer.Length; i++)
        {
            AvatarPlayer[i].sprite = SpriteAvatar[PlayerSaves.instance.sv.avatarId];
        }
        for (int i = 0; i < AvatarManArray.Length; i++)
        {
            AvatarManArray[i].SetActive(false);
        }
        AvatarManArray[PlayerSaves.instance.sv.avatarId].SetActive(true);
        idAvatar = PlayerSaves.instance.sv.avatarId;
    }
    public void AnimPlayer()
    {
        // The integer Random.Range excludes its upper bound, so value is 0, 1 or 2 with equal odds
        // and exactly one trigger fires.
        int value = Random.Range(0, 3);
        if (value == 0)
        {
            AvatarPlayerAnim[PlayerSaves.instance.sv.avatarId].SetTrigger("Anim1");
        }
        else if (value == 1)
        {
            AvatarPlayerAnim[PlayerSaves.instance.sv.avatarId].SetTrigger("Anim2");
        }
        else if (value == 2)
        {
            AvatarPlayerAnim[PlayerSaves.instance.sv.avatarId].SetTrigger("Anim3");
        }
    }
    /// <summary>
    /// Opening refreshes the highlight and button state; closing only hides the panel.
    /// </summary>
    public void OpenChangeAvatar(bool value)
    {
        PanelChangeAvatar.SetActive(value);
        if (value == true)
        {
            UpdateAvatarChange();
            ChekAvatarBttn();
        }
        
    }
    /// <summary>
    /// Every avatar gets the normal tint first, then the selected one the highlight; idAvatar must
    /// index AvatarChange.
    /// </summary>
    void UpdateAvatarChange()
    {
        for (int i = 0; i < AvatarChange.Length; i++)
        {
            AvatarChange[i].color = AvatarChangeCol[0];
        }

        AvatarChange[idAvatar].color = AvatarChangeCol[1];
    }
    public void SelectAvatar(int id)
    {
        idAvatar = id;
        UpdateAvatarChange();
        ChekAvatarBttn();
    }
    /// <summary>
    /// The button stays off when the selection equals the current avatar; otherwise it is on only
    /// while AdManager reports an ad ready.
    /// </summary>
    void ChekAvatarBttn()
    {
        if (idAvatar == PlayerSaves.instance.sv.avatarId)
        {
            Reklamabttn.interactable = false;
        }
        else
        {
            if (AdManager.Instance.CheckReadyAD())
            {
                Reklamabttn.interactable = true;
            }
            else
            {
                Reklamabttn.interactable = false;
            }
        }
    }
    /// <summary>
    /// Does not change avatarId itself; the selection is written only by ChangeAvatarSucces.
    /// </summary>
    public void ReklamaChangeAvatar()
    {
        AdManager.Instance.idReklama = 1;
        AdManager.Instance.ShowVideo();
    }

    /// <summary>
    /// Commits the highlighted choice to the save, redraws every avatar image and closes the panel.
    /// </summary>
    public void ChangeAvatarSucces()
    {
        PlayerSaves.instance.sv.avatarId = idAvatar;
        VieweSpritePalyer();
        OpenChangeAvatar(false);
    }
    /// <summary>
    /// Energy is shown on a 0–100 scale: 37 gives the text "37" and a bar fill of 0.37. The arrow
    /// and its alignment depend on whether work or game creation is active and are hidden at
    /// exactly 100. The boost button and its marker are on at 50 or below.
    /// </summary>
    public void UpdateEnergi()
    {
        Health.text = PlayerSaves.instance.sv.energi.ToString("##0");
        HealthScoreBar.fillAmount = PlayerSaves.instance.sv.energi / 100f;

        if (PlayerSaves.instance.sv.energi != 100)
        {
            HealthNap.text = PlayerSaves.instance.sv.gameCreatBool || PlayerSaves.instance.sv.workBool ? "<" : ">";
            HealthNap.alignment = PlayerSaves.instance.sv.gameCreatBool || PlayerSaves.instance.sv.workBool ? TextAnchor.MiddleLeft : TextAnchor.MiddleRight;
        }
        else
        {
            HealthNap.text = string.Empty;
        }

        if (PlayerSaves.instance.sv.energi <= 50)
        {
            UpEnergi.interactable = true;
            IndifUpEnergi.SetActive(true);
        }
        else
        {
            UpEnergi.interactable = false;

            IndifUpEnergi.SetActive(false);
        }
        ZnaniaScript.instance.UpdateShtrav();
        // Only exactly 0 shows news item 0 and pauses the game through Times.PauseAllGame.
        if (PlayerSaves.instance.sv.energi == 0)
        {
            PushSent.instance.SetNews(0, string.Empty, "<size=18>" + PlayerSaves.instance.sv.namePlayer + "!</size>\nТвоя энергия на нуле.\n\n" +
                "<color=#1A7EA7>Многие уходят на месяц</color>, познать смысл жизни, понять кто он в этом мире, потратить много денег...\n" +
                "Другие отдыхаю одну ночь и идут дальше!\n" +
                "Из каких ты?"
                , 0, 0, 2f, 0);
            Times.instance.PauseAllGame(true);
        }
    }
    /// <summary>
    /// Three outcomes: without noads and with CheckReadyGoogle true, a banner is shown and energy
    /// rises by 75 at no cost; without noads and not ready, 350 money buys 25 energy; with noads,
    /// 350 money buys 75. Energy is clamped to 100, so 40 + 75 ends at 100.
    /// </summary>
    public void ReklamaHealth()
    {
        if (!PurchaseManager.CheckBuyState("noads"))
        {
            if (AdManager.Instance.CheckReadyGoogle())
            {
                AdManager.Instance.ShowBanner();
                PlayerSaves.instance.sv.energi = Mathf.Clamp(PlayerSaves.instance.sv.energi + 75, 0, 100);
                UpdateEnergi();
            }
            else
            {
                ChangeMoney(true, new Securelong(350));
                PushSent.instance.SetSMS("Банк", "Отчисление с карты(Еда):", "<color=#C93131>-350</color>", 0);
                PlayerSaves.instance.sv.energi = Mathf.Clamp(PlayerSaves.instance.sv.energi + 25, 0, 100);
                UpdateEnergi();
            }

        }
        else
        {
            ChangeMoney(true, new Securelong(350));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты(Еда):", "<color=#C93131>-350</color>", 0);
            PlayerSaves.instance.sv.energi = Mathf.Clamp(PlayerSaves.instance.sv.energi + 75, 0, 100);
            UpdateEnergi();
        }
    }
    /// <summary>
    /// With noads, 2750 money is charged and energy is restored through Rewiev; otherwise this sets
    /// idReklama to 0 and shows the video.
    /// </summary>
    public void ReklamaDie()
    {
        if (!PurchaseManager.CheckBuyState("noads"))
        {
            AdManager.Instance.idReklama = 0;
            AdManager.Instance.ShowVideo();
        }
        else
        {
            ChangeMoney(true, new Securelong(2750));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты:(лечение)", "<color=#C93131>-2750</color>", 0);
            Rewiev();
        }
    }
    /// <summary>
    /// Sets energy to full and closes the open news; UpdateEnergi then sees 100, so the zero-energy
    /// news is not raised again.
    /// </summary>
    public void Rewiev()
    {
        PlayerSaves.instance.sv.energi = 100;

        PushSent.instance.CloseNews();
        UpdateEnergi();
    }
    /// <summary>
    /// Same restore as Rewiev but also sets delayReloadHealth to 14.
    /// </summary>
    public void WaitTimeEnergi()
    {
        PlayerSaves.instance.sv.energi = 100;
        PlayerSaves.instance.sv.delayReloadHealth = 14;
        PushSent.instance.CloseNews();
        UpdateEnergi();
    }

    /// <summary>
    /// Charges a random expense and reports it by SMS: 8600–13499 for a studio, 150–549 otherwise,
    /// since the integer Random.Range excludes its upper bound.
    /// </summary>
    public void MinusReloadHealth()
    {
        int minus = 0;
        if(PlayerSaves.instance.sv.isStudio)
        {
            minus = Random.Range(8600, 13500);
        }
        else
        {
            minus = Random.Range(150, 550);
        }
        ChangeMoney(true, new Securelong(minus));
        PushSent.instance.SetSMS("Банк", "Отчисление с карты:(непредвиденные расходы)", "<color=#C93131>-" + minus.ToString() + "</color>", 0);
    }

    /// <summary>
    /// Without noads the prize button is shown only while an ad is ready; with noads it is always
    /// shown. The cat's message differs per branch and is sent only while CatBool is false.
    /// </summary>
    public void ChekPriz()
    {
        if (!PurchaseManager.CheckBuyState("noads"))
        {
            PrizB.SetActive(AdManager.Instance.CheckReadyAD());
            if (CatBool == false)
            {
                PushSent.instance.SetSMS("Кот", "Зацени, что принес!", string.Empty, 0);
                CatBool = true;
            }
        }
        else
        {
            PrizB.SetActive(true);
            if (CatBool == false)
            {
                PushSent.instance.SetSMS("Кот", "Ну возьми вкусняшку!", string.Empty, 0);
                CatBool = true;
            }
        }
    }

    /// <summary>
    /// CatBool is cleared on both paths so the next ChekPriz sends the cat's message again.
    /// </summary>
    public void ReklamaPriz()
    {
        if (!PurchaseManager.CheckBuyState("noads"))
        {
            AdManager.Instance.idReklama = 2;
            AdManager.Instance.ShowVideo();
        }
        else
        {
            Priz();
        }
        CatBool = false;
    }
    /// <summary>
    /// Picks one of four rewards with equal odds; with integer bounds exclusive, the ranges are
    /// money 100–2500, fans 50–250, OP 1–3 and science 10–25. Money and fans go through ChangeMoney
    /// and ChangeFans, OP and science are added to the save directly. delayPriz is then set to 20
    /// and the button hidden.
    /// </summary>
    public void Priz()
    {
        int x = Random.Range(0, 4);
        if (x == 0)
        {
            int mon = Random.Range(100,2501);
            ChangeMoney(false, new Securelong(mon));
            PushSent.instance.SetSMS("Кот", "Вот тебе денег.", "<color=#30B454>+" + mon.ToString() + "</color>", 0);
        }
        else if (x == 1)
        {
            int fan = Random.Range(50, 251);
            ChangeFans(false, new Securelong( fan));
            PushSent.instance.SetSMS("Кот", "Вот тебе фанов.", "<color=#0C9CDB>+" + fan.ToString() + "</color>", 0);
        }
        else if (x == 2)
        {
            int op = Random.Range(1, 4);
            PlayerSaves.instance.sv.op += op;
            PushSent.instance.SetSMS("Кот", "Нашел немного OP", "<color=#B34E94>+" + op.ToString() + "</color>", 0);
        }
        else if (x == 3)
        {
            int sci = Random.Range(10, 26);
            PlayerSaves.instance.sv.sience += sci;
            PushSent.instance.SetSMS("Кот", "Нашел немного очков исследования", "<color=#B34E94>+" + sci.ToString() + "</color>", 0);
        }
        PlayerSaves.instance.sv.delayPriz = 20;

        PrizB.SetActive(false);
    }

    /// <summary>
    /// Energy above 0 and up to 15 cuts the skills to a quarter and speed to a half; energy from 16
    /// to 24 cuts them to a half and three quarters; any other value uses them in full.
    /// </summary>
    void FixedUpdate()
    {
        float texnol = PlayerSaves.instance.sv.energi > 0 && PlayerSaves.instance.sv.energi <= 15 ? PlayerSaves.instance.sv.texnolPlayer * 0.25f :
        (PlayerSaves.instance.sv.energi > 15 && PlayerSaves.instance.sv.energi < 25) ? PlayerSaves.instance.sv.texnolPlayer * 0.5f : PlayerSaves.instance.sv.texnolPlayer;
        float disain = PlayerSaves.instance.sv.energi > 0 && PlayerSaves.instance.sv.energi <= 15 ? PlayerSaves.instance.sv.disainPlayer * 0.25f :
        (PlayerSaves.instance.sv.energi > 15 && PlayerSaves.instance.sv.energi < 25) ? PlayerSaves.instance.sv.disainPlayer * 0.5f : PlayerSaves.instance.sv.disainPlayer;
        float speed = PlayerSaves.instance.sv.energi > 0 && PlayerSaves.instance.sv.energi <= 15 ? PlayerSaves.instance.sv.speedPlayer * 0.5f :
        (PlayerSaves.instance.sv.energi > 15 && PlayerSaves.instance.sv.energi < 25) ? PlayerSaves.instance.sv.speedPlayer * 0.75f : PlayerSaves.instance.sv.speedPlayer;
        // Computer term shared by both forces; with forceKomp + graficaKomp at 2000 and speedKomp
        // at 1000 it is 0.3515625 + 0.2109375 = 0.5625.
        float komp = 0.3515625f * (RoomManager.instance.forceKomp + RoomManager.instance.graficaKomp) / 2000f + 0.2109375f * RoomManager.instance.speedKomp / 1000f;

        // Each force is an interval in seconds that shrinks as stats rise: texnol 1000, speed 1000
        // and komp 0 give 2 - 0.9375 = 1.0625, and with the computer term above it drops to 0.5.
        ps.TexnolForce = 2 - (0.3515625f * texnol / 1000 + 0.5859375f * speed / 1000 + komp);
        ps.DisainForce = 2 - (0.3515625f * disain / 1000 + 0.5859375f * speed / 1000 + komp);
    }
    /// <summary>
    /// Nothing happens while paused or while GameOn is false. Freelance work and game creation are
    /// exclusive branches, with workBool checked first.
    /// </summary>
    void Update()
    {
        if (!Times.instance.pauseBool)
        {
            if (Times.instance.GameOn)
            {
                if (PlayerSaves.instance.sv.workBool)
                {
                    if (PlayerSaves.instance.sv.selectFrilanceWork.texnolShar > 0)
                    {
                        // Rolled every frame but used only when the tick fires; for a non-studio
                        // player with texnol 200, rolls 10–399 below 200 give about 49% crits.
                        bool crit = Random.Range(10, PlayerSaves.instance.sv.isStudio ? 1100 : 400) < PlayerSaves.instance.sv.texnolPlayer;
                        if (Time.time >= frillanceDeltaTexnol)
                        {
                            // The interval is the force plus or minus about 0.1 s, and each tick
                            // adds a point with 75% odds, since Random.Range(0, 2f) exceeds 0.5
                            // three times in four.
                            deltaUpdate = ps.TexnolForce + Random.Range(-0.1f, 0.11f);
                            frillanceDeltaTexnol = Time.time + deltaUpdate;

                            if (Random.Range(0, 2f) > 0.5f)
                            {
                                MenuManager.instance.PlusTexnol(true, crit);
                            }
                        }
                    }
                    if (PlayerSaves.instance.sv.selectFrilanceWork.disainShar > 0)
                    {
                        bool crit = Random.Range(10, PlayerSaves.instance.sv.isStudio ? 1100 : 400) < PlayerSaves.instance.sv.disainPlayer;
                        if (Time.time >= frillanceDeltaDisain)
                        {
                            deltaUpdate = ps.DisainForce + Random.Range(-0.1f, 0.11f);
                            frillanceDeltaDisain = Time.time + deltaUpdate;
                            if (Random.Range(0, 2f) > 0.5f)
                            {
                                MenuManager.instance.PlusDisain(true, crit);
                            }
                        }
                    }

                    // Called on every frame while freelance work is active, whether or not a tick
                    // fired.
                    Frilance.instance.EndFrilance();
                }
                else if (PlayerSaves.instance.sv.gameCreatBool)
                {
                    // Ticks run only while Stage is set and the project is not at stage 4;
                    // CreatGame.Stage - 1 and StageTimeInt must be valid indices into
                    // GameKoefTexnol.
                    if (Stage == true && PlayerSaves.instance.sv.CreatGame.Stage != 4)
                    {
                        if (Time.time >= creatgameDeltaTexnol)
                        {
                            bool crit = Random.Range(10, PlayerSaves.instance.sv.isStudio ? 1100 : 400) < PlayerSaves.instance.sv.texnolPlayer;
                            deltaUpdate = ps.TexnolForce + Random.Range(-0.1f, 0.11f);
                            creatgameDeltaTexnol = Time.time + deltaUpdate;
                            // The coefficient is the percent chance that a tech tick yields a tech
                            // point; a miss gives a fresh 30% roll for a bug. A hit also feeds
                            // UpdateLVL.
                            if (Random.Range(0, 100f) < MiniIndi.instance.GameKoefTexnol[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt])
                            {
                                MenuManager.instance.PlusTexnol(false, crit);
                                instance.UpdateLVL();
                            }
                            else if(Random.Range(0, 100f) < 30)
                            {
                                MenuManager.instance.PlusBag();
                            }
                        }

                        if (Time.time >= creatgameDeltaDisain)
                        {
                            bool crit = Random.Range(10, PlayerSaves.instance.sv.isStudio ? 1100 : 400) < PlayerSaves.instance.sv.disainPlayer;
                            deltaUpdate = ps.DisainForce + Random.Range(-0.1f, 0.11f);
                            creatgameDeltaDisain = Time.time + deltaUpdate;
                            // Uses the complement of the same coefficient with a fresh roll: at
                            // coefficient 70, a design tick yields a design point 30% of the time,
                            // while a tech tick yields a tech point 70% of the time.
                            if (Random.Range(0, 100f) >= MiniIndi.instance.GameKoefTexnol[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt])
                            {
                                MenuManager.instance.PlusDisain(false, crit);
                                instance.UpdateLVL();
                            }
                            else if (Random.Range(0, 100f) < 30)
                            {
                                MenuManager.instance.PlusBag();
                            }
                        }
                    }
                    // At stage 4 with bugs left, MinusBag and OpenEndCreatGame run on every frame
                    // until BagBall reaches 0.
                    if (PlayerSaves.instance.sv.CreatGame.Stage == 4 && PlayerSaves.instance.sv.CreatGame.BagBall > 0)
                    {
                        MinusBag();
                        RelizGameScript.instance.OpenEndCreatGame();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bug removal has its own timer: TexnolForce plus 0.5–1.5 s, with an 80% chance per tick since
    /// Random.Range(0, 2.5f) exceeds 0.5 four times in five.
    /// </summary>
    void MinusBag()
    {
        if (Time.time >= creatgameDelatBag)
        {
            deltaUpdate = ps.TexnolForce + Random.Range(0.5f, 1.5f);
            creatgameDelatBag = Time.time + deltaUpdate;
            if (Random.Range(0, 2.5f) > 0.5f)
            {
                MenuManager.instance.MinusBag();
            }
        }
    }

    /// <summary>
    /// The sign-in label and button reflect ChekAuth at the time of the call; the music switch is
    /// visible only when songDT is set, and whatMus 0 gives the first button RadioSP[1], any other
    /// value the second.
    /// </summary>
    public void UpdateSettingPanel()
    {
        RadioStatsStatus();
        if (GoogleOnline.Instance.ChekAuth())
        {
            GoogleTE.text = "Подключена";
            GoogleAuth.interactable = false;
        }
        else
        {
            GoogleTE.text = "<color=#C93131>Не подключена</color>";
            GoogleAuth.interactable = true;
        }
        MusicPanelSwitch.SetActive(PlayerSaves.instance.sv.songDT);
        if (MusicPanelSwitch.activeSelf)
        {
            if (PlayerSaves.instance.sv.whatMus == 0)
            {
                KnopkiWhoSong[0].sprite = RadioSP[1];
                KnopkiWhoSong[1].sprite = RadioSP[0];
            }
            else
            {
                KnopkiWhoSong[0].sprite = RadioSP[0];
                KnopkiWhoSong[1].sprite = RadioSP[1];
            }
        }
    }

    /// <summary>
    /// Stores the chosen track, pauses MenuMusic and redraws the switch.
    /// </summary>
    public void SwitchMusic(int id)
    {
        PlayerSaves.instance.sv.whatMus = id;
        MenuManager.instance.MenuMusic.Pause();
        UpdateSettingPanel();
    }
    /// <summary>
    /// The panel is redrawn straight after sign-in starts, so the label shows whatever ChekAuth
    /// returns at that moment.
    /// </summary>
    public void ReplaceGoolge()
    {
        GoogleOnline.Instance.SignInAndStartMPGame();
        UpdateSettingPanel();
    }
    /// <summary>
    /// musicDIS true shows RadioSP[0], false shows RadioSP[1].
    /// </summary>
    void RadioStatsStatus()
    {
        if (PlayerSaves.instance.sv.musicDIS == true)
        {
            RadioStats.sprite = RadioSP[0];
        }
        else
        {
            RadioStats.sprite = RadioSP[1];
        }

    }

    /// <summary>
    /// Fills the statistics panel from statsPlayer; both averages are guarded so zero games shows
    /// "0" rather than dividing by zero, and avergRate is a running sum divided by the game count.
    /// </summary>
    public void StatsPlayer()
    {
        KolGame.text = "Создано игры:\n<color=#0C9CDBFF><size=60>" + PlayerSaves.instance.sv.statsPlayer.allGameKol.ToString() + "</size></color>";
        AvageRate.text = "Средняя оценка:\n<color=#A0C15AFF><size=60>" + (PlayerSaves.instance.sv.statsPlayer.allGameKol > 0 ? (PlayerSaves.instance.sv.statsPlayer.avergRate / PlayerSaves.instance.sv.statsPlayer.allGameKol).ToString(".##") : "0") + "</size></color>";
        AvageMoney.text = "Ср. доход с игры:\n<color=#30B454FF><size=60>" + (PlayerSaves.instance.sv.statsPlayer.allGameKol > 0 ? (PlayerSaves.instance.sv.statsPlayer.moneyGame / PlayerSaves.instance.sv.statsPlayer.allGameKol).ToString() : "0") + "</size></color>";
        MaxMoneyGame.text = "MAX. доход с игры:\n<color=#30B454FF><size=60>" + PlayerSaves.instance.sv.statsPlayer.maxMoney + "</size></color>";
        AllMoney.text = "Всего заработано: <color=#30B454FF><size=55>" + PlayerSaves.instance.sv.statsPlayer.allMoney + "</size></color>";
        AllMoneyFrill.text = "Заработано с фриланса: <color=#30B454FF><size=55>" + PlayerSaves.instance.sv.statsPlayer.moneyFrillance + "</size></color>";
        MaxDowln.text = "Максимальное скачивание с игры:\n<color=#0C9CDBFF><size=60>" + PlayerSaves.instance.sv.statsPlayer.maxDowln + "</size></color>";
    }
    /// <summary>
    /// As i runs from 9 down to 0, 9 - i reads each list from index 0 to 9 in order. Entries with
    /// rate 0 are skipped, and the shown ones are packed into pool rows from the top, so if only
    /// IndiList[0] and IndiList[2] are rated they fill rows 0 and 1, numbered 1 and 2.
    /// </summary>
    public void ViewGameStats()
    {
        int indie = 0;
        int AA = 0;
        int AAA = 0;
        for (int i = 9; i >= 0; i--)
        {

            if (PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].rate != 0)
            {
                PoolObjectIndi[indie].SetActive(true);
                // The text and image indices used below depend on the child order of the row
                // prefab, as GetComponentsInChildren returns it.
                Text[] textdata = PoolObjectIndi[indie].GetComponentsInChildren<Text>();
                textdata[0].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].Texnol.ToString();
                textdata[1].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].Disain.ToString();
                textdata[2].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].Bag.ToString();

                textdata[3].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].nameGame;
                textdata[4].text = ConceptGame.instance.GetNameShanr (PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].idShanr) + "/"+
                    ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].idTematic);
                textdata[5].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].rate.ToString("#0.##");
                textdata[6].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].DowlnAll.ToString();
                textdata[7].text = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].Money.ToString() + "/<color=#C93131>" + PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].minusMoney.ToString() + "</color>";
                textdata[10].text = (indie + 1).ToString();

                Image[] Imagedata = PoolObjectIndi[indie].GetComponentsInChildren<Image>();


                int y = 0;
                // Images 8–19 are twelve bars, each filled with one week's downloads over
                // DowlnMax; DowlnWeek needs at least twelve entries.
                for (int x = 8; x < 20; x++)
                {
                    Imagedata[x].fillAmount = PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].DowlnWeek[y] / PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].DowlnMax;
                    y++;
                }
                // The platform sprite is read one past idPlatform and the size sprite one before
                // idGamesize, so idGamesize has to be at least 1.
                Imagedata[20].sprite = ConceptGame.instance.platformSprite[PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].idPlatform + 1];
                Imagedata[21].sprite = Sizesprite[PlayerSaves.instance.sv.statsPlayer.IndiList[(9 - i)].idGamesize - 1];
                indie++;
            }
            if (PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].rate != 0)
            {
                PoolObjectMedium[AA].SetActive(true);
                Text[] textdata = PoolObjectMedium[AA].GetComponentsInChildren<Text>();
                textdata[0].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].Texnol.ToString();
                textdata[1].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].Disain.ToString();
                textdata[2].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].Bag.ToString();

                textdata[3].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].nameGame;
                textdata[4].text = ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].idShanr) + "/" +
                   ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].idTematic);
                textdata[5].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].rate.ToString("#0.##");
                textdata[6].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].DowlnAll.ToString();
                textdata[7].text = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].Money.ToString() + "/<color=#C93131>" + PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].minusMoney.ToString() + "</color>";
                textdata[10].text = (AA + 1).ToString();

                Image[] Imagedata = PoolObjectMedium[AA].GetComponentsInChildren<Image>();


                int y = 0;
                for (int x = 8; x < 20; x++)
                {
                    Imagedata[x].fillAmount = PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].DowlnWeek[y] / PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].DowlnMax;
                    y++;
                }
                Imagedata[20].sprite = ConceptGame.instance.platformSprite[PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].idPlatform + 1];
                Imagedata[21].sprite = Sizesprite[PlayerSaves.instance.sv.statsPlayer.MediumList[(9 - i)].idGamesize - 1];
                AA++;
            }
            if (PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].rate != 0)
            {
                PoolObjectAAA[AAA].SetActive(true);
                Text[] textdata = PoolObjectAAA[AAA].GetComponentsInChildren<Text>();
                textdata[0].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].Texnol.ToString();
                textdata[1].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].Disain.ToString();
                textdata[2].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].Bag.ToString();

                textdata[3].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].nameGame;
                textdata[4].text = ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].idShanr) + "/" +
                   ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].idTematic);
                textdata[5].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].rate.ToString("#0.##");
                textdata[6].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].DowlnAll.ToString();
                textdata[7].text = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].Money.ToString() + "/<color=#C93131>" + PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].minusMoney.ToString() + "</color>";
                textdata[10].text = (AAA + 1).ToString();

                Image[] Imagedata = PoolObjectAAA[AAA].GetComponentsInChildren<Image>();


                int y = 0;
                for (int x = 8; x < 20; x++)
                {
                    Imagedata[x].fillAmount = PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].DowlnWeek[y] / PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].DowlnMax;
                    y++;
                }
                Imagedata[20].sprite = ConceptGame.instance.platformSprite[PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].idPlatform + 1];
                Imagedata[21].sprite = Sizesprite[PlayerSaves.instance.sv.statsPlayer.AAAList[(9 - i)].idGamesize - 1];
                AAA++;
            }
        }
    }

    /// <summary>
    /// Spends score on level-ups while the level is below 50 and the score covers the current
    /// threshold; each level-up grants OP, sends an SMS and rechecks rooms, and leftover score
    /// carries over. From level 0 with 350: 100 is spent for level 1 (+60 OP), then 225 for level 2
    /// (+30 OP), leaving 25.
    /// </summary>
    void LvlCheck()
    {
        if (PlayerSaves.instance.sv.LVL < 50)
        {
            while (PlayerSaves.instance.sv.LVL < 50 && PlayerSaves.instance.sv.LVLscore >= LVLscore[PlayerSaves.instance.sv.LVL])
            {
                PlayerSaves.instance.sv.LVLscore -= LVLscore[PlayerSaves.instance.sv.LVL];
                if (PlayerSaves.instance.sv.LVL < 50)
                {
                    PlayerSaves.instance.sv.LVL++;
                    PlayerSaves.instance.sv.op += LVLOP[PlayerSaves.instance.sv.LVL - 1];
                    PushSent.instance.SetSMS("Твой уровень повышен!", PlayerSaves.instance.sv.LVL.ToString(), "Тебе добавлено OP: " + LVLOP[PlayerSaves.instance.sv.LVL - 1].ToString(),2);
                    RoomManager.instance.ChekRoomId();
                    // The sound plays only on the last level-up of a run, when no further level
                    // follows; LVL is checked first so LVLscore[50] is never read.
                    if (PlayerSaves.instance.sv.LVL >= 50 || PlayerSaves.instance.sv.LVLscore < LVLscore[PlayerSaves.instance.sv.LVL])
                    {
                        MenuManager.instance.LVLUpSound();
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Runs pending level-ups before drawing; the bar is score over the current threshold, so level
    /// 1 with 112 points fills 112/225, about 0.5, and level 50 shows full.
    /// </summary>
    public void UpdateLVL()
    {
        LvlCheck();
        ZnaniaScript.instance.ViewSkill();
        LVL.text = PlayerSaves.instance.sv.LVL.ToString();
        if (PlayerSaves.instance.sv.LVL < 50)
        {
            LVLscoreI.fillAmount = (float)PlayerSaves.instance.sv.LVLscore / (float)LVLscore[PlayerSaves.instance.sv.LVL];
        }
        else
        {
            LVLscoreI.fillAmount = 1;
        }

    }

}
