/*
 * Drives the main menu through one singleton MonoBehaviour: it rotates remotely supplied news,
 * plays menu music and one-shot sounds, and toggles six panels that exclude each other through
 * bool parameters on the Knopki Animator. Tabs inside the stats, Znanie, shop and studio panels
 * are switched by hiding the remembered tab, showing the new one and asking the matching manager
 * singleton to refresh its content. Progress during a Frilance job or game creation is shown as
 * pooled "+1"/"-1" ball animations, whose panel counters coroutines update once each animation
 * ends. It also moves the view between apartment and studio, reading and writing
 * PlayerSaves.instance.sv throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class MenuManager : MonoBehaviour {
    #region Экземпляр Класса
    /// <summary>
    /// Set in Awake, so other scripts should reach it from Start or later; StatsPanelOpen also goes
    /// through it to reach KlavaMute.
    /// </summary>
    public static MenuManager instance { get; set; }
    void Awake() {
        // Caps the frame rate at 60 for the whole application.
        Application.targetFrameRate = 60;
        instance = this;
    }
    #endregion
    // Новости
    #region Новости
    [Header("Новости игры")]
    public Text NewsTE;
    public GameObject[] NewsImg;
    /// <summary>
    /// NewsPoolTE and PoolInd hold up to three entries filled by HandleRemoteUpdate; ColNews counts
    /// the entries in use and TempNews is the one on screen.
    /// </summary>
    string[] NewsPoolTE = new string[3];
    int ColNews, TempNews;
    int[] PoolInd = new int[3];
    /// <summary>
    /// Shows one news item for 10 real seconds, then advances TempNews and restarts itself, looping
    /// until NextChekNews stops it. Every image is hidden first so only the one named by the
    /// entry's last character shows, and the text drops that character: an entry ending in "2"
    /// shows NewsImg[2] and its text without the "2". After index ColNews - 1 it wraps to 0.
    /// </summary>
    IEnumerator NewsSlider() {
        for (int i = 0; i < NewsImg.Length; i++) {
            NewsImg[i].SetActive(false);
        }
        NewsImg[PoolInd[TempNews]].SetActive(true);
        NewsTE.text = NewsPoolTE[TempNews].Remove(NewsPoolTE[TempNews].Length-1);
        // A realtime wait, so Time.timeScale does not slow or stop the rotation.
        yield return new WaitForSecondsRealtime(10);
        if (TempNews < ColNews -1) TempNews++;
        else TempNews = 0;
        // Restarted by name so that StopCoroutine("NewsSlider") can end the loop.
        StartCoroutine("NewsSlider");
    }
    /// <summary>
    /// Runs every 300 real seconds, started once from Start. At the start of each cycle, if the
    /// VarGameUpdate key exists, the slider is stopped and the news reloaded; at the end it
    /// requests fresh remote settings, which the next cycle then reads.
    /// </summary>
    IEnumerator NextChekNews() {
        if (RemoteSettings.HasKey("VarGameUpdate")) {
            // Stopping before the reload keeps two slider loops from running, since
            // HandleRemoteUpdate starts a new one.
            StopCoroutine("NewsSlider");
            HandleRemoteUpdate();
        }
        yield return new WaitForSecondsRealtime(300);
        if (RemoteSettings.HasKey("VarGameUpdate")) RemoteSettings.ForceUpdate();
        StartCoroutine("NextChekNews");
    }
    /// <summary>
    /// Reads the count GameNewsCol and the strings GameNews1, GameNews2 and so on. The last
    /// character of each string must be a digit: it is parsed into PoolInd as the image index, and
    /// int.Parse throws otherwise.
    /// </summary>
    void HandleRemoteUpdate() {
        ColNews = RemoteSettings.GetInt("GameNewsCol");
        for (int i = 0; i < ColNews; i++) {
            NewsPoolTE[i] = RemoteSettings.GetString("GameNews" + (i + 1));
            PoolInd[i] = int.Parse(NewsPoolTE[i].Substring(NewsPoolTE[i].Length - 1));
        }
        // Starts the rotation at a random entry; with GameNewsCol of 0 there is no news to turn.
        TempNews = UnityEngine.Random.Range(0, ColNews);
        if (ColNews > 0) StartCoroutine("NewsSlider");
    }
    #endregion
    #region Обработка
    [Header("Аудиоклипы/движок")]
    public AudioSource MenuMusic;
    public AudioSource KlavaMenu;
    /// <summary>
    /// The two playlists Update chooses between using the saved whatMus value.
    /// </summary>
    public AudioClip[] MusicBG, MusicBGDT;
    public AudioClip Balls, Attenshion, ChatSound, LvlUp, ClosePanel, Send, Dzin, UpSkill, UpParametr, NewsS, OpenCard;
    /// <summary>
    /// Creates six instances of each ball prefab under Parent once, so the ball methods reuse them
    /// in turn instead of instantiating per ball, then starts the news polling loop.
    /// </summary>
    void Start() { 
        for (int i = 0; i < SharikPoolDisain.Length; i++)
            SharikPoolDisain[i] = Instantiate(PrefDisain, Parent).GetComponent<Balls>();

        for (int i = 0; i < SharikPoolTexnol.Length; i++)
            SharikPoolTexnol[i] = Instantiate(PrefTexnol, Parent).GetComponent<Balls>();

        for (int i = 0; i < SharikPoolBag.Length; i++)
            SharikPoolBag[i] = Instantiate(PrefBag, Parent).GetComponent<Balls>();
        StartCoroutine("NextChekNews");
    }
    [Header("Радио аниматоры")]
    public Animator[] Radio;
    /// <summary>
    /// Sets the Disable bool on every radio animator; callers pass true when music is off.
    /// </summary>
    public void SwitchRadio(bool value) {
        for (int i = 0; i < Radio.Length; i++) Radio[i].SetBool("Disable", value);
    }
    /// <summary>
    /// Syncs the menu with the loaded save: radio state from musicDIS, the settings panel, every
    /// studio name label and the studio switch panels. The save must be loaded before this call.
    /// </summary>
    public void StartMenuManager() {
        if (PlayerSaves.instance.sv.musicDIS) SwitchRadio(true);
        else SwitchRadio(false);
        PlayerStats.instance.UpdateSettingPanel();
        for(int i = 0; i<StudioName.Length; i++)
            StudioName[i].text = PlayerSaves.instance.sv.Studio.Name;
        ChekButtonStudio();
    }
    /// <summary>
    /// When the current track has ended and music is on, picks a random clip from MusicBG if
    /// whatMus is 0, otherwise from MusicBGDT, which gives an endless shuffled playlist. Escape,
    /// which is also the Android back button, closes the open panel.
    /// </summary>
    void Update() {
        if (!MenuMusic.isPlaying && !PlayerSaves.instance.sv.musicDIS) {
            MenuMusic.clip = PlayerSaves.instance.sv.whatMus==0?MusicBG[UnityEngine.Random.Range(0,MusicBG.Length)]: MusicBGDT[UnityEngine.Random.Range(0, MusicBGDT.Length)];
            MenuMusic.Play();
        }
        if (Input.GetKeyDown(KeyCode.Escape)) BackPanels();
    }
    #region Вконтакте переход
    /// <summary>
    /// Opens a fixed external page through Application.OpenURL.
    /// </summary>
    public void VkGroup() {
        Application.OpenURL("https://vk.com/galriviogames");
    }
    #endregion
    #region Google Play
    /// <summary>
    /// Opens a fixed store page, then closes the news message through PushSent.
    /// </summary>
    public void OpenGooglePlay() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galrivio.devtycoon2");
        PushSent.instance.CloseNews();
    }
    #endregion
    #region Опасность потери денег/смена музыки/начала реализации/баги-баланс/получение навыка
    public void AttensionMoney() {
        MenuMusic.PlayOneShot(Attenshion);
    }
    /// <summary>
    /// Plays the first MusicBG track; Update leaves it alone while it is still playing.
    /// </summary>
    public void MusicvTutors() {
        MenuMusic.clip = MusicBG[0];
        MenuMusic.Play();
    }
    public void MusicvStartReliz() {
        MenuMusic.PlayOneShot(Dzin);
    }
    public void SendSound() {
        MenuMusic.PlayOneShot(Send);
    }
    public void LVLUpSound() {
        MenuMusic.PlayOneShot(LvlUp);
    }
    public void ChatTutorsSound() {
        MenuMusic.PlayOneShot(ChatSound);
    }
    public void MusicvBalls() {
        MenuMusic.PlayOneShot(Balls);
    }
    public void UpSkillSound() {
        MenuMusic.PlayOneShot(UpSkill);
    }
    public void UpParametrSound() {
        MenuMusic.PlayOneShot(UpParametr);
    }
    public void OpenPachka() {
        MenuMusic.PlayOneShot(OpenCard);
    }
    public void NewsSound() {
        MenuMusic.PlayOneShot(NewsS);
    }
    #endregion
    #region Выключатель радио,клавиатуры и музыки
    /// <summary>
    /// Flips musicDIS and the radio animators together. Turning music off also stops the current
    /// track, and because Update only starts music while musicDIS is false, it stays silent. The
    /// settings panel is refreshed in both cases.
    /// </summary>
    public void RadioSwitch() {
        if (PlayerSaves.instance.sv.musicDIS) {
            SwitchRadio(false);
            PlayerSaves.instance.sv.musicDIS = false;
        }
        else {
            SwitchRadio(true);
            PlayerSaves.instance.sv.musicDIS = true;
            MenuMusic.Stop();
        }
        PlayerStats.instance.UpdateSettingPanel();
    }
    /// <summary>
    /// true pauses the KlavaMenu source, false resumes it from where it stopped.
    /// </summary>
    public void KlavaMute(bool State) {
        if (State) KlavaMenu.Pause();
        else KlavaMenu.UnPause();
    }
    #endregion
    #endregion
    // Переменные
    #region Панели, вкладки и анимации
    #region Статистики/Настройки
[Header("Вкладки настроек и статистики")]
    public Canvas StatsPanel;
    /// <summary>
    /// StatsVkladki and StatsShapki are parallel per-tab arrays; SpriteStats[0] is the header
    /// sprite for an unselected tab and SpriteStats[1] for the selected one.
    /// </summary>
    public GameObject[] StatsVkladki;
    public Image[] StatsShapki;
    public Sprite[] SpriteStats;
    /// <summary>
    /// Index of the stats tab now shown, used to hide it on the next switch.
    /// </summary>
    int CloseVkladkaStats = 0;
    /// <summary>
    /// Pauses the game and the keyboard sound while open. Opening saves which of the Studio and
    /// Apartament canvases were enabled and hides both; closing restores the saved values, so each
    /// close must follow an open or both canvases stay hidden. Both paths reset to tab 0 and call
    /// RoomManager.ChangePosCat.
    /// </summary>
    public void StatsPanelOpen(bool State) {
        Times.instance.PauseAllGame(State);   
        instance.KlavaMute(State);
        if (State) {
            TempStudio = Studio.enabled;
            TempRoom = Apartament.enabled;
            Studio.enabled = false;
            Apartament.enabled = false;
        } else {
            Studio.enabled = TempStudio;
            Apartament.enabled = TempRoom;
        }
        StatsPanel.enabled = State;
        SelectVkladkaStats(0);
        RoomManager.instance.ChangePosCat();
    }
    /// <summary>
    /// Hides the previous tab and header, shows tab k with the selected sprite, then refreshes it:
    /// 0 player stats with the avatar picker closed, 1 game stats, 2 settings; other values only
    /// switch. Picking the tab already shown leaves it visible, as it is hidden and then shown
    /// again.
    /// </summary>
    public void SelectVkladkaStats(int k) {
        StatsVkladki[CloseVkladkaStats].SetActive(false);
        StatsVkladki[k].SetActive(true);
        StatsShapki[CloseVkladkaStats].sprite = SpriteStats[0];
        StatsShapki[k].sprite = SpriteStats[1];
        CloseVkladkaStats = k;
        switch (k) {
            case (0):
                PlayerStats.instance.StatsPlayer();
                PlayerStats.instance.OpenChangeAvatar(false);
                break;
            case (1):
                PlayerStats.instance.ViewGameStats();
                break;
            case (2):
                PlayerStats.instance.UpdateSettingPanel();
                break;
        }
    }
    #endregion
    #region Знания
    /// <summary>
    /// ColorShapkiZnania[0] colours the selected header and [1] the others; the studio and Codehunt
    /// header colours use the same pair order.
    /// </summary>
    [Header("Вкладки знания")]
    public Color[] ColorShapkiZnania;
    public GameObject[] ZnaniaVkladki;
    public Image[] ZnaniaShapki;
    /// <summary>
    /// Index of the Znanie tab now shown; CloseVkladkaZnaniaEng does the same for the ZnaniaEngein
    /// sub-tabs.
    /// </summary>
    int CloseVkladkaZnania = 0;
    public GameObject[] ZnaniaEngein;
    int CloseVkladkaZnaniaEng = 0;
    #endregion
    #region Магазин
    /// <summary>
    /// HttpShop is an address line shown above the shop pages and rewritten on every page change.
    /// </summary>
    [Header("Вкладки магазин")]
    public Text HttpShop;
    public Animator ShopMenu;
    public GameObject[] ShopVkladki;
    /// <summary>
    /// Index of the open shop page; SelectVkladka, CloseVkladkiShop and the Avito and Ividel
    /// selectors all read it.
    /// </summary>
    int CloseVkladka = 0;
    public GameObject[] ShopVkladkiAvito;
    /// <summary>
    /// These hold the sub-page index chosen, which can be higher than the two panels each store
    /// has.
    /// </summary>
    public int CloseVkladkaAvito = 0;
    public GameObject[] ShopVkladkiIvidel;
    public int CloseVkladkaIvidel = 0;
    public GameObject[] ShopVkladkiCodehunt;
    public Image[] ShopShapkiCodehunt;
    public Color[] ColorShapkiCodehunt;
    public int CloseVkladkaCodehunt = 0;
    public Image[] TrendImg;
    /// <summary>
    /// Address strings per store: row 0 serves shop page 1 with seven entries, row 1 serves shop
    /// page 2 with three, each indexed by sub-page.
    /// </summary>
    string[][] HttpShopTE = new string[][] { new string[] {"https://avitya.rus/glav/", "https://avitya.rus/CPU/", "https://avitya.rus/Mother/", "https://avitya.rus/VideoCard/", "https://avitya.rus/Operativa/", "https://avitya.rus/Case/", "https://avitya.rus/Monitor/"}, new string[] { "https://Ividel.rus/index", "https://Ividel.rus/console", "https://Ividel.rus/smartphone" } };
    #endregion
    #region Студии
    [Header("Вкладки Студии")]
    public GameObject[] StudioVkladki;
    int CloseVkladkaStudio = 0;
    public Color[] ColorShapkiStudio;
    public Image[] StudioShapki;
    #endregion
    [Header("Панели")]
    public Animator Knopki;
    public RectTransform ContentJobs;
    /// <summary>
    /// The six panel flags mirror the Knopki animator bools; opening one panel clears the other
    /// five, so at most one is true.
    /// </summary>
    public bool JobsB;
    /// <summary>
    /// TempRoom and TempStudio keep the canvas states saved by StatsPanelOpen.
    /// </summary>
    bool ZnanieB, ShopB, AchivmentB, CreatB, StudioB, TempRoom, TempStudio;
    /// <summary>
    /// Covers the creation button whenever ChekButtonCreat finds CreatPanel would do nothing.
    /// </summary>
    public GameObject Lock;
    #endregion
    #region Студия и переезды
    [Header("Студия")]
    public Canvas Studio;
    public Canvas Apartament;
    public Animator StatPanel;
    public Animator InfPanel;
    public GameObject ChangePanel, StudioButton, StudioPanelButton, CHShop, ZnaniaButton, ZnaniaPanelButton;
    /// <summary>
    /// True while the view shows the studio rather than the apartment; sv.isStudio instead records
    /// whether a studio is owned.
    /// </summary>
    public bool isStudio = false;
    /// <summary>
    /// Index 0 is shown with no studio owned, 1 in the apartment with a studio owned, 2 inside the
    /// studio.
    /// </summary>
    public GameObject[] ParametrChangePanel;
    public Text[] StudioName;
    public Text LVLStudio;
    #endregion
    #region  Шарики
    [Header("Шарики")]
    public Transform PrefDisain;
    public Transform PrefTexnol;
    public Transform PrefBag;
    [Header("Родитель шариков")]
    public Transform Parent;
    /// <summary>
    /// Three pools of six balls; NumD, NumT and NumB point at the one to reuse next.
    /// </summary>
    Balls[] SharikPoolDisain = new Balls[6];
    int NumD;
    Balls[] SharikPoolTexnol = new Balls[6];
    int NumT;
    Balls[] SharikPoolBag = new Balls[6];
    int NumB;
    #endregion
    #region Шарики в панели(Обновление результата)
    [Header("Текст панели шариков")]
    public Text SharPanelTexnol;
    public Text SharPanelDisain;
    public Text SharPanelBag;
    public GameObject BagGB;
    [Header("Аниматор панели статистики")]
    public Animator PanelStatsSharAnim;
    [Header("Название работы")]
    public Text NameWork;
    [Header("Информация работы")]
    public Text InfWork;
    public Text ScoreBarTE;
    [Header("ScoreBar")]
    public Image StatBarTime;
    [Header("Аниматоры шариков панели")]
    public Animator TexnolBallStats;
    public Animator DisainBallStats;
    public Animator BagBallStats;
    #endregion
    // Панели закрытый
#region Панели-закрытые
    #region Кнопки-панелей
    #region  Работа-панель
    public void JobsPanel() {
        // Toggles the jobs panel. Opening sets only the Jobs animator bool and flag, clears the
        // other five, refreshes the Frilance list and scrolls it to the top; closing clears just
        // this flag. Both paths play the ClosePanel sound.
        if (!JobsB) {
            Knopki.SetBool("Achivment", false);
            Knopki.SetBool("Shop", false);
            Knopki.SetBool("Znanie", false);
            Knopki.SetBool("Jobs", true);
            Knopki.SetBool("Creat", false);
            Knopki.SetBool("Studio", false);
            JobsB = true;
            ZnanieB = false;
            ShopB = false;
            AchivmentB = false;
            CreatB = false;
            StudioB = false;
            Frilance.instance.ViewFrilance();
            ContentJobs.anchoredPosition = Vector2.zero;
            MenuMusic.PlayOneShot(ClosePanel);
        }
        else {
            Knopki.SetBool("Jobs", false);
            JobsB = false;
            MenuMusic.PlayOneShot(ClosePanel);
        }
    }
    #endregion
    #region Знания-панель
    /// <summary>
    /// Same toggle pattern as JobsPanel; opening also runs ZnaniaScript.AttensionSkill and selects
    /// Znanie tab 0.
    /// </summary>
    public void ZnaniePanel() {
        if (!ZnanieB) {
            Knopki.SetBool("Achivment", false);
            Knopki.SetBool("Shop", false);
            Knopki.SetBool("Jobs", false);
            Knopki.SetBool("Znanie", true);
            Knopki.SetBool("Creat", false);
            Knopki.SetBool("Studio", false);
            ZnanieB = true;
            JobsB = false;
            ShopB = false;
            AchivmentB = false;
            CreatB = false;
            StudioB = false;
            MenuMusic.PlayOneShot(ClosePanel);
            ZnaniaScript.instance.AttensionSkill();
            SelectVkladkaZnania(0);
        } else {
            Knopki.SetBool("Znanie", false);
            ZnanieB = false;
            MenuMusic.PlayOneShot(ClosePanel);
        }
    }

    /// <summary>
    /// Swaps tab and header colour, then refreshes: 0 calls ViewSkill, 2 ViewTexnolUnity, and any
    /// other index ViewTematikcs.
    /// </summary>
    public void SelectVkladkaZnania(int k) {
        ZnaniaVkladki[CloseVkladkaZnania].SetActive(false);
        ZnaniaVkladki[k].SetActive(true);
        ZnaniaShapki[CloseVkladkaZnania].color = ColorShapkiZnania[1];
        ZnaniaShapki[k].color = ColorShapkiZnania[0];
        CloseVkladkaZnania = k;
        if (k == 0) {
            ZnaniaScript.instance.ViewSkill();
        } else if (k == 2) {
            ZnaniaScript.instance.ViewTexnolUnity();
        } else {
            ZnaniaScript.instance.ViewTematikcs();
        }
    }
    /// <summary>
    /// Only sub-tabs 1 and 2 refresh content; 0 is just shown.
    /// </summary>
    public void SelectInVrkladkaZnaniaEng(int k) {
        ZnaniaEngein[CloseVkladkaZnaniaEng].SetActive(false);
        ZnaniaEngein[k].SetActive(true);
        CloseVkladkaZnaniaEng = k;
        if(k==1) ZnaniaScript.instance.ViewGrafUnity();
        if (k == 2) ZnaniaScript.instance.ViewSoundUnity();
    }
    #endregion
    #region  Магазин-панель
    /// <summary>
    /// Same toggle pattern; opening always returns the shop to page 0.
    /// </summary>
    public void ShopPanel() {
        if (!ShopB) {
            Knopki.SetBool("Achivment", false);
            Knopki.SetBool("Znanie", false);
            Knopki.SetBool("Jobs", false);
            Knopki.SetBool("Shop", true);
            Knopki.SetBool("Creat", false);
            Knopki.SetBool("Studio", false);
            ShopB = true;
            JobsB = false;
            ZnanieB = false;
            AchivmentB = false;
            CreatB = false;
            StudioB = false;
            SelectVkladka(0);
            MenuMusic.PlayOneShot(ClosePanel);
        }
        else {
            Knopki.SetBool("Shop", false);
            ShopB = false;
            MenuMusic.PlayOneShot(ClosePanel);
        }
    }
    /// <summary>
    /// Goes back one level: from a sub-page of the open store to its first page, otherwise to the
    /// shop home tab.
    /// </summary>
    public void CloseVkladkiShop() {
        if (CloseVkladka == 1 && CloseVkladkaAvito > 0)
            SelectVkladkaAvito(0);
        else if (CloseVkladka == 2 && CloseVkladkaIvidel > 0)
            SelectVkladkaIvidel(0);
        else
            SelectVkladka(0);
    }
    /// <summary>
    /// Sets each trend image from sv.TrendId, offset by one into TematicSprite: a TrendId of 0
    /// shows sprite 1. TrendId needs at least as many entries as TrendImg.
    /// </summary>
    public void UpdateTrend() {
        for (int i = 0; i < TrendImg.Length; i++)
            TrendImg[i].sprite = ConceptGame.instance.TematicSprite[PlayerSaves.instance.sv.TrendId[i] + 1];
    }
    /// <summary>
    /// Pages 1 and 2 take their address from HttpShopTE row k - 1 and open sub-page 0; 3, 5 and 6
    /// refresh through ShopScript; 4 only changes the address; any other value, 0 included, is the
    /// home page with refreshed trends. CloseVkladka is set first because the sub-page selectors
    /// use it to pick the address row.
    /// </summary>
    public void SelectVkladka(int k) {
        ShopVkladki[CloseVkladka].SetActive(false);
        ShopVkladki[k].SetActive(true);
        CloseVkladka = k;
        if (k == 1) {
            HttpShop.text = HttpShopTE[k - 1][0];
            SelectVkladkaAvito(0);
        } else if (k == 2) {
            HttpShop.text = HttpShopTE[k - 1][0];
            SelectVkladkaIvidel(0);
        } else if (k == 3) {
            HttpShop.text = "https://Litra.rus";
            ShopScript.instance.ViewLitra();
        }else if(k==4) HttpShop.text = "https://Okea.pradise";
        else if (k == 5) {
            HttpShop.text = "https://plati.razrabu";
            ShopScript.instance.UpdateDonate();
        } else if (k == 6) {
            HttpShop.text = "https://codehunter.rus/worker";
            SelectVkladkaCodeHunt(0);
        } else {
            HttpShop.text = "Home page";
            UpdateTrend();
        }
    }
    /// <summary>
    /// k 0 shows the first panel and any other k the second, while the address uses k directly, so
    /// k 3 shows the second panel with the fourth address of row 0. Only valid while CloseVkladka
    /// is 1, with k below 7.
    /// </summary>
    public void SelectVkladkaAvito(int k) {
        if (k == 0) {
            ShopVkladkiAvito[0].SetActive(true);
            ShopVkladkiAvito[1].SetActive(false);
        } else {
            ShopVkladkiAvito[0].SetActive(false);
            ShopVkladkiAvito[1].SetActive(true);
        }
        CloseVkladkaAvito = k;
        ShopScript.instance.View();
        HttpShop.text = HttpShopTE[CloseVkladka - 1][k];
    }
    /// <summary>
    /// Swaps the Codehunt tab and header colour, then refreshes the list through
    /// ShopScript.ViewCode.
    /// </summary>
    public void SelectVkladkaCodeHunt(int k) {
        ShopVkladkiCodehunt[CloseVkladkaCodehunt].SetActive(false);
        ShopVkladkiCodehunt[k].SetActive(true);
        ShopShapkiCodehunt[CloseVkladkaCodehunt].color = ColorShapkiCodehunt[1];
        ShopShapkiCodehunt[k].color = ColorShapkiCodehunt[0];
        CloseVkladkaCodehunt = k;
        ShopScript.instance.ViewCode();
    }
    /// <summary>
    /// Same two-panel scheme as SelectVkladkaAvito but on address row 1, so CloseVkladka must be 2
    /// and k below 3.
    /// </summary>
    public void SelectVkladkaIvidel(int k) {
        if (k == 0) {
            ShopVkladkiIvidel[0].SetActive(true);
            ShopVkladkiIvidel[1].SetActive(false);
        } else {
            ShopVkladkiIvidel[0].SetActive(false);
            ShopVkladkiIvidel[1].SetActive(true);
        }
        CloseVkladkaIvidel = k;
        ShopScript.instance.ViewIvidel();
        HttpShop.text = HttpShopTE[CloseVkladka - 1][k];
    }
#endregion
    #region  Достижения-панель
    /// <summary>
    /// Same toggle pattern; opening re-checks achievements and shows their tabs.
    /// </summary>
    public void AchivmentPanel() {
        if (!AchivmentB) {
            Knopki.SetBool("Shop", false);
            Knopki.SetBool("Znanie", false);
            Knopki.SetBool("Jobs", false);
            Knopki.SetBool("Achivment", true);
            Knopki.SetBool("Creat", false);
            Knopki.SetBool("Studio", false);
            AchivmentB = true;
            JobsB = false;
            ZnanieB = false;
            ShopB = false;
            CreatB = false;
            StudioB = false;
            MenuMusic.PlayOneShot(ClosePanel);
            Achivment.Instance.ChekAch();
            Achivment.Instance.VkladkiAch(true);
        }
        else {
            Knopki.SetBool("Achivment", false);
            AchivmentB = false;
            MenuMusic.PlayOneShot(ClosePanel);
        }
    }
    #endregion
    /// <summary>
    /// Three cases: with no game in creation and no work running it opens the concept panel,
    /// starting Tutors step 1 on first use; with no work and the game at stage 4 it toggles the
    /// creation-end panel; otherwise it does nothing.
    /// </summary>
    public void CreatPanel() {
        if (!PlayerSaves.instance.sv.gameCreatBool && !PlayerSaves.instance.sv.workBool){
            if (!PlayerSaves.instance.sv.tutors[1]) {
                PlayerSaves.instance.SpawnTutors();
                Tutors.instance.StartTutors(1);
            }
            ConceptGame.instance.OpenConceptPanel(true);
        }
        else if (!PlayerSaves.instance.sv.workBool && PlayerSaves.instance.sv.CreatGame.Stage == 4) {
            if (!CreatB) {
                Knopki.SetBool("Shop", false);
                Knopki.SetBool("Znanie", false);
                Knopki.SetBool("Jobs", false);
                Knopki.SetBool("Achivment", false);
                Knopki.SetBool("Creat", true);
                Knopki.SetBool("Studio", false);
                AchivmentB = false;
                JobsB = false;
                ZnanieB = false;
                ShopB = false;
                CreatB = true;
                StudioB = false;
                MenuMusic.PlayOneShot(ClosePanel);
                RelizGameScript.instance.OpenEndCreatGame();
            }
            else {
                Knopki.SetBool("Creat", false);
                CreatB = false;
                MenuMusic.PlayOneShot(ClosePanel);
            }
        }
    }
    public void ChekButtonCreat() {
        // && binds tighter than ||, so the lock is lifted in exactly the two cases where
        // CreatPanel acts.
        if (!PlayerSaves.instance.sv.gameCreatBool && !PlayerSaves.instance.sv.workBool || !PlayerSaves.instance.sv.workBool && PlayerSaves.instance.sv.CreatGame.Stage == 4) Lock.SetActive(false);
        else Lock.SetActive(true);
    }
    #region  Студия-панель
    /// <summary>
    /// Same toggle pattern; opening also resets the shop to page 0 and shows studio tab 0.
    /// </summary>
    public void StudioPanel() {
        if (!StudioB) {
            Knopki.SetBool("Achivment", false);
            Knopki.SetBool("Znanie", false);
            Knopki.SetBool("Jobs", false);
            Knopki.SetBool("Shop", false);
            Knopki.SetBool("Creat", false);
            Knopki.SetBool("Studio", true);
            ShopB = false;
            JobsB = false;
            ZnanieB = false;
            AchivmentB = false;
            CreatB = false;
            StudioB = true;
            SelectVkladka(0);
            MenuMusic.PlayOneShot(ClosePanel);
            SelectVkladkaStudio(0);
        } else {
            Knopki.SetBool("Studio", false);
            StudioB = false;
            MenuMusic.PlayOneShot(ClosePanel);
        }
    }
    /// <summary>
    /// 0 refreshes the studio view; 1 refreshes the engine panel and then closes its sub-panel;
    /// other tabs only switch.
    /// </summary>
    public void SelectVkladkaStudio(int k) {
        StudioVkladki[CloseVkladkaStudio].SetActive(false);
        StudioVkladki[k].SetActive(true);
        StudioShapki[CloseVkladkaStudio].color = ColorShapkiStudio[1];
        StudioShapki[k].color = ColorShapkiStudio[0];
        CloseVkladkaStudio = k;
        if (k == 0) StudioScript.instance.ViewStudioPanel();
        else if(k==1){
            StudioScript.instance.ViewPanelEngien();
            StudioScript.instance.ClosePanelEngien();
        }
    }
#endregion
    #region  Назад кнопка
    /// <summary>
    /// Closes whichever panel is open by calling its own toggle, checked in the order below; with
    /// none open it still calls RoomManager.ChangePosCat. Called from Escape and from the place
    /// switch.
    /// </summary>
    public void BackPanels() {
        if (JobsB) { JobsPanel(); }
        else if (ZnanieB) { ZnaniePanel(); }
        else if (ShopB) { ShopPanel(); }
        else if (AchivmentB) { AchivmentPanel(); }
        else if (CreatB) { CreatPanel(); }
        else if (StudioB) { StudioPanel(); }
        RoomManager.instance.ChangePosCat();
    }
    #endregion
#endregion
#endregion
#region Студии и переезда
    /// <summary>
    /// With a studio owned, it flips isStudio and shows the change panel, applying the switch
    /// halfway through its ChangePanel clip. Otherwise, with at least 650000 money, it sets
    /// delayStudioDelay to -1 and sends a PushSent message of type 2; with less it sends a message
    /// stating the sum needed.
    /// </summary>
    public void ChangePlace() {
        if (PlayerSaves.instance.sv.isStudio) {
            isStudio = !isStudio;
            ChangePanel.SetActive(true);
            StartCoroutine(Invoker(isStudio, ChangePanel.GetComponent<Animation>().GetClip("ChangePanel").length / 2));
        }
        else if (PlayerStats.instance.Data.Money >= new Securelong(650000)) {
            PlayerSaves.instance.sv.delayStudioDelay = -1;
            PushSent.instance.SetNews(2, string.Empty, "Привет "+PlayerSaves.instance.sv.namePlayer+"!\nЯ думаю нам <color=#1A7EA7>пора расширяться</color>, я нашел нам площядку для начала деятельности, как большая студия!\n\nПриятная обстановка, полное спокойствие, хороший район!\n<color=#1A7EA7>Ты согласен подписать договор?</color>", 0, 3, 2.0f, 1);
        }
        else {
            PushSent.instance.SetNews(2, string.Empty, "Тебе нужно иметь на счету <color=#30B454>650000 зеленых</color> и я свяжусь с тобой для дальнейших действий.", 0, 1, 0.0f, 0);
        }
    }
    /// <summary>
    /// True enables the studio canvas and studio-only buttons and gives the apartment canvas and
    /// Znanie buttons the opposite state. BackPanels closes any open panel, and Tutors step 2
    /// starts on the first switch. This wait uses scaled time, unlike the news loops.
    /// </summary>
    IEnumerator Invoker(bool value, float delay) {
        yield return new WaitForSeconds(delay);
        StudioScript.instance.UpdateStudio();
        Studio.enabled = value;
        StudioButton.SetActive(value);
        StudioPanelButton.SetActive(value);
        CHShop.SetActive(value);
        BackPanels();
        if (!PlayerSaves.instance.sv.tutors[2]) {
            PlayerSaves.instance.SpawnTutors();
            Tutors.instance.StartTutors(2);
        }
        StatPanel.SetBool("Studio", value);
        InfPanel.SetBool("Studio", value);
        Apartament.enabled = !value;
        ZnaniaButton.SetActive(!value);
        ZnaniaPanelButton.SetActive(!value);
        ChekButtonStudio();
    }
    /// <summary>
    /// Hides every change panel, then shows the one matching ownership and view; with a studio
    /// owned it also refreshes the level and name labels.
    /// </summary>
    public void ChekButtonStudio() {
        for (int i = 0; i < ParametrChangePanel.Length; i++) ParametrChangePanel[i].SetActive(false);
        if (PlayerSaves.instance.sv.isStudio) {
            if (isStudio) ParametrChangePanel[2].SetActive(true);
            else ParametrChangePanel[1].SetActive(true);
            LVLStudio.text = PlayerSaves.instance.sv.Studio.LVL.ToString();
            for (int i = 0; i < StudioName.Length; i++)
                StudioName[i].text = PlayerSaves.instance.sv.Studio.Name;
        } else {
            ParametrChangePanel[0].SetActive(true);
        }
    }
#endregion
#region Шарики
#region Обнавление
    /// <summary>
    /// Sets the Work bool on the panel animator to state.
    /// </summary>
    public void Animators(bool state) {
        if (state) {
            PanelStatsSharAnim.SetBool("Work", true);
        }
        else {
            PanelStatsSharAnim.SetBool("Work", false);
        }
    }
    /// <summary>
    /// Fills the progress panel for a Frilance job: the IzdatelFrilance name, the contract and time
    /// labels, the time bar and the remaining ball counts, clamped at 0 because they can fall below
    /// zero. The BagBall counter is cleared and hidden.
    /// </summary>
    public void StartWork() {
        Animators(true);
        NameWork.text = LangManager.Instance.lng.IzdatelFrilance[PlayerSaves.instance.sv.selectFrilanceWork.izdatel];
        InfWork.text = LangManager.Instance.lng.contract;
        ScoreBarTE.text = LangManager.Instance.lng.time;
        UpdateParametrPanelShar(true);
        SharPanelTexnol.text = Mathf.Clamp(PlayerSaves.instance.sv.selectFrilanceWork.texnolShar, 0, Int32.MaxValue).ToString();
        SharPanelDisain.text = Mathf.Clamp(PlayerSaves.instance.sv.selectFrilanceWork.disainShar, 0, Int32.MaxValue).ToString();
        SharPanelBag.text = null;
        BagGB.SetActive(false);
        ChekButtonCreat();
    }
    /// <summary>
    /// Fills the progress panel for game creation with the game name, the GetNameShanr and
    /// GetNameTematika names joined by "/", and the three ball totals, with the BagBall counter
    /// shown.
    /// </summary>
    public void StartCreat() {
        Animators(true);
        NameWork.text = PlayerSaves.instance.sv.GameConcept.nameGame;
        InfWork.text = ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.GameConcept.idShanr)+"/"+ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.GameConcept.idTematic);
        UpdateParametrPanelShar(false);
        SharPanelTexnol.text = PlayerSaves.instance.sv.CreatGame.TexnolBall.ToString();
        SharPanelDisain.text = PlayerSaves.instance.sv.CreatGame.DisainBall.ToString();
        SharPanelBag.text = PlayerSaves.instance.sv.CreatGame.BagBall.ToString();
        BagGB.SetActive(true);
        ChekButtonCreat();
    }
    /// <summary>
    /// For a Frilance job the bar is timeWork over allTimeWork. For creation it fills as TimeStage
    /// falls toward 0, and the label picks GameStage[Stage - 1].string3 at StageTimeInt for stages
    /// 1 to 3 (stage 2 reads GameStage[1]), Debug at stage 4 and concept otherwise.
    /// </summary>
    public void UpdateParametrPanelShar(bool isFrillance) {
        if (isFrillance) StatBarTime.fillAmount = PlayerSaves.instance.sv.selectFrilanceWork.timeWork / PlayerSaves.instance.sv.selectFrilanceWork.allTimeWork;
        else {
            StatBarTime.fillAmount = (PlayerSaves.instance.sv.CreatGame.TimeStageAll-PlayerSaves.instance.sv.CreatGame.TimeStage) / PlayerSaves.instance.sv.CreatGame.TimeStageAll;
            ScoreBarTE.text = PlayerSaves.instance.sv.CreatGame.Stage > 0 && PlayerSaves.instance.sv.CreatGame.Stage < 4 ? LangManager.Instance.lng.GameStage[PlayerSaves.instance.sv.CreatGame.Stage - 1].string3[(int)PlayerSaves.instance.sv.CreatGame.StageTimeInt] : PlayerSaves.instance.sv.CreatGame.Stage == 4 ? LangManager.Instance.lng.Debug : LangManager.Instance.lng.concept;
        }
    }
#endregion
#region Действия шариков texnol/disain/bag
    /// <summary>
    /// LVLscore rises by Random.Range(5, 12), which is 5 to 11, plus LVL / 6, so at LVL 14 it gains
    /// 7 to 13; sience gains 0 or 1. The next pooled ball plays, mirrored in the studio pool while
    /// isStudio, showing +2 if isDouble, else +1.
    /// </summary>
    public void PlusTexnol(bool isFrillance, bool isDouble) {
        PlayerSaves.instance.sv.LVLscore += UnityEngine.Random.Range(5, 12) + PlayerSaves.instance.sv.LVL / 6;
        PlayerSaves.instance.sv.sience += UnityEngine.Random.Range(0, 2);
        PlayerStats.instance.UpdateLVL();
        SharikPoolTexnol[NumT].PlayAnim();
        if (isStudio) StudioScript.instance.SharikPoolTexnolGG[NumT].PlayAnim();
        int ball = isDouble ? 2 : 1;
        SharikPoolTexnol[NumT].SetText("+" + ball);
        if (isStudio) StudioScript.instance.SharikPoolTexnolGG[NumT].SetText("+" + ball);
        // For a Frilance job the points count down texnolShar and each ball lowers MGDelay, with
        // the type 4 message sent only when it reaches exactly 0; during creation they add to
        // TexnolBall.
        if (isFrillance) {
            PlayerSaves.instance.sv.selectFrilanceWork.texnolShar -= ball;
            PlayerSaves.instance.sv.selectFrilanceWork.MGDelay--;
            if (PlayerSaves.instance.sv.selectFrilanceWork.MGDelay == 0)
                PushSent.instance.SetNews(4, string.Empty, string.Empty, 0, 0, 2.0f, 0);
        }
        else PlayerSaves.instance.sv.CreatGame.TexnolBall += ball;
        // The panel counter changes only once the ball animation has finished.
        StartCoroutine(PlusTexnoTE(isFrillance, SharikPoolTexnol[NumT].GetAnimLength("TexnolBall")));
        MusicvBalls();
        // Advances the pool index; with six balls, index 5 wraps to 0.
        NumT = NumT == SharikPoolTexnol.Length - 1 ? 0 : NumT + 1;
    }
    /// <summary>
    /// Same steps as PlusTexnol for the design balls, using disainShar and DisainBall.
    /// </summary>
    public void PlusDisain(bool isFrillance, bool isDouble) {
        PlayerSaves.instance.sv.LVLscore += UnityEngine.Random.Range(5, 12) + PlayerSaves.instance.sv.LVL / 6;
        PlayerSaves.instance.sv.sience += UnityEngine.Random.Range(0, 2);
        PlayerStats.instance.UpdateLVL();
        SharikPoolDisain[NumD].PlayAnim();
        if (isStudio) StudioScript.instance.SharikPoolDisainGG[NumD].PlayAnim();
        int ball = isDouble ? 2 : 1;
        SharikPoolDisain[NumD].SetText("+" + ball);
        if (isStudio) StudioScript.instance.SharikPoolDisainGG[NumD].SetText("+" + ball);
        if (isFrillance) {
            PlayerSaves.instance.sv.selectFrilanceWork.disainShar -= ball;
            PlayerSaves.instance.sv.selectFrilanceWork.MGDelay--;
            if (PlayerSaves.instance.sv.selectFrilanceWork.MGDelay == 0)
                PushSent.instance.SetNews(4, string.Empty, string.Empty, 0, 0, 2.0f, 0);
        }
        else PlayerSaves.instance.sv.CreatGame.DisainBall += ball;
        StartCoroutine(PlusDisainTE(isFrillance, SharikPoolDisain[NumD].GetAnimLength("DisainBall")));
        MusicvBalls();
        NumD = NumD == SharikPoolDisain.Length - 1 ? 0 : NumD + 1;
    }
    /// <summary>
    /// Adds one BagBall with its pooled ball and player animation; there is no Frilance path, since
    /// only creation tracks BagBall.
    /// </summary>
    public void PlusBag() {
        SharikPoolBag[NumB].PlayAnim();
        if (isStudio) StudioScript.instance.SharikPoolBagGG[NumB].PlayAnim();
        SharikPoolBag[NumB].SetText("+1");
        if (isStudio) StudioScript.instance.SharikPoolBagGG[NumB].SetText("+1");
        PlayerStats.instance.AnimPlayer();
        PlayerSaves.instance.sv.CreatGame.BagBall += 1;
        StartCoroutine(BagTE(SharikPoolBag[NumB].GetAnimLength("BagBall")));
        MusicvBalls();
        NumB = NumB == SharikPoolBag.Length - 1 ? 0 : NumB + 1;
    }
    public void MinusBag() {
        SharikPoolBag[NumB].PlayAnim();
        if (isStudio) StudioScript.instance.SharikPoolBagGG[NumB].PlayAnim();
        SharikPoolBag[NumB].SetText("-1");
        if (isStudio) StudioScript.instance.SharikPoolBagGG[NumB].SetText("-1");
        PlayerStats.instance.AnimPlayer();
        // Clamped so that removals at 0 leave 0, though the "-1" ball still plays.
        PlayerSaves.instance.sv.CreatGame.BagBall = Mathf.Clamp(PlayerSaves.instance.sv.CreatGame.BagBall - 1, 0, Int32.MaxValue);
        StartCoroutine(BagTE(SharikPoolBag[NumB].GetAnimLength("BagBall")));
        MusicvBalls();
        NumB = NumB == SharikPoolBag.Length - 1 ? 0 : NumB + 1;
    }

#endregion
#region Действия таймеры
    /// <summary>
    /// Waits out the ball animation, pulses the panel ball, then reads the value current at that
    /// moment, so overlapping calls all show the latest total. Frilance counts are clamped at 0 for
    /// display.
    /// </summary>
    public IEnumerator PlusTexnoTE(bool isFrillance,float delay) {
        yield return new WaitForSeconds(delay);
        TexnolBallStats.SetTrigger("Ball");
        if (isFrillance)
            SharPanelTexnol.text = Mathf.Clamp(PlayerSaves.instance.sv.selectFrilanceWork.texnolShar, 0, Int32.MaxValue).ToString();
        else SharPanelTexnol.text = PlayerSaves.instance.sv.CreatGame.TexnolBall.ToString();
    }
    /// <summary>
    /// The design counterpart of PlusTexnoTE.
    /// </summary>
    public IEnumerator PlusDisainTE(bool isFrillance, float delay) {
        yield return new WaitForSeconds(delay);
        DisainBallStats.SetTrigger("Ball");
        if (isFrillance)
            SharPanelDisain.text = Mathf.Clamp(PlayerSaves.instance.sv.selectFrilanceWork.disainShar, 0, Int32.MaxValue).ToString();
        else SharPanelDisain.text = PlayerSaves.instance.sv.CreatGame.DisainBall.ToString();
    }
    /// <summary>
    /// The BagBall counterpart, with no Frilance branch.
    /// </summary>
    public IEnumerator BagTE(float delay) {
        yield return new WaitForSeconds(delay);
        BagBallStats.SetTrigger("Ball");
        SharPanelBag.text = PlayerSaves.instance.sv.CreatGame.BagBall.ToString();
    }
#endregion
#endregion
}
