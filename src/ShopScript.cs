/*
 * Runs the in-game shop screens: a hardware catalogue, a second catalogue of consoles and phones,
 * a book or skill list paid in science points, donation cards, and a recruiting system that sells
 * card packs of generated workers. Awake builds fixed pools of UI blocks once. Each View method
 * then hides the whole pool and refills only as many blocks as the active tab's price array has
 * entries. The tab number comes from MenuManager. Ownership, selection, level, money and the queue
 * of unopened packs all live in PlayerSaves.instance.sv, so every Buy method writes the save first
 * and then calls its View again to redraw. Pack flow runs in order: SetPachka queues a pack,
 * OpenCard shows the first queued pack, CreatCard rolls three candidates, SureWorker hires one,
 * and ClosePachka/ChekPachka move on to the next pack or close the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{

    #region AvitoScript
    /// <summary>
    /// Singleton handle assigned in Awake, so other scripts can reach the shop only after this
    /// component has awoken.
    /// </summary>
    public static ShopScript instance { set; get; }
    //Pool
    [Header("Avitia")]
    public Transform ParentAvitia;
    /// <summary>
    /// Template for one catalogue row. Awake expects at least five Text children in the order name,
    /// info, stats, price, buy-label, at least two Image components and one Button.
    /// </summary>
    public GameObject PrefabBlock;
    public Text PanelName;

    [Header("Процессоры")]
    public Sprite[] CPUImg;
    [Header("Матери")]
    public Sprite[] MotherImg;
    [Header("Видеокарты")]
    public Sprite[] GPUImg;
    [Header("Оперативка")]
    public Sprite[] OperImg;
    [Header("Корпус")]
    public Sprite[] CorpImg;
    [Header("Мониторы")]
    public Sprite[] MoniImg;

    /// <summary>
    /// Eleven pooled rows, the size of the longest catalogue (CPUSend has 11 prices). All the
    /// parallel arrays below share this index, so row i's labels, image and button stay linked.
    /// </summary>
    private GameObject[] PoolBlock = new GameObject[11];
    private Text[] NameTE = new Text[11];
    private Text[] InfTE = new Text[11];
    private Text[] HarTE = new Text[11];
    private Text[] PriceTE = new Text[11];
    private Text[] BuyTE = new Text[11];
    private Image[] ImgBlock = new Image[11];

    /// <summary>
    /// Minimum player level per item, indexed like CPUSend. Example: at LVL 10, items 0–2 (levels
    /// 0, 3, 7) are available and item 3 shows "LVL 12".
    /// </summary>
    private int[] CPULVL = new int[] { 0, 3, 7, 12, 17, 22, 25, 31, 35, 40, 42};
    /// <summary>
    /// Prices of the CPU entries. The length of this array, not of CPULVL, sets how many rows View
    /// shows for this tab.
    /// </summary>
    private int[] CPUSend = new int[] { 2050, 3790, 4000, 7580, 8504, 10000, 11440, 16000, 18555, 25777, 35999 };
    private int[] MotherLVL = new int[] { 0, 2, 7, 12, 17, 22, 25, 31, 35, 40, 42 };
    /// <summary>
    /// Only five motherboard prices exist, so View and Buy read just MotherLVL[0..4]. The remaining
    /// level entries are never reached.
    /// </summary>
    private int[] MotherSend = new int[] { 2650, 5000, 7035, 11999, 18565 };
    private int[] GPULVL = new int[] { 0, 4, 7, 12, 17, 22, 25, 31, 35, 40, 42 };
    private int[] GPUSend = new int[] { 2555, 4550, 7100, 7450, 15000, 16791, 24015, 40560, 71000 };
    /// <summary>
    /// Level gates for memory, indexed like OperSend. The last entry (20) has no matching price, so
    /// only the first four are read.
    /// </summary>
    private int[] OperLVL = new int[] { 0, 5, 10, 15, 20 };
    private int[] OperSend = new int[] { 610, 1399, 5600, 11300 };
    /// <summary>
    /// Case-tab level gates. With seven prices in CorpSend, only levels 0 through 24 are ever
    /// checked.
    /// </summary>
    private int[] CorpLVL = new int[] {0, 4, 8, 12, 16, 20, 24, 28, 32, 40, 42};
    private int[] CorpSend = new int[] { 500, 1450, 2050, 3450, 5555, 7800, 11000 };
    /// <summary>
    /// Monitor level gates. MoniSend has four prices, so only levels 0, 6, 12 and 18 are read.
    /// </summary>
    private int[] MoniLVL = new int[] {0, 6, 12, 18, 22, 25, 31, 35, 40, 42};
    private int[] MoniSend = new int[] { 1000, 5555, 12000, 35000 };

    /// <summary>
    /// Builds all three pools once, before any View call. Field initialisers run first, so the
    /// Ividel and Litra arrays declared further down already exist here.
    /// </summary>
    private void Awake()
    {
        instance = this;
        for (int i = 0; i < PoolBlock.Length; i++)
        {
            // Each row is parented under ParentAvitia, so the layout group there decides where it
            // appears. Rows are only toggled later, never destroyed.
            PoolBlock[i] = Instantiate(PrefabBlock, ParentAvitia);
            // Text children come back in hierarchy order, and the fixed indices 0–4 depend on the
            // prefab keeping that order.
            Text[] texts = PoolBlock[i].GetComponentsInChildren<Text>();
            NameTE[i] = texts[0];
            InfTE[i] = texts[1];
            HarTE[i] = texts[2];
            PriceTE[i] = texts[3];
            BuyTE[i] = texts[4];
            // GetComponentsInChildren includes the block itself in its search, so index 1 takes
            // the second Image found rather than the first.
            ImgBlock[i] = PoolBlock[i].GetComponentsInChildren<Image>()[1];
            // The copy is needed because a for-loop variable is shared by every lambda that
            // captures it. Without it, every button would call Buy(11) after the loop ends.
            int temp = i;
            // Buy receives only the row index. The category comes from
            // MenuManager.instance.CloseVkladkaAvito at click time.
            PoolBlock[i].GetComponentInChildren<Button>().onClick.AddListener(() => Buy(temp));
        }
        for (int i = 0; i < PoolBlockIvidel.Length; i++)
        {
            // Same pooling for the console/phone catalogue. Its prefab has four Texts (name, info,
            // price, buy-label) and no stats line.
            PoolBlockIvidel[i] = Instantiate(PrefabBlockIvidel, ParentIvidel);
            Text[] texts = PoolBlockIvidel[i].GetComponentsInChildren<Text>();
            NameIvidelTE[i] = texts[0];
            InfIvidelTE[i] = texts[1];
            PriceIvidelTE[i] = texts[2];
            BuyIvidelTE[i] = texts[3];
            ImgBlockIvidel[i] = PoolBlockIvidel[i].GetComponentsInChildren<Image>()[1];
            // Per-iteration copy, for the same closure reason as the hardware pool.
            int temp = i;
            PoolBlockIvidel[i].GetComponentInChildren<Button>().onClick.AddListener(() => BuyIvidel(temp));
        }
        for (int i = 0; i < PoolBlockLitra.Length; i++)
        {
            // Skill rows have only three Texts (name, info, progress/label) and no image.
            PoolBlockLitra[i] = Instantiate(PrefabBlockLitra, ParentLitra);
            Text[] texts = PoolBlockLitra[i].GetComponentsInChildren<Text>();
            NameLitraTE[i] = texts[0];
            InfLitraTE[i] = texts[1];
            BuyLitraTE[i] = texts[2];
            int temp = i;
            // Clicking a skill row spends one science point through ExploreLitra.
            PoolBlockLitra[i].GetComponentInChildren<Button>().onClick.AddListener(() => ExploreLitra(temp));
        }
    }
    #endregion
    #region IvideScript
    //Pool
    [Header("Ividel")]
    public Transform ParentIvidel;
    public GameObject PrefabBlockIvidel;

    [Header("Консоли")]
    public Sprite[] ConsoleImg;
    [Header("Телефоны")]
    public Sprite[] PhoneImg;

    /// <summary>
    /// Twenty-two rows, the length of PhoneSend, the longer of the two Ividel catalogues.
    /// </summary>
    private GameObject[] PoolBlockIvidel = new GameObject[22];
    private Text[] NameIvidelTE = new Text[22];
    private Text[] InfIvidelTE = new Text[22];
    private Text[] PriceIvidelTE = new Text[22];
    private Text[] BuyIvidelTE = new Text[22];
    private Image[] ImgBlockIvidel = new Image[22];

    /// <summary>
    /// Console prices. Their count (8) decides how many Ividel rows the console tab fills.
    /// </summary>
    private int[] ConsoleSend = new int[] { 15999,
        14500, 25999, 31000,
        25999, 31000, 25999,
        35600 };
    /// <summary>
    /// Phone prices, one for each of the 22 pooled Ividel rows.
    /// </summary>
    private int[] PhoneSend = new int[] { 3110, 20000, 25600, 28099, 23459,
        26000, 27550, 30000, 35000, 31200,
        31199, 20000, 25600, 28099, 23459,
        26000, 27550, 30000, 45000, 70000,
        67900, 90000 };
    #endregion
    #region LitraScript
    //Pool
    [Header("Litra")]
    public Transform ParentLitra;
    public GameObject PrefabBlockLitra;

    /// <summary>
    /// Eleven skill rows are pooled, but ViewLitra fills at most SkillLVL.Length (6) of them.
    /// </summary>
    private GameObject[] PoolBlockLitra = new GameObject[11];
    private Text[] NameLitraTE = new Text[11];
    private Text[] InfLitraTE = new Text[11];
    private Text[] BuyLitraTE = new Text[11];

    //Цель, которую нужно закрыть
    private int[] SkillLVL = new int[] { 6, 5, 11, 15, 17, 20 };
    /// <summary>
    /// A true entry hides the skill unless sv.isStudio is set. A non-studio player sees only skills
    /// 1, 2 and 3.
    /// </summary>
    private bool[] SkillStudio = new bool[] { true, false, false, false, true, true };
    //Обходимое значение
    private int[] SkillScore = new int[] { 150, 250, 421, 320, 468, 589 };
    #endregion
    #region DonatScript
    //Donat
    [Header("Донаты")]
    public Text Donat1;
    /// <summary>
    /// Shown as a group only for studio players; see UpdateDonate.
    /// </summary>
    public GameObject[] DonateCard;
    #endregion
    #region CodeHunterScript
    [Header("Карточки")]
    public GameObject[] SelectParametr;
    public GameObject[] TimeDelay;
    public Text[] HarPriceCH;
    public Text[] TimeCH;
    /// <summary>
    /// colorBttn[0] is the normal button tint and colorBttn[1] the tint of the chosen option.
    /// </summary>
    public Color[] colorBttn;
    public Image[] BttnMoneyCardCommon;
    public Image[] BttnTimeCardCommon;
    public Image[] BttnMoneyCardSpecial;
    /// <summary>
    /// Chosen price tier (0–2). It indexes priceCommon/priceSpecial and the rows of ShancCH[0] and
    /// ShancCH[1].
    /// </summary>
    private int idprice;
    /// <summary>
    /// Chosen search speed on the common tab. 0 is the 7-day search, any other value the
    /// ad-assisted or 5-day path in BuyCode. Starts at 1.
    /// </summary>
    private int idtime = 1;
    /// <summary>
    /// Money cost per idprice. Example: idprice 1 on the common tab needs 250000, on the special
    /// tab 1200000.
    /// </summary>
    private int[] priceCommon = new int[] { 50000, 250000, 500000};
    private int[] priceSpecial = new int[] { 750000, 1200000, 1500000 };
    //x - common
    //y - special
    //seria  - gold
	//[id Action]["Шанс бронзы - 0", "Шанс серебра - 1", "Шанс золота - 2"]
    private float[][,] ShancCH = new float[][,]
    {
        new float[,]{{ 100, 10, 0.5f },
                     { 100, 15, 0.6f },
                     { 100, 20, 0.8f } },
        new float[,]{{ 40, 55, 5 },
                     { 40, 53, 7 },
                     { 40, 50, 10 } },
        new float[,]{{ 10, 40, 90 } }
    };
    //[id Action]["колво трушек Bronze - 0", "колво трушек Сliver - 1", "колво трушек Gold - 2"]
    private int[][] ColTrueCH = new int[][]
    {
        new int[]{2, 2, 1 },
        new int[]{2, 1, 1 },
        new int[]{2 }
    };
    //Открытие карт и запись карт
    [Header("Открытие карточки")]
    public Canvas CardParent;
    public Image Pachka;
    public Sprite[] PachkaSprite;
    public Sprite[] CardFonSprite;
    public Text[] NameCard;
    public Text[] InfCard;
    public Text[] DisainCard;
    public Text[] TexnolCard;
    public Text[] SpeedCard;
    public Text MoneyCard;
    public Image[] FonsCard;
    public Image[] AvatarCard;
    /// <summary>
    /// True while at least one pack notice is pending. SetPachka raises the news only on the
    /// false-to-true change, and ChekPachka clears it once the queue empties.
    /// </summary>
    bool isOpen = false;
    /// <summary>
    /// The three candidates of the current pack. UpdateCard shows slot 2's salary and SureWorker
    /// hires slot 2, so ChangeWorker rotates a chosen candidate into that slot.
    /// </summary>
    WorkerParametr[] WorkerCH = new WorkerParametr[3];

    public Text[] NameCardWorker;
    public Text[] DisainCardWorker;
    public Text[] TexnolCardWorker;
    public Text[] SpeedCardWorker;
    public Image[] FonsCardWorker;
    public Image[] AvatarCardWorker;
    /// <summary>
    /// Placeholder avatar and background for studio slots with no worker (see UpdateWorker).
    /// </summary>
    public Sprite GhostTemp;
    public Sprite FonTemp;
    public GameObject[] WorkerCard;
    #endregion
    /// <summary>
    /// Subscribes to the purchase events in Start, so both handlers run for every completed store
    /// purchase while this object lives.
    /// </summary>
    private void Start()
    {
        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.OnPurchaseConsumable += PurchaseManager_OnPurchaseConsumable;
    }
    #region AvitoScript_Func
    /// <summary>
    /// Redraws the hardware tab chosen by MenuManager.instance.CloseVkladkaAvito (1 CPU … 6
    /// monitor). Any other value leaves every row hidden.
    /// </summary>
    public void View()
    {
        // All rows are hidden first, so a short catalogue (for example four memory items) leaves
        // no leftover rows from a longer one.
        for (int i = 0; i < PoolBlock.Length; i++)
        {
            PoolBlock[i].SetActive(false);
        }
        switch (MenuManager.instance.CloseVkladkaAvito)
        {
            case 1:
                for (int i = 0; i < CPUSend.Length; i++)
                {
                    // Assigned on every iteration. The result is the same as setting it once, and
                    // an empty catalogue would leave the previous title.
                    PanelName.text = LangManager.Instance.lng.cpuTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.CPU[i].name;
                    InfTE[i].text = LangManager.Instance.lng.CPU[i].inf;
                    // Stats text uses rich-text colour tags and reads power, graphics and speed
                    // from RoomManager arrays indexed like CPUSend.
                    HarTE[i].text = "<color=#E05E5E>" + LangManager.Instance.lng.power + ": " + RoomManager.instance.CPUPower[i].ToString() + "</color>\n" +
                        LangManager.Instance.lng.graphic + ": " + RoomManager.instance.CPUGraf[i].ToString() + "<color=#6EA5FF>\n" + LangManager.Instance.lng.speed + ": " + RoomManager.instance.CPUSpeed[i].ToString() + "</color>";
                    PriceTE[i].text = CPUSend[i].ToString();
                    ImgBlock[i].sprite = CPUImg[i];
                    // Button label follows a fixed precedence: a level lock shows "LVL n", an
                    // owned item shows Selected or Select depending on roomSetting, and anything
                    // else shows Buy.
                    if (PlayerSaves.instance.sv.LVL >= CPULVL[i])
                    {
                        if (GetCPU(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.cpu == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + CPULVL[i].ToString();
                    }
                }
                break;
            case 2:
                for (int i = 0; i < MotherSend.Length; i++)
                {
                    PanelName.text = LangManager.Instance.lng.motherBoardTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.MotherBoard[i].name;
                    InfTE[i].text = LangManager.Instance.lng.MotherBoard[i].inf;
                    HarTE[i].text = "<color=#E05E5E>" + LangManager.Instance.lng.power + ": " + RoomManager.instance.MotherPower[i].ToString() + "</color>\n" +
                        LangManager.Instance.lng.graphic + ": " + RoomManager.instance.MotherGraf[i].ToString() + "<color=#6EA5FF>\n" + LangManager.Instance.lng.speed + ": " + RoomManager.instance.MotherSpeed[i].ToString() + "</color>";
                    PriceTE[i].text = MotherSend[i].ToString();
                    ImgBlock[i].sprite = MotherImg[i];
                    if (PlayerSaves.instance.sv.LVL >= MotherLVL[i])
                    {
                        if (GetMother(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.motherbBoard == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + MotherLVL[i].ToString();
                    }
                }
                break;
            case 3:
                for (int i = 0; i < GPUSend.Length; i++)
                {
                    PanelName.text = LangManager.Instance.lng.gpuTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.GPU[i].name;
                    InfTE[i].text = LangManager.Instance.lng.GPU[i].inf;
                    HarTE[i].text = "<color=#E05E5E>" + LangManager.Instance.lng.power + ": " + RoomManager.instance.GPUPower[i].ToString() + "</color>\n" +
                        LangManager.Instance.lng.graphic + ": " + RoomManager.instance.GPUGraf[i].ToString() + "<color=#6EA5FF>\n" + LangManager.Instance.lng.speed + ": " + RoomManager.instance.GPUSpeed[i].ToString() + "</color>";
                    PriceTE[i].text = GPUSend[i].ToString();
                    ImgBlock[i].sprite = GPUImg[i];
                    if (PlayerSaves.instance.sv.LVL >= GPULVL[i])
                    {
                        if (GetGPU(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.gpu == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + GPULVL[i].ToString();
                    }
                }
                break;
            case 4:
                for (int i = 0; i < OperSend.Length; i++)
                {
                    PanelName.text = LangManager.Instance.lng.operaTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.Operativka[i].name;
                    InfTE[i].text = LangManager.Instance.lng.Operativka[i].inf;
                    // Memory has only a speed stat, so only the blue speed line is built.
                    HarTE[i].text = "<color=#6EA5FF>" + LangManager.Instance.lng.speed + ": " + RoomManager.instance.OperaSpeed[i].ToString() + "</color>";
                    PriceTE[i].text = OperSend[i].ToString();
                    ImgBlock[i].sprite = OperImg[i];
                    if (PlayerSaves.instance.sv.LVL >= OperLVL[i])
                    {
                        if (GetOper(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.operativka == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + OperLVL[i].ToString();
                    }
                }
                break;
            case 5:
                for (int i = 0; i < CorpSend.Length; i++)
                {
                    PanelName.text = LangManager.Instance.lng.corpusTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.Corpus[i].name;
                    InfTE[i].text = LangManager.Instance.lng.Corpus[i].inf;
                    // Cases carry no stats, so the stats label is cleared.
                    HarTE[i].text = null;
                    PriceTE[i].text = CorpSend[i].ToString();
                    ImgBlock[i].sprite = CorpImg[i];
                    if (PlayerSaves.instance.sv.LVL >= CorpLVL[i])
                    {
                        if (GetCorp(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.corpus == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + CorpLVL[i].ToString();
                    }
                }
                break;
            case 6:
                for (int i = 0; i < MoniSend.Length; i++)
                {
                    PanelName.text = LangManager.Instance.lng.moniTE;
                    PoolBlock[i].SetActive(true);
                    NameTE[i].text = LangManager.Instance.lng.Monitor[i].name;
                    InfTE[i].text = LangManager.Instance.lng.Monitor[i].inf;
                    // Monitors show only the graphics value, without colour tags.
                    HarTE[i].text = LangManager.Instance.lng.graphic + ": " + RoomManager.instance.MonitorGraf[i].ToString();
                    PriceTE[i].text = MoniSend[i].ToString();
                    ImgBlock[i].sprite = MoniImg[i];
                    if (PlayerSaves.instance.sv.LVL >= MoniLVL[i])
                    {
                        if (GetMoni(i))
                        {
                            if (PlayerSaves.instance.sv.roomSetting.monitor == i)
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyTE[i].text = LangManager.Instance.lng.Select;
                            }
                        }
                        else
                        {
                            BuyTE[i].text = LangManager.Instance.lng.Buy;
                        }
                    }
                    else
                    {
                        BuyTE[i].text = "LVL " + MoniLVL[i].ToString();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Handles a click on hardware row id in the current tab. Below the level gate the click does
    /// nothing and no redraw happens. An owned item becomes the installed part. An unowned one is
    /// bought if money allows, but it is not installed until the next click.
    /// </summary>
    public void Buy(int id)
    {
        Debug.Log(id);
        switch (MenuManager.instance.CloseVkladkaAvito)
        {
            case 1:
                // Level gate repeated from View, since the click handler does not trust the label
                // shown.
                if (PlayerSaves.instance.sv.LVL >= CPULVL[id])
                {
                    if (GetCPU(id))
                    {
                        // Re-selecting the installed part skips the RoomManager refresh.
                        if (PlayerSaves.instance.sv.roomSetting.cpu != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.cpu = id;
                            // After changing roomSetting, RoomsUpdate and UpdateKompHar are called
                            // so the room and the computer's stats follow the new part.
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        // The funds check builds a Securelong from the int price and compares it
                        // with the stored money. The price is then passed to ChangeMoney(true, …),
                        // the call each purchase here makes after this check.
                        if (PlayerStats.instance.Data.Money >= new Securelong(CPUSend[id]))
                        {
                            // Ownership is flagged before the money change. Both happen in the
                            // same call, so no redraw can see one without the other.
                            PlayerSaves.instance.sv.unlockCPU[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(CPUSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            // Failure path: a news push with the Russian "not enough money" text
                            // plus the MenuManager money alert. Nothing is saved.
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    // Redraw so the label moves from Buy to Select, or from Select to Selected.
                    View();
                }
                break;
            case 2:
                if (PlayerSaves.instance.sv.LVL >= MotherLVL[id])
                {
                    if (GetMother(id))
                    {
                        if (PlayerSaves.instance.sv.roomSetting.motherbBoard != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.motherbBoard = id;
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        if (PlayerStats.instance.Data.Money >= new Securelong(MotherSend[id]))
                        {
                            PlayerSaves.instance.sv.unlockMother[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(MotherSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    View();
                }
                break;
            case 3:
                if (PlayerSaves.instance.sv.LVL >= GPULVL[id])
                {
                    if (GetGPU(id))
                    {
                        if (PlayerSaves.instance.sv.roomSetting.gpu != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.gpu = id;
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        if (PlayerStats.instance.Data.Money >= new Securelong(GPUSend[id]))
                        {
                            PlayerSaves.instance.sv.unlockGPU[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(GPUSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    View();
                }
                break;
            case 4:
                if (PlayerSaves.instance.sv.LVL >= OperLVL[id])
                {
                    if (GetOper(id))
                    {
                        if (PlayerSaves.instance.sv.roomSetting.operativka != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.operativka = id;
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        if (PlayerStats.instance.Data.Money >= new Securelong(OperSend[id]))
                        {
                            PlayerSaves.instance.sv.unlockOper[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(OperSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    View();
                }
                break;
            case 5:
                if (PlayerSaves.instance.sv.LVL >= CorpLVL[id])
                {
                    if (GetCorp(id))
                    {
                        if (PlayerSaves.instance.sv.roomSetting.corpus != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.corpus = id;
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        if (PlayerStats.instance.Data.Money >= new Securelong(CorpSend[id]))
                        {
                            PlayerSaves.instance.sv.unlockCorpus[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(CorpSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    View();
                }
                break;
            case 6:
                if (PlayerSaves.instance.sv.LVL >= MoniLVL[id])
                {
                    if (GetMoni(id))
                    {
                        if (PlayerSaves.instance.sv.roomSetting.monitor != id)
                        {
                            PlayerSaves.instance.sv.roomSetting.monitor = id;
                            RoomManager.instance.RoomsUpdate();
                            RoomManager.instance.UpdateKompHar();
                        }
                    }
                    else
                    {
                        if (PlayerStats.instance.Data.Money >= new Securelong(MoniSend[id]))
                        {
                            PlayerSaves.instance.sv.unlockMonitor[id] = true;
                            PlayerStats.instance.ChangeMoney(true, new Securelong(MoniSend[id]));
                            MenuManager.instance.SendSound();
                        }
                        else
                        {
                            PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                            MenuManager.instance.AttensionMoney();
                        }
                    }
                    View();
                }
                break;
        }
    }
    /// <summary>
    /// GetCPU, GetMother, GetGPU, GetOper, GetCorp and GetMoni only read the per-category unlock
    /// flags in the save. The id must be inside the saved array's length.
    /// </summary>
    public bool GetCPU(int id)
    {
        return PlayerSaves.instance.sv.unlockCPU[id];
    }
    public bool GetMother(int id)
    {
        return  PlayerSaves.instance.sv.unlockMother[id];
    }
    public bool GetGPU(int id)
    {
        return PlayerSaves.instance.sv.unlockGPU[id];
    }
    public bool GetOper(int id)
    {
        return PlayerSaves.instance.sv.unlockOper[id];
    }
    public bool GetCorp(int id)
    {
        return PlayerSaves.instance.sv.unlockCorpus[id];
    }
    public bool GetMoni(int id)
    {
        return PlayerSaves.instance.sv.unlockMonitor[id];
    }
    #endregion
    #region IvideScript_Func
    /// <summary>
    /// Redraws the console (1) or phone (2) tab. Unlike hardware there is no level gate; visibility
    /// comes from the three-state result of GetConsole/GetPhone.
    /// </summary>
    public void ViewIvidel()
    {
        for (int i = 0; i < PoolBlockIvidel.Length; i++)
        {
            PoolBlockIvidel[i].SetActive(false);
        }
        switch (MenuManager.instance.CloseVkladkaIvidel)
        {
            case 1:
                for (int i = 0; i < ConsoleSend.Length; i++)
                {
                    // Row is filled first and may be hidden again just below, so state-0 items
                    // never show even though their texts are set.
                    PoolBlockIvidel[i].SetActive(true);
                    NameIvidelTE[i].text = LangManager.Instance.lng.Console[i].name;
                    InfIvidelTE[i].text = LangManager.Instance.lng.Console[i].inf;
                    PriceIvidelTE[i].text = ConsoleSend[i].ToString();
                    ImgBlockIvidel[i].sprite = ConsoleImg[i];
                    // 0 hides the row, 1 offers Buy, 2 means owned and shows Selected or Select
                    // against roomSetting.console.
                    switch (GetConsole(i))
                    {
                        case 0:
                            PoolBlockIvidel[i].SetActive(false);
                            break;
                        case 1:
                            BuyIvidelTE[i].text = LangManager.Instance.lng.Buy;
                            PoolBlockIvidel[i].SetActive(true);
                            break;
                        case 2:
                            if (PlayerSaves.instance.sv.roomSetting.console == i)
                            {
                                BuyIvidelTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyIvidelTE[i].text = LangManager.Instance.lng.Select;
                            }
                            PoolBlockIvidel[i].SetActive(true);
                            break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < PhoneSend.Length; i++)
                {
                    PoolBlockIvidel[i].SetActive(true);
                    NameIvidelTE[i].text = LangManager.Instance.lng.Phone[i].name;
                    InfIvidelTE[i].text = LangManager.Instance.lng.Phone[i].inf;
                    PriceIvidelTE[i].text = PhoneSend[i].ToString();
                    ImgBlockIvidel[i].sprite = PhoneImg[i];
                    switch (GetPhone(i))
                    {
                        case 0:
                            PoolBlockIvidel[i].SetActive(false);
                            break;
                        case 1:
                            BuyIvidelTE[i].text = LangManager.Instance.lng.Buy;
                            PoolBlockIvidel[i].SetActive(true);
                            break;
                        case 2:
                            if (PlayerSaves.instance.sv.roomSetting.phone == i)
                            {
                                BuyIvidelTE[i].text = LangManager.Instance.lng.Selected;
                            }
                            else
                            {
                                BuyIvidelTE[i].text = LangManager.Instance.lng.Select;
                            }
                            PoolBlockIvidel[i].SetActive(true);
                            break;
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Handles a console or phone click. State 2 equips the item, state 1 tries to buy it, and
    /// state 0 changes nothing but still redraws.
    /// </summary>
    public void BuyIvidel(int id)
    {
        Debug.Log(id);
        switch (MenuManager.instance.CloseVkladkaIvidel)
        {
            case 1:
                if (GetConsole(id) == 2)
                {
                    if (PlayerSaves.instance.sv.roomSetting.console != id)
                    {
                        PlayerSaves.instance.sv.roomSetting.console = id;
                        // Only RoomsUpdate runs here. Consoles and phones do not trigger
                        // UpdateKompHar as hardware does.
                        RoomManager.instance.RoomsUpdate();
                    }
                }
                else if (GetConsole(id) == 1)
                {
                    // Same funds check and ChangeMoney(true, …) call as the hardware purchase.
                    if (PlayerStats.instance.Data.Money >= new Securelong(ConsoleSend[id]))
                    {
                        PlayerSaves.instance.sv.unlockConsole[id] = true;
                        PlayerStats.instance.ChangeMoney(true, new Securelong(ConsoleSend[id]));
                        MenuManager.instance.SendSound();
                    }
                    else
                    {
                        PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                        MenuManager.instance.AttensionMoney();
                    }
                }
                ViewIvidel();
                break;
            case 2:
                if (GetPhone(id) == 2)
                {
                    if (PlayerSaves.instance.sv.roomSetting.phone != id)
                    {
                        PlayerSaves.instance.sv.roomSetting.phone = id;
                        RoomManager.instance.RoomsUpdate();
                    }
                }
                else if (GetPhone(id) == 1)
                {
                    if (PlayerStats.instance.Data.Money >= new Securelong(PhoneSend[id]))
                    {
                        PlayerSaves.instance.sv.unlockPhone[id] = true;
                        PlayerStats.instance.ChangeMoney(true, new Securelong(PhoneSend[id]));
                        MenuManager.instance.SendSound();
                    }
                    else
                    {
                        PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                        MenuManager.instance.AttensionMoney();
                    }
                }
                ViewIvidel();
                break;
        }
    }
    /// <summary>
    /// Folds two save flags into a state. Example: unlockConsoleTime true with unlockConsole false
    /// gives 1 (buyable), both true give 2 (owned), and unlockConsoleTime false gives 0 (hidden)
    /// whatever unlockConsole holds.
    /// </summary>
    int GetConsole(int id)
    {

        if (PlayerSaves.instance.sv.unlockConsole[id])
        {
            if (PlayerSaves.instance.sv.unlockConsoleTime[id])
            {
                return 2;
            }
        }
        else
        {
            if (PlayerSaves.instance.sv.unlockConsoleTime[id])
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Same three-state mapping as GetConsole, using the phone flags.
    /// </summary>
    int GetPhone(int id)
    {

        if (PlayerSaves.instance.sv.unlockPhone[id])
        {
            if (PlayerSaves.instance.sv.unlockPhoneTime[id])
            {
                return 2;
            }
        }
        else
        {
            if (PlayerSaves.instance.sv.unlockPhoneTime[id])
            {
                return 1;
            }
        }
        return 0;
    }
    #endregion
    #region LitraScript_Func
    /// <summary>
    /// Redraws the skill list. A row shows "Studied", progress such as "37/150", or the "LVL n"
    /// gate. It ends by asking ZnaniaScript to refresh the science display.
    /// </summary>
    public void ViewLitra()
    {
        for (int i = 0; i < PoolBlockLitra.Length; i++)
        {
            PoolBlockLitra[i].SetActive(false);
        }
        for (int i = 0; i < SkillLVL.Length; i++)
        {
            // Equivalent to isStudio || !SkillStudio[i]. Skills that fail it keep their row
            // hidden, so pool indices match skill ids with gaps.
            if ((PlayerSaves.instance.sv.isStudio && SkillStudio[i]) || !SkillStudio[i])
            {
                PoolBlockLitra[i].SetActive(true);
                NameLitraTE[i].text = LangManager.Instance.lng.Litra[i].name;
                InfLitraTE[i].text = LangManager.Instance.lng.Litra[i].inf;
                if (PlayerSaves.instance.sv.LVL >= SkillLVL[i])
                {
                    if (GetSkill(i))
                    {
                        BuyLitraTE[i].text = LangManager.Instance.lng.Studied;
                    }
                    else
                    {
                        // Progress is shown as points spent so far over SkillScore.
                        BuyLitraTE[i].text = PlayerSaves.instance.sv.unlockSkillLitra[i].ToString() + "/" + SkillScore[i].ToString();
                    }
                }
                else
                {
                    BuyLitraTE[i].text = "LVL " + SkillLVL[i].ToString();
                }
            }
        }
        ZnaniaScript.instance.UpdateSience();
    }
    /// <summary>
    /// Spends one science point on skill id if it is unfinished and the level allows. Example: with
    /// sience 3, three clicks give +3 progress and a fourth only shows the money alert.
    /// </summary>
    public void ExploreLitra(int id)
    {
        if (!GetSkill(id) && PlayerSaves.instance.sv.LVL >= SkillLVL[id])
        {
            if (PlayerSaves.instance.sv.sience > 0)
            {
                // The point is removed before progress is added, and both happen before the
                // redraw, so the label reflects the spend.
                PlayerSaves.instance.sv.sience--;
                MenuManager.instance.UpParametrSound();
                PlayerSaves.instance.sv.unlockSkillLitra[id]++;
                ViewLitra();
            }
            else
            {
                MenuManager.instance.AttensionMoney();
            }
        }
    }
    /// <summary>
    /// Tests for equality, not ≥. ExploreLitra stops adding once the values match, so progress
    /// normally halts exactly at SkillScore.
    /// </summary>
    public bool GetSkill(int id)
    {
        if (PlayerSaves.instance.sv.unlockSkillLitra[id] == SkillScore[id])
        {
            return true;
        }
        return false;
    }
    #endregion
    #region DonatScript_Func
    /// <summary>
    /// Shows or hides every donate card by the studio flag, then marks the "noads" product as
    /// bought if PurchaseManager reports it owned. The label is only ever set, never reset.
    /// </summary>
    public void UpdateDonate()
    {
        if (PlayerSaves.instance.sv.isStudio)
        {
            for (int i = 0; i < DonateCard.Length; i++)
            {
                DonateCard[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < DonateCard.Length; i++)
            {
                DonateCard[i].SetActive(false);
            }
        }
        if (PurchaseManager.CheckBuyState("noads"))
        {
            Donat1.text = "Куплено";
        }
    }

    /// <summary>
    /// Reward for the one-time "noads" purchase: calls ChangeFans(false, 3), sends an SMS showing
    /// +3, and relabels the donate button.
    /// </summary>
    private void PurchaseManager_OnPurchaseNonConsumable(UnityEngine.Purchasing.PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == "noads")
        {
            PlayerStats.instance.ChangeFans(false, new Securelong(3));
            PushSent.instance.SetSMS("Lumen Forge Team", "Мы твои фанаты!", "<color=#0C9CDB>+3</color>");
            Donat1.text = "Куплено";
        }
    }

    /// <summary>
    /// Consumable packs grant five queued packs each through PlusCard's direct path. Common and
    /// special packs get priceid 2 and gold packs priceid 0 (see PlusCard).
    /// </summary>
    private void PurchaseManager_OnPurchaseConsumable(UnityEngine.Purchasing.PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == "common_5")
        {
            PlusCard(true, 0, 5);
        }
        if (args.purchasedProduct.definition.id == "special_5")
        {
            PlusCard(true, 1, 5);
        }
        if (args.purchasedProduct.definition.id == "gold_5")
        {
            PlusCard(true, 2, 5);
        }
    }
    #endregion
    #region CodeHunterScript_Func
    /// <summary>
    /// Writes the same countdown to every TimeCH label. It shows delayTime + 1 days, so a fresh
    /// 7-day search reads 8.
    /// </summary>
    public void UpdateTimeCH()
    {
        for (int i = 0; i < TimeCH.Length; i++)
        {
            TimeCH[i].text = "Идет поиск кандидатов:\n" + (PlayerSaves.instance.sv.CardCreat.delayTime + 1).ToString() + " д";
        }
    }
    /// <summary>
    /// Redraws the recruiting tab chosen by CloseVkladkaCodehunt (0 common, 1 special, 2 gold).
    /// </summary>
    public void ViewCode()
    {
        switch (MenuManager.instance.CloseVkladkaCodehunt)
        {
            case 0:
                for (int i = 0; i < BttnMoneyCardCommon.Length; i++)
                {
                    BttnMoneyCardCommon[i].color = colorBttn[0];
                }
                for (int i = 0; i < BttnTimeCardCommon.Length; i++)
                {
                    BttnTimeCardCommon[i].color = colorBttn[0];
                }
                // After resetting every button, only the chosen time and price buttons get the
                // highlight tint. idtime and idprice must be valid indexes into these arrays.
                BttnTimeCardCommon[idtime].color = colorBttn[1];
                BttnMoneyCardCommon[idprice].color = colorBttn[1];
                // Chance text reads the chosen price row. Example: idprice 2 on common shows 100%,
                // 20% and 0.8%.
                HarPriceCH[0].text = "Шансы:\n\n<color=#2374BFFF>" + ShancCH[0][idprice, 0] + "%</color>\n<color=#7529D3FF>" + ShancCH[0][idprice, 1] + "%</color>\n<color=#F8D97FFF>" + ShancCH[0][idprice, 2] + "%</color>";
                // A running search (delayTime > 0) swaps the picker for the countdown panel, so no
                // second search can be started from this tab.
                if (PlayerSaves.instance.sv.CardCreat.delayTime > 0)
                {
                    SelectParametr[0].SetActive(false);
                    TimeDelay[0].SetActive(true);
                }
                else
                {
                    SelectParametr[0].SetActive(true);
                    TimeDelay[0].SetActive(false);
                }
                break;
            case 1:
                for (int i = 0; i < BttnMoneyCardSpecial.Length; i++)
                {
                    BttnMoneyCardSpecial[i].color = colorBttn[0];
                }
                // The special tab has no time option, only price buttons.
                BttnMoneyCardSpecial[idprice].color = colorBttn[1];
                HarPriceCH[1].text = "Шансы:\n\n<color=#2374BFFF>" + ShancCH[1][idprice, 0] + "%</color>\n<color=#7529D3FF>" + ShancCH[1][idprice, 1] + "%</color>\n<color=#F8D97FFF>" + ShancCH[1][idprice, 2] + "%</color>";
                if (PlayerSaves.instance.sv.CardCreat.delayTime > 0)
                {
                    SelectParametr[1].SetActive(false);
                    TimeDelay[1].SetActive(true);
                }
                else
                {
                    SelectParametr[1].SetActive(true);
                    TimeDelay[1].SetActive(false);
                }
                break;
            case 2:
                // The gold tab always shows row 0 of ShancCH[2] and has no picker or countdown
                // logic.
                HarPriceCH[2].text = "Шансы:\n\n<color=#2374BFFF>" + ShancCH[2][0, 0] + "%</color>\n<color=#7529D3FF>" + ShancCH[2][0, 1] + "%</color>\n<color=#F8D97FFF>" + ShancCH[2][0, 2] + "%</color>";
                break;
        }
    }
    /// <summary>
    /// Stores the chosen search speed and redraws the highlight.
    /// </summary>
    public void PressTimeCH(int id)
    {
        idtime = id;
        ViewCode();
    }
    /// <summary>
    /// Stores the chosen price tier. It is shared by the common and special tabs, so switching tabs
    /// keeps the same tier.
    /// </summary>
    public void PressPriceCH(int id)
    {
        idprice = id;
        ViewCode();
    }
    /// <summary>
    /// Starts a search on the common or special tab after the funds check. It saves creatid and
    /// priceid into sv.CardCreat for the later PlusCard roll, then sets up the delay.
    /// </summary>
    public void BuyCode()
    {
        switch(MenuManager.instance.CloseVkladkaCodehunt)
        {
            case 0:
                if (PlayerStats.instance.Data.Money >= new Securelong(priceCommon[idprice]))
                {
                    PlayerSaves.instance.sv.CardCreat.creatid = 0;
                    PlayerSaves.instance.sv.CardCreat.priceid = idprice;
                    // idtime 0 sets a fixed 7-day delay. Otherwise a player without "noads" is
                    // sent to a rewarded video (idReklama 3) and delayTime is not set in this
                    // method, while a "noads" owner gets 5 days at once.
                    if (idtime == 0)
                    {
                        PlayerSaves.instance.sv.CardCreat.delayTime = 7;
                        UpdateTimeCH();
                    }
                    else
                    {
                        if (!PurchaseManager.CheckBuyState("noads"))
                        {
                            AdManager.Instance.idReklama = 3;
                            AdManager.Instance.ShowVideo();
                        }
                        else
                        {
                            PlayerSaves.instance.sv.CardCreat.delayTime = 5;
                            UpdateTimeCH();
                        }
                    }
                    // Money is charged on every successful path, including the video path.
                    PlayerStats.instance.ChangeMoney(true, new Securelong(priceCommon[idprice]));
                    MenuManager.instance.SendSound();
                    // Only the common tab redraws here, which swaps in the countdown panel.
                    ViewCode();
                }
                else
                {
                    PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                    MenuManager.instance.AttensionMoney();
                }
                break;
            case 1:
                if (PlayerStats.instance.Data.Money >= new Securelong(priceSpecial[idprice]))
                {
                    PlayerSaves.instance.sv.CardCreat.creatid = 1;
                    PlayerSaves.instance.sv.CardCreat.priceid = idprice;
                    // Special searches always take the ad or 5-day path. There is no 7-day option.
                    if (!PurchaseManager.CheckBuyState("noads"))
                    {
                        AdManager.Instance.idReklama = 3;
                        AdManager.Instance.ShowVideo();
                    }
                    else
                    {
                        PlayerSaves.instance.sv.CardCreat.delayTime = 5;
                        UpdateTimeCH();
                    }
                    PlayerStats.instance.ChangeMoney(true, new Securelong(priceSpecial[idprice]));
                    MenuManager.instance.SendSound();
                }
                else
                {
                    PushSent.instance.SetNews(2, string.Empty, "К сожалению твои средства не позволят тебе это купить.\nИди работать!");
                    MenuManager.instance.AttensionMoney();
                }
                break;
        }
    }
    /// <summary>
    /// Two modes. Called with no arguments, it rolls the result of the stored search. With
    /// notRandom, it queues ColCard packs of type idCard directly. Either way it ends by redrawing
    /// the recruiting tab.
    /// </summary>
    public void PlusCard(bool notRandom = false, int idCard = 0, int ColCard = 0)
    {
        if (!notRandom)
        {
            if (PlayerSaves.instance.sv.CardCreat.creatid == 0)
            {
                switch (PlayerSaves.instance.sv.CardCreat.priceid)
                {
                    case 0:
                        // Random.Range with ints excludes the maximum, giving 0–99. "< 50"
                        // succeeds on 50 of the 100 values, a 50% chance; price tiers 1 give 75%
                        // (common) and 90% (special).
                        if (Random.Range(0, 100) < 50)
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        else
                        {
                            // A failed roll sends a "no suitable candidates" SMS and queues
                            // nothing.
                            PushSent.instance.SetSMS("CodeHunter", "Мы не нашли достойных кандидатов.", string.Empty);
                        }
                        break;
                    case 1:
                        if (Random.Range(0, 100) < 75)
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        else
                        {
                            PushSent.instance.SetSMS("CodeHunter", "Мы не нашли достойных кандидатов.", string.Empty);
                        }
                        break;
                    case 2:
                        // Top tier always produces a pack. A float roll above 9980 of 10000 (about
                        // 0.2%) upgrades it to the next pack type with priceid 0 (special here,
                        // gold in the special branch).
                        if (Random.Range(0.0f, 10000) > 9980)
                        {
                            SetPachka(1, 0);
                        }
                        else
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        break;
                }
            }
            else
            {
                switch (PlayerSaves.instance.sv.CardCreat.priceid)
                {
                    case 0:
                        if (Random.Range(0, 100) < 75)
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        else
                        {
                            PushSent.instance.SetSMS("CodeHunter", "Мы не нашли достойных кандидатов.", string.Empty);
                        }
                        break;
                    case 1:
                        if (Random.Range(0, 100) < 90)
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        else
                        {
                            PushSent.instance.SetSMS("CodeHunter", "Мы не нашли достойных кандидатов.", string.Empty);
                        }
                        break;
                    case 2:
                        if (Random.Range(0.0f, 10000) > 9980)
                        {
                            SetPachka(2, 0);
                        }
                        else
                        {
                            SetPachka(PlayerSaves.instance.sv.CardCreat.creatid, PlayerSaves.instance.sv.CardCreat.priceid);
                        }
                        break;
                }
            }
        }
        else
        {
            for (int i = 0; i < ColCard; i++)
            {
                // Purchased gold packs use priceid 0, the only row ShancCH[2] and ColTrueCH[2]
                // have. Common and special use priceid 2, their best odds row.
                SetPachka(idCard, idCard == 2 ? 0 : 2);
            }
        }
        ViewCode();
    }
	
	/// <summary>
	/// Shows an existing studio worker (sv.Studio.ListWorker[StudioScript.instance.idWorker]) in
	/// card slot 2 and pauses the game. Passing false hides the canvas, closes the news and
	/// refreshes the studio.
	/// </summary>
	public void OpenCardWorkerinStudio(bool value)
    {
        if (value)
        {
            Times.instance.PauseAllGame(true);
            MenuManager.instance.KlavaMute(true);

            //Карта открывается из меню
            if (PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].isMan)
            {
                // Male and female workers index separate name lists and avatar arrays, so
                // FirstName, LastName and AvatarID only make sense together with isMan.
                NameCard[2].text = LangManager.Instance.lng.FirstNameM[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].FirstName]
                    + " " + LangManager.Instance.lng.LastNameM[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].LastName];

                AvatarCard[2].sprite = StudioScript.instance.WorkerM[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].AvatarID];
            }
            else
            {
                NameCard[2].text = LangManager.Instance.lng.FirstNameG[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].FirstName]
                    + " " + LangManager.Instance.lng.LastNameG[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].LastName];


                AvatarCard[2].sprite = StudioScript.instance.WorkerG[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].AvatarID];
            }
            InfCard[2].text = LangManager.Instance.lng.InfWorker[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Inf];
            DisainCard[2].text = PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Disain.ToString();
            TexnolCard[2].text = PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Texnol.ToString();
            SpeedCard[2].text = PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Speed.ToString();
            // Class (0–2) picks the card background, so CardFonSprite needs at least three
            // sprites.
            FonsCard[2].sprite = CardFonSprite[PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Class];
            MoneyCard.text = PlayerSaves.instance.sv.Studio.ListWorker[StudioScript.instance.idWorker].Money.ToString();
            CardParent.enabled = true;
            // "StudioSelect" is a different animator trigger from the pack flow's "Wait" and
            // "isSelect".
            CardParent.GetComponent<Animator>().SetTrigger("StudioSelect");
        }
        else
        {
            CardParent.enabled = false;
            PushSent.instance.CloseNews();
            StudioScript.instance.UpdateWorker();
        }
    }

    /// <summary>
    /// Queues one pack at the end of sv.CardList. Only the first pack since the queue last emptied
    /// raises news item 5.
    /// </summary>
    public void SetPachka(int idCreat, int idPrice)
    {
        if (!isOpen)
        {
            PlayerSaves.instance.sv.CardList.Add(new Cards(idCreat, idPrice));
            isOpen = true;
            PushSent.instance.SetNews(5);
        }
        else
        {
            PlayerSaves.instance.sv.CardList.Add(new Cards(idCreat, idPrice));
        }
    }
    /// <summary>
    /// Shows the front pack (CardList[0]) with a sprite chosen by its creatid, and pauses the game.
    /// Requires a non-empty queue.
    /// </summary>
    public void OpenCard()
    {
        Times.instance.PauseAllGame(true);
        MenuManager.instance.KlavaMute(true);
        Pachka.sprite = PachkaSprite[PlayerSaves.instance.sv.CardList[0].creatid];
        // Passing the current idSelect always hits the "same id" branch, so this clears the
        // highlight and sets idSelect to 8. A fresh pack therefore starts with no studio slot
        // chosen.
        SelectChangherWorker(idSelect);
        CardParent.enabled = true;
        CardParent.GetComponent<Animator>().SetTrigger("Wait");
    }
    /// <summary>
    /// Generates three candidates for the front pack. The first ColTrueCH[creatid][priceid]
    /// candidates get the pack's own class; the rest are rolled by SetLastCard. Example: a common
    /// pack with priceid 0 gives two bronze and one rolled; a gold pack gives two gold and one
    /// rolled.
    /// </summary>
    public void CreatCard()
    {
        switch(PlayerSaves.instance.sv.CardList[0].creatid)
        {
            case 0:
                int trucount = 0;
                for (int i = 0; i < WorkerCH.Length; i++)
                {
                    Debug.Log(i);
                    Debug.Log(WorkerCH[i].isMan);
                    // Random.Range(0, 2) yields 0 or 1, so each sex has a 50% chance.
                    int sex = Random.Range(0, 2);
                    if (sex == 0)
                    {
                        WorkerCH[i].isMan = true;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameM.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameM.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerM.Length);
                    }
                    else
                    {
                        WorkerCH[i].isMan = false;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameG.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameG.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerG.Length);
                    }

                    WorkerCH[i].Inf = Random.Range(0, LangManager.Instance.lng.InfWorker.Length);
                    // Integer ranges exclude the maximum: bronze energy is 80–119 (silver 80–129,
                    // gold 80–149), and the candidate starts at full energy.
                    WorkerCH[i].maxEnergi = Random.Range(80, 120);
                    WorkerCH[i].energi = WorkerCH[i].maxEnergi;
                    if (trucount < ColTrueCH[PlayerSaves.instance.sv.CardList[0].creatid][PlayerSaves.instance.sv.CardList[0].priceid])
                    {
                        WorkerCH[i].Class = 0;
                        // Bronze stats: salary 13000–16999, design 10–49 or 10–300, technology and
                        // speed 10–300.
                        WorkerCH[i].Money = Random.Range(13000, 17000);
                        if (Random.Range(0, 2) == 0)
                        {
                            if (Random.Range(0, 2) == 0)
                            {
                                WorkerCH[i].Disain = Random.Range(10, 50);
                                WorkerCH[i].Texnol = Random.Range(10, 301);
                            }
                            else
                            {
                                WorkerCH[i].Disain = Random.Range(10, 50);
                                WorkerCH[i].Texnol = Random.Range(10, 301);
                            }
                        }
                        else
                        {
                            WorkerCH[i].Disain = Random.Range(10, 301);
                            WorkerCH[i].Texnol = Random.Range(10, 301);
                        }
                        WorkerCH[i].Speed = Random.Range(10, 301);
                        trucount++;
                    }
                    else
                    {
                        SetLastCard(i);
                    }
                }
                break;
            case 1:
                int trucount2 = 0;
                for (int i = 0; i < WorkerCH.Length; i++)
                {
                    int sex = Random.Range(0, 2);
                    if (sex == 0)
                    {
                        WorkerCH[i].isMan = true;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameM.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameM.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerM.Length);
                    }
                    else
                    {
                        WorkerCH[i].isMan = false;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameG.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameG.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerG.Length);
                    }

                    WorkerCH[i].Inf = Random.Range(0, LangManager.Instance.lng.InfWorker.Length);
                    WorkerCH[i].maxEnergi = Random.Range(80, 130);
                    WorkerCH[i].energi = WorkerCH[i].maxEnergi;
                    if (trucount2 < ColTrueCH[PlayerSaves.instance.sv.CardList[0].creatid][PlayerSaves.instance.sv.CardList[0].priceid])
                    {
                        WorkerCH[i].Class = 1;
                        // Silver stats: salary 14000–22999, one of design/technology 300–600 and
                        // the other 50–300, or both 300–600, speed 300–600.
                        WorkerCH[i].Money = Random.Range(14000, 23000);
                        if (Random.Range(0, 2) == 0)
                        {
                            if (Random.Range(0, 2) == 0)
                            {
                                WorkerCH[i].Disain = Random.Range(300, 601);
                                WorkerCH[i].Texnol = Random.Range(50, 301);
                            }
                            else
                            {
                                WorkerCH[i].Disain = Random.Range(50, 301);
                                WorkerCH[i].Texnol = Random.Range(300, 601);
                            }
                        }
                        else
                        {
                            WorkerCH[i].Disain = Random.Range(300, 601);
                            WorkerCH[i].Texnol = Random.Range(300, 601);
                        }
                        WorkerCH[i].Speed = Random.Range(300, 601);
                        trucount2++;
                    }
                    else
                    {
                        SetLastCard(i);
                    }
                }
                break;
            case 2:
                int trucount3 = 0;
                for (int i = 0; i < WorkerCH.Length; i++)
                {
                    int sex = Random.Range(0, 2);
                    if (sex == 0)
                    {
                        WorkerCH[i].isMan = true;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameM.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameM.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerM.Length);
                    }
                    else
                    {
                        WorkerCH[i].isMan = false;
                        WorkerCH[i].FirstName = Random.Range(0, LangManager.Instance.lng.FirstNameG.Length);
                        WorkerCH[i].LastName = Random.Range(0, LangManager.Instance.lng.LastNameG.Length);
                        WorkerCH[i].AvatarID = Random.Range(0, StudioScript.instance.WorkerG.Length);
                    }

                    WorkerCH[i].Inf = Random.Range(0, LangManager.Instance.lng.InfWorker.Length);
                    WorkerCH[i].maxEnergi = Random.Range(80, 150);
                    WorkerCH[i].energi = WorkerCH[i].maxEnergi;
                    if (trucount3 < ColTrueCH[PlayerSaves.instance.sv.CardList[0].creatid][PlayerSaves.instance.sv.CardList[0].priceid])
                    {
                        WorkerCH[i].Class = 2;
                        // Gold stats: salary 20000–34999, one skill 600–1000 and the other
                        // 300–600, or both 600–1000, speed 60–1000.
                        WorkerCH[i].Money = Random.Range(20000, 35000);
                        if (Random.Range(0, 2) == 0)
                        {
                            if (Random.Range(0, 2) == 0)
                            {
                                WorkerCH[i].Disain = Random.Range(600, 1001);
                                WorkerCH[i].Texnol = Random.Range(300, 601);
                            }
                            else
                            {
                                WorkerCH[i].Disain = Random.Range(300, 601);
                                WorkerCH[i].Texnol = Random.Range(600, 1001);
                            }
                        }
                        else
                        {
                            WorkerCH[i].Disain = Random.Range(600, 1001);
                            WorkerCH[i].Texnol = Random.Range(600, 1001);
                        }
                        WorkerCH[i].Speed = Random.Range(60, 1001);
                        trucount3++;
                    }
                    else
                    {
                        SetLastCard(i);
                    }
                }
                break;
        }
        // Cards are drawn and studio slots refreshed before the "isSelect" trigger starts the
        // selection animation.
        UpdateCard();
        UpdateWorker();
        CardParent.GetComponent<Animator>().SetTrigger("isSelect");
    }

    /// <summary>
    /// Rolls a class for a candidate beyond the guaranteed count using one float roll in 0–100:
    /// below the gold chance gives gold, below the silver chance gives silver, otherwise bronze.
    /// Example: common priceid 0 (10, 0.5) with roll 7.3 gives silver. A gold pack (40, 90) with a
    /// roll of 90 or more gives bronze, since the roll also exceeds 40.
    /// </summary>
    void SetLastCard(int id)
    {
        float val = Random.Range(0.0f, 100);
        Debug.Log(val);
        // Gold is tested first, so the silver value works as a cumulative threshold, not a
        // separate slice.
        if (val < ShancCH[PlayerSaves.instance.sv.CardList[0].creatid][PlayerSaves.instance.sv.CardList[0].priceid, 2])
        {
            WorkerCH[id].Class = 2;
            WorkerCH[id].Money = Random.Range(20000, 35000);
            if (Random.Range(0, 2) == 0)
            {
                if (Random.Range(0, 2) == 0)
                {
                    WorkerCH[id].Disain = Random.Range(600, 1001);
                    WorkerCH[id].Texnol = Random.Range(300, 601);
                }
                else
                {
                    WorkerCH[id].Disain = Random.Range(300, 601);
                    WorkerCH[id].Texnol = Random.Range(600, 1001);
                }
            }
            else
            {
                WorkerCH[id].Disain = Random.Range(600, 1001);
                WorkerCH[id].Texnol = Random.Range(600, 1001);
            }
            WorkerCH[id].Speed = Random.Range(60, 1001);
        }
        else if(val < ShancCH[PlayerSaves.instance.sv.CardList[0].creatid][PlayerSaves.instance.sv.CardList[0].priceid, 1])
        {
            WorkerCH[id].Class = 1;
            WorkerCH[id].Money = Random.Range(14000, 23000);
            if (Random.Range(0, 2) == 0)
            {
                if (Random.Range(0, 2) == 0)
                {
                    WorkerCH[id].Disain = Random.Range(300, 601);
                    WorkerCH[id].Texnol = Random.Range(50, 301);
                }
                else
                {
                    WorkerCH[id].Disain = Random.Range(50, 301);
                    WorkerCH[id].Texnol = Random.Range(300, 601);
                }
            }
            else
            {
                WorkerCH[id].Disain = Random.Range(300, 601);
                WorkerCH[id].Texnol = Random.Range(300, 601);
            }
            WorkerCH[id].Speed = Random.Range(300, 601);
        }
        else
        {
                WorkerCH[id].Class = 0;
                WorkerCH[id].Money = Random.Range(13000, 17000);
                if (Random.Range(0, 2) == 0)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        WorkerCH[id].Disain = Random.Range(10, 50);
                        WorkerCH[id].Texnol = Random.Range(10, 301);
                    }
                    else
                    {
                        WorkerCH[id].Disain = Random.Range(10, 50);
                        WorkerCH[id].Texnol = Random.Range(10, 301);
                    }
                }
                else
                {
                    WorkerCH[id].Disain = Random.Range(10, 301);
                    WorkerCH[id].Texnol = Random.Range(10, 301);
                }
                WorkerCH[id].Speed = Random.Range(10, 301);
        }
    }

    /// <summary>
    /// Copies the three candidates onto card slots 0–2. The salary label shows only WorkerCH[2],
    /// the candidate SureWorker would hire.
    /// </summary>
    void UpdateCard()
    {
        for (int i = 0; i < WorkerCH.Length; i++)
        {
            if (WorkerCH[i].isMan)
            {
                NameCard[i].text = LangManager.Instance.lng.FirstNameM[WorkerCH[i].FirstName]
                    + " " + LangManager.Instance.lng.LastNameM[WorkerCH[i].LastName];

                AvatarCard[i].sprite = StudioScript.instance.WorkerM[WorkerCH[i].AvatarID];
            }
            else
            {
                NameCard[i].text = LangManager.Instance.lng.FirstNameG[WorkerCH[i].FirstName]
                    + " " + LangManager.Instance.lng.LastNameG[WorkerCH[i].LastName];


                AvatarCard[i].sprite = StudioScript.instance.WorkerG[WorkerCH[i].AvatarID];
            }
            InfCard[i].text = LangManager.Instance.lng.InfWorker[WorkerCH[i].Inf];
            DisainCard[i].text = WorkerCH[i].Disain.ToString();
            TexnolCard[i].text = WorkerCH[i].Texnol.ToString();
            SpeedCard[i].text = WorkerCH[i].Speed.ToString();
            FonsCard[i].sprite = CardFonSprite[WorkerCH[i].Class];
        }
        MoneyCard.text = WorkerCH[2].Money.ToString();
    }
    /// <summary>
    /// Rotates the three candidates. Left moves 0←1, 1←2, 2←0; right moves 0←2, 1←0, 2←1. Three
    /// presses in one direction restore the original order.
    /// </summary>
    public void ChangeWorker(bool isleft)
    {
        if (isleft)
        {
            WorkerParametr t1 = WorkerCH[1];
            WorkerParametr t2 = WorkerCH[0];
            WorkerCH[1] = WorkerCH[2];
            WorkerCH[0] = t1;
            WorkerCH[2] = t2;
        }
        else
        {
            WorkerParametr t1 = WorkerCH[1];
            WorkerParametr t2 = WorkerCH[2];
            WorkerCH[1] = WorkerCH[0];
            WorkerCH[0] = t2;
            WorkerCH[2] = t1;
        }
        UpdateCard();
    }

    /// <summary>
    /// Fills one card for each studio place (count from StudioScript.instance.ColPlaceWorker for
    /// the current studio number). Occupied slots show first name and stats; free ones show the
    /// "свободно" label with the placeholder sprites.
    /// </summary>
    void UpdateWorker()
    {
        for (int i = 0; i < StudioScript.instance.ColPlaceWorker[PlayerSaves.instance.sv.Studio.Number]; i++)
        {
            WorkerCard[i].SetActive(true);
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace)
            {
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].isMan)
                {
                    NameCardWorker[i].text = LangManager.Instance.lng.FirstNameM[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    AvatarCardWorker[i].sprite = StudioScript.instance.WorkerM[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                else
                {
                    NameCardWorker[i].text = LangManager.Instance.lng.FirstNameG[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    AvatarCardWorker[i].sprite = StudioScript.instance.WorkerG[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                DisainCardWorker[i].text = PlayerSaves.instance.sv.Studio.ListWorker[i].Disain.ToString();
                TexnolCardWorker[i].text = PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol.ToString();
                SpeedCardWorker[i].text = PlayerSaves.instance.sv.Studio.ListWorker[i].Speed.ToString();
                FonsCardWorker[i].sprite = CardFonSprite[PlayerSaves.instance.sv.Studio.ListWorker[i].Class];
            }
            else
            {
                NameCardWorker[i].text = "свободно";
                AvatarCardWorker[i].sprite = GhostTemp;
                DisainCardWorker[i].text = string.Empty;
                TexnolCardWorker[i].text = string.Empty;
                SpeedCardWorker[i].text = string.Empty;
                FonsCardWorker[i].sprite = FonTemp;
            }
        }
    }
    /// <summary>
    /// Chosen studio slot for hiring. The value 8 means none is chosen; it starts at 0 until
    /// OpenCard resets it.
    /// </summary>
    int idSelect;
    /// <summary>
    /// Toggles the slot highlight. Clicking the chosen slot again clears all red names and sets 8;
    /// clicking another slot moves the red highlight there.
    /// </summary>
    public void SelectChangherWorker(int id)
    {
        if (idSelect == id)
        {
            for (int i = 0; i < NameCardWorker.Length; i++)
            {
                NameCardWorker[i].color = Color.white;
            }
            idSelect = 8;
        }
        else
        {
            idSelect = id;
            for (int i = 0; i < NameCardWorker.Length; i++)
            {
                NameCardWorker[i].color = Color.white;
            }
            NameCardWorker[id].color = Color.red;
        }
    }

    /// <summary>
    /// Hires candidate WorkerCH[2] into the chosen slot, replacing any worker already there, marks
    /// it occupied and closes the pack. Does nothing while no slot is chosen (8).
    /// </summary>
    public void SureWorker()
    {
        if (idSelect < 8)
        {
            PlayerSaves.instance.sv.Studio.ListWorker[idSelect] = WorkerCH[2];
            PlayerSaves.instance.sv.Studio.ListWorker[idSelect].inPlace = true;
            ClosePachka();
        }
    }


    /// <summary>
    /// Drops the front pack and refreshes the studio, then lets ChekPachka open the next pack or
    /// close the canvas.
    /// </summary>
    public void ClosePachka()
    {
        PlayerSaves.instance.sv.CardList.RemoveAt(0);
        StudioScript.instance.UpdateWorker();
        ChekPachka();
    }
    /// <summary>
    /// A non-empty queue reopens at once with the next pack. An empty queue clears isOpen so the
    /// next SetPachka raises news again, then hides the canvas and the news.
    /// </summary>
    public void ChekPachka()
    {
        if (PlayerSaves.instance.sv.CardList.Count > 0)
        {
            OpenCard();
        }
        else
        {
            isOpen = false;
            CardParent.enabled = false;
            PushSent.instance.CloseNews();
        }
    }
	#endregion
}
