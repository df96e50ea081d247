/*
 * Runs the game's start menu. Start reads the saved language and the local save, stored as JSON in
 * PlayerPrefs, to choose between the new-game and continue panels. It then signs in to
 * GoogleOnline, interactively if the save has no player name and silently otherwise. It also
 * subscribes to RemoteSettings so an update notice and a rotating news panel can appear.
 * SaveGameUpdate parses a cloud save into googleSave for display, and SelectSave copies it into
 * PlayerPrefs and reloads scene 0, so Start reads it as the local save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenu : MonoBehaviour {
    public static StartMenu Instance { get; set; }

    /// <summary>
    /// Stays a fresh Save when nothing is stored; a null namePlayer on it is taken throughout as
    /// having no local player.
    /// </summary>
    Save sv = new Save();

    /// <summary>
    /// Filled only by SaveGameUpdate with index 0; SelectSave writes whatever it holds.
    /// </summary>
    Save googleSave;

    public AudioSource audio;

    [Header("Панели сохранений")]
    public GameObject newGame;
    public GameObject conGame;
    
    public Text statusTE;

    [Header("Новости")]
    string verLocal;
    public GameObject updateGame;

    public Text newsTE;
    public GameObject[] newsImg;
    /// <summary>
    /// Each news entry is text ending in one digit that indexes newsImg; poolInd keeps that digit
    /// and tempNews is the entry on screen.
    /// </summary>
    string[] newsPoolTE = new string[3];
    int[] poolInd = new int[3];
    int colNews;
    int tempNews;

    [Header("Настройки")]
    public GameObject[] Panels;
    public GameObject[] SaveLocalPanels;
    public Text Url;
    public GameObject SurePanel;

    [Header("Инф. игрока")]
    public Text[] NamePlayer;
    public Text[] StudioName;
    public Image[] Avatar;
    public Sprite[] AvatarSprite;
    public Text VersionTE;

    [Header("Google Save")]
    public Text NamePlayerGoogle;
    public Text StudioNameGoogle;
    public Image AvatarGoogle;

    public GameObject[] PanelGoogleSave;
    public Text PanelGoogleSaveTrue;
    public GameObject PanelGoogleSaveTrueBttn;
    public GameObject RewriteGoogleSave;

    [Header("Язык")]
    public Text langBttnTE;

    string[] nameLang = { "Русский", "English (<color=#D10000>Alpha</color>)" };
    /// <summary>
    /// One-based, so entry i of langArray is stored as i + 1; if no stored language matches, it
    /// stays 1 and the button text is left as it is.
    /// </summary>
    int langIndex = 1;
    string[] langArray = { "ru_RU", "en_US" };

    void Awake() {
        Instance = this;
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        // The key is deleted before RemoveSave so the reloaded scene does not wipe the save again.
        if (PlayerPrefs.HasKey("VersionGame")) {
            PlayerPrefs.DeleteKey("VersionGame");
            RemoveSave();
        }

        for (int i = 0; i < langArray.Length; i++) {
            if (PlayerPrefs.GetString("Language") == langArray[i]) {
                langIndex = i + 1;
                langBttnTE.text = nameLang[i];
                break;
            }
        }

        VersionTE.text = "Ver. " + Application.version;

        if (!PlayerPrefs.HasKey("SavesGame")) {       
            statusTE.text = LangManager.Instance.lng.NewGame;

            newGame.SetActive(true);
            conGame.SetActive(false);
        }
        else
        {
            sv = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SavesGame"));

            // A save whose first tutorial flag is false is discarded, sv is emptied as on a first
            // start, and Start re-runs once without the key to show the new-game panel.
            if (!sv.tutors[0]) {
                PlayerPrefs.DeleteKey("SavesGame");
                sv = new Save();
                Start();
                return;
            }

            newGame.SetActive(false);
            conGame.SetActive(true);

            statusTE.text = LangManager.Instance.lng.Next;

            UpdateInform();
        }

        // With no local player, sign-in is interactive; otherwise it is silent.
        if (sv.namePlayer == null) GoogleOnline.Instance.SignInAndStartMPGame();
        else GoogleOnline.Instance.TrySilentSignIn();

        verLocal = Application.version;

        // The handler is attached only if the key is already among the cached remote settings.
        if (RemoteSettings.HasKey("VarGameUpdate")) 
            RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(HandleRemoteUpdate);
    }

    void HandleRemoteUpdate() {

        // Any mismatch shows the update panel, older remote versions included.
        if(verLocal != RemoteSettings.GetString("VarGameUpdate"))IsUpdate(true);

        colNews = RemoteSettings.GetInt("GameNewsCol");
        for (int i = 0; i < colNews; i++) {
            newsPoolTE[i] = RemoteSettings.GetString("GameNews" + (i + 1));
            // The last character is parsed as the image index; for example, "Sale today3" gives
            // poolInd 3, and NewsSlider shows "Sale today".
            poolInd[i] = Int32.Parse(newsPoolTE[i].Substring(newsPoolTE[i].Length - 1));
        }

        // With colNews of 0 there is no news to turn.
        tempNews = UnityEngine.Random.Range(0, colNews);
        if (colNews > 0) StartCoroutine("NewsSlider");
    }

    // Updated is static: a menu that is gone must not stay subscribed.
    void OnDestroy() {
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }

    /// <summary>
    /// Runs for the life of the menu. Each pass hides every image, shows the current entry's image
    /// and text, and waits 7 real seconds, unaffected by timeScale. It then wraps; with colNews 3,
    /// tempNews goes 1, 2, 0, 1.
    /// </summary>
    IEnumerator NewsSlider() {
        while (true) {

            for (int i = 0; i < newsImg.Length; i++) newsImg[i].SetActive(false);

            newsImg[poolInd[tempNews]].SetActive(true);
            newsTE.text = newsPoolTE[tempNews].Remove(newsPoolTE[tempNews].Length - 1);

            yield return new WaitForSecondsRealtime(7);

            if (tempNews < colNews - 1) tempNews++;
            else tempNews = 0;
        }
    }

    public void IsUpdate(bool value) {
        updateGame.SetActive(value);
    }

    /// <summary>
    /// Unknown keys open nothing.
    /// </summary>
    public void UrlTranslate(string Url) {
        switch(Url) {
            case "Vk":
                Application.OpenURL("https://vk.com/galriviogames");
                break;
            case "Google":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.galrivio.devtycoon2");
                break;
        }
    }

    public void StartGames() {
        GetComponent<Animation>().Play("StartMenuGameAnim");
        audio.Stop();
        // The scene load waits the clip's length so the exit animation plays out first.
        Invoke("StartInvoke", GetComponent<Animation>().GetClip("StartMenuGameAnim").length);
    }

    void StartInvoke() {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Indexes Avatar and StudioName with NamePlayer's indices, so both arrays need at least as
    /// many entries.
    /// </summary>
    void UpdateInform() {

        for (int i = 0; i < NamePlayer.Length; i++) {
            Avatar[i].sprite = AvatarSprite[sv.avatarId];
            NamePlayer[i].text = sv.namePlayer;
            StudioName[i].text = (sv.isStudio) ? sv.Studio.Name : "Фрилансер";
        }
    }

    /// <summary>
    /// True shows the settings panel, Panels[1], plays its animation and calls OpenSave(false);
    /// false shows Panels[0]. Either way, the local-save panels follow the first tutorial flag.
    /// </summary>
    public void Setting(bool State) {
        Panels[0].SetActive(!State);
        Panels[1].SetActive(State);
        if (State) {
            Url.text = "https://www.startmenu.game/s";
            GetComponent<Animation>().Play("StartMenuAnim");
            GoogleOnline.Instance.OpenSave(false);
        }
        else {
            Url.text = "https://www.startmenu.game/";
        }
        SaveLocalPanels[0].SetActive(sv.tutors[0]);
        SaveLocalPanels[1].SetActive(!sv.tutors[0]);
    }

    public void SureSetting(bool State)
    {
        SurePanel.SetActive(State);
    }

    /// <summary>
    /// After the reload, Start finds no SavesGame and shows the new-game panel.
    /// </summary>
    public void RemoveSave() {
        PlayerPrefs.DeleteKey("SavesGame");
        SceneManager.LoadScene(0);
    }

    void UpdateGoogleInf() {
        NamePlayerGoogle.text = googleSave.namePlayer;
        StudioNameGoogle.text = (googleSave.isStudio) ? googleSave.Studio.Name : "Фрилансер";
        AvatarGoogle.sprite = AvatarSprite[googleSave.avatarId];
    }

    /// <summary>
    /// i picks the one PanelGoogleSave entry to show. Index 0 parses and displays a save, index 1
    /// sets the message and button from whether a local player exists, and other indices only
    /// switch panels.
    /// </summary>
    public void SaveGameUpdate(int i, string save) {
        for (int x = 0; x < PanelGoogleSave.Length; x++) 
            PanelGoogleSave[x].SetActive(false);

        PanelGoogleSave[i].SetActive(true);

        if (i == 0) {
            googleSave = JsonUtility.FromJson<Save>(save);

            UpdateGoogleInf();

            // Overwriting is offered only when a local player exists.
            if (sv.namePlayer == null) RewriteGoogleSave.SetActive(false);
            else RewriteGoogleSave.SetActive(true);

        }
        else if (i == 1) {
            if(sv.namePlayer == null) {
                PanelGoogleSaveTrueBttn.SetActive(false);
                PanelGoogleSaveTrue.text = "Создай свою историю в главном меню!";
            }
            else {
                PanelGoogleSaveTrue.text = "Сохраняй свою историю в облаке и загружай из него на любое устройство!";
                PanelGoogleSaveTrueBttn.SetActive(true);
            }
        }
    }

    public void UpdateSave() {
        GoogleOnline.Instance.OpenSave(true);
        // Panel 0 then shows the local save, which also becomes googleSave.
        SaveGameUpdate(0, PlayerPrefs.GetString("SavesGame"));
    }
    public void SelectSave() {
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(googleSave));
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Steps langIndex past Length back to 1, stores the code and reloads texts through
    /// LangManager.
    /// </summary>
    public void SwitchBttn() {

        if (langIndex != langArray.Length) langIndex++;
        else langIndex = 1;
        
        PlayerPrefs.SetString("Language", langArray[langIndex - 1]);

        langBttnTE.text = nameLang[langIndex-1];
        LangManager.Instance.LangLoad();
    }
}
