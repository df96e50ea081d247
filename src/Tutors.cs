/*
 * Runs three step-by-step tutorials, for game start, game creation and the studio. Each is a list
 * of ObjTutor stages whose panels are revealed one per button press. StartTutors shows a tutorial
 * and pauses the clock. The matching NextPage method walks idGamePanels and idGameObg, updating
 * the progress dots and stage title. After the last stage, EndTutors applies that tutorial's
 * effects to the save and destroys this object; the two indexes are shared by all three tutorials,
 * so one instance serves one tutorial run.
 */
using UnityEngine;
using UnityEngine.UI;



public class Tutors : MonoBehaviour
{
    public static Tutors instance { get; set; }

    /// <summary>
    /// Indexed by tutorial id: 0 start, 1 creation, 2 studio.
    /// </summary>
    public GameObject[] TutorArray;
    /// <summary>
    /// Current stage in the active tutorial's list.
    /// </summary>
    private int idGamePanels;
    /// <summary>
    /// Number of panels already revealed in the current stage, which is also the index of the next
    /// panel to show.
    /// </summary>
    private int idGameObg;

    [Header("_Start")]
    public ObjTutor[] ListGameStart;
    private string NamePlayer;
    /// <summary>
    /// -1 means no avatar has been chosen, which blocks leaving the first start stage.
    /// </summary>
    private int idAvatar = -1;
    public Image StartAvatar;
    public Image[] Avatar;
    /// <summary>
    /// Index 0 colours unselected avatars, index 1 the chosen one.
    /// </summary>
    public Color[] AvataCol = new Color[2];
    public Text StageTE;
    public Image[] BallsShapka;
    public Sprite BallsSprite;

    [Header("_Creat")]
    public ObjTutor[] ListCreat;
    public Text CreatStageTE;
    public Image[] CreatBallsShapka;

    [Header("_Studio")]
    public ObjTutor[] ListStudio;
    private string NameStudio;
    public Text NamePlayerStudio;
    public Image AvatarplayerStudio;
    public Text StudioStageTE;
    public Image[] StudioBallsShapka;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Each case opens the stage at idGamePanels, which is 0 for a fresh instance, and stops the
    /// clock until the tutorial's preset unpauses it.
    /// </summary>
    public void StartTutors(int id)
    {
        TutorArray[id].SetActive(true);
        switch (id)
        {
            case 0:
                Times.instance.PauseAllGame(true);
                ListGameStart[idGamePanels].GlavObj.SetActive(true);
                UpdateStage();
                break;
            case 1:
                Times.instance.PauseAllGame(true);
                ListCreat[idGamePanels].GlavObj.SetActive(true);
                UpdateStageCreat();
                break;
            case 2://Studio
                Times.instance.PauseAllGame(true);
                ListStudio[idGamePanels].GlavObj.SetActive(true);
                // The studio tutorial shows the player name and avatar already held in the save.
                NamePlayerStudio.text = PlayerSaves.instance.sv.namePlayer;
                AvatarplayerStudio.sprite = PlayerStats.instance.SpriteAvatar[PlayerSaves.instance.sv.avatarId];
                UpdateStageStudio();
                break;
        }
    }
    public void EndTutors(int id)
    {


        TutorArray[id].SetActive(false);
        switch (id)
        {
            case 0:
                StartPreset();
                // Destroy removes this whole GameObject, so the component cannot run another
                // tutorial; the preset runs first while the object is still alive.
                Destroy(gameObject);
                break;
            case 1:
                CreatPreset();
                Destroy(gameObject);
                break;

            case 2:
                StudioPreset();
                Destroy(gameObject);
                break;
        }

    }

    #region Preset


    public void StartPreset()
    {
        // The save is reset before anything else; then the clock is unpaused and started, and the
        // starting money, greeting and bank message follow.
        PlayerSaves.instance.sv.Default();
        PlayerSaves.instance.SortirovkaTematika();
        PlayerSaves.instance.sv.tutors[0] = true;
        Times.instance.PauseAllGame(false);

        //Старт Времени
        Times.instance.StartTime_GameOn();
        PlayerStats.instance.Start_PlayerStats();

        //Что то появилось Frilans
        Frilance.instance.UpdateFrilance();
        ConceptGame.instance.UpdateProcPlatform();

        PushSent.instance.SetNews(2, string.Empty, "Привет, <size=18>" + PlayerSaves.instance.sv.namePlayer + "</size>, рад <color=#1A7EA7>знакомству</color>!\nНадеюсь мы добьемся успеха, а для начала, <color=#1A7EA7>вот тебе немного капитала</color>!\n\nУдачи!", 0, 1, 3, 0);
        // ChangeMoney with false is paired here with a +10000 bank message.
        PlayerStats.instance.ChangeMoney(false, new Securelong(10000L));
        PushSent.instance.SetSMS("Банк", "Зачисление на карту", $"<color=#30B454>+{10000.ToString()}</color>", 0);
    }

    public void CreatPreset()
    {
        PlayerSaves.instance.sv.tutors[1] = true;
        Times.instance.PauseAllGame(false);
    }

    public void StudioPreset()
    {
        PlayerSaves.instance.sv.tutors[2] = true;
        PlayerSaves.instance.sv.isStudio = true;
        // The same 650000 that DayUpdate requires before offering the studio, passed with the
        // opposite flag from the 10000 credit at game start.
        PlayerStats.instance.ChangeMoney(true, new Securelong(650000L));
        PlayerSaves.instance.sv.Studio.Name = NameStudio;
        // Puts the first worker payment 31 days away, matching the countdown in DayUpdate.
        PlayerSaves.instance.sv.Studio.delayCoastMoney = 30;
        // Achievement 20 is checked only while it is still locked; a studio name equal to a fixed
        // name, ignoring case, sets its value to 1 before ChekAch runs.
        if (!PlayerSaves.instance.sv.unlockAchivment[20].State)
        {
            if (string.Compare(PlayerSaves.instance.sv.Studio.Name, "GalriVio Games", true) == 0)
            {
                PlayerSaves.instance.sv.unlockAchivment[20].Vaule = 1;
            }
            Achivment.Instance.ChekAch();
        }
        MenuManager.instance.ChekButtonStudio();
        Times.instance.PauseAllGame(false);
        ShopScript.instance.PlusCard(true, 0, 1);
    }
    #endregion

    private void UpdateStage()
    {
        // Only the current stage's dot changes and earlier ones keep BallsSprite, so the filled
        // dots build up; BallsShapka and StartTutorStage need an entry for every stage.
        BallsShapka[idGamePanels].sprite = BallsSprite;
        StageTE.text = LangManager.Instance.lng.StartTutorStage[idGamePanels];
    }

    #region TutorStart
    public void NextPage_Start()
    {
        // Stage 0 waits for an avatar and stage 1 for a non-empty name; until then a press does
        // nothing. An accepted press on either stage restarts idGameObg at 0, so with an empty
        // Panels array the stage is left on that same press.
        if (idGamePanels == 0 && idAvatar != -1)
        {
            PlayerSaves.instance.sv.avatarId = idAvatar;
            StartAvatar.sprite = PlayerStats.instance.SpriteAvatar[idAvatar];
            idGameObg = 0;
        }
        else
        {
            if (idGamePanels == 1 && NamePlayer != null && NamePlayer != string.Empty)
            {
                PlayerSaves.instance.sv.namePlayer = NamePlayer;
                idGameObg = 0;
            }
            else if (idGamePanels <= 1) return;
        }
        // After the last panel is shown, the next press closes the stage; with two panels, presses
        // show panel 0, then panel 1, and the third moves on. Passing the final stage ends the
        // tutorial.
        if (idGameObg == ListGameStart[idGamePanels].Panels.Length)
        {
            ListGameStart[idGamePanels].GlavObj.SetActive(false);
            idGamePanels++;
            idGameObg = 0;
            if (idGamePanels == ListGameStart.Length)
            {
                EndTutors(0);
                return;
            }
            UpdateStage();
        }
        else
        {
            ListGameStart[idGamePanels].Panels[idGameObg].SetActive(true);
            idGameObg++;
        }
        // idGameObg is 0 here only right after moving to a new stage, so this opens that stage's
        // main object.
        if (idGameObg == 0)
        {
            ListGameStart[idGamePanels].GlavObj.SetActive(true);
        }
    }
    public void PressNamePlayer(string Name)
    {
        NamePlayer = Name;
    }

    private void UpdateAvatarPanel()
    {
        for (int i = 0; i < Avatar.Length; i++)
        {
            Avatar[i].color = AvataCol[0];
        }
        // idAvatar must be a valid index into Avatar.
        Avatar[idAvatar].color = AvataCol[1];
    }
    public void PressAvatar(int id)
    {
        idAvatar = id;
        UpdateAvatarPanel();
    }
    #endregion
    #region CreatTutor
    public void NextPage_Creat()
    {
        // Same stage-and-panel walk as the start tutorial, without any input gate.
        if (idGameObg == ListCreat[idGamePanels].Panels.Length)
        {
            ListCreat[idGamePanels].GlavObj.SetActive(false);
            idGamePanels++;
            idGameObg = 0;
            if (idGamePanels == ListCreat.Length)
            {
                EndTutors(1);
                return;
            }
            UpdateStageCreat();
        }
        else
        {
            ListCreat[idGamePanels].Panels[idGameObg].SetActive(true);
            idGameObg++;
        }
        if (idGameObg == 0)
        {
            ListCreat[idGamePanels].GlavObj.SetActive(true);
        }
    }
    private void UpdateStageCreat()
    {
        CreatBallsShapka[idGamePanels].sprite = BallsSprite;
        CreatStageTE.text = LangManager.Instance.lng.CreatTutorStage[idGamePanels];
    }
    #endregion
    #region StudioTutor
    public void PressNameStudio(string Name)
    {
        NameStudio = Name;
    }

    public void NextPage_Studio()
    {
        // Stage 0 waits for a non-empty studio name, which is written to the save only in
        // StudioPreset.
        if (idGamePanels == 0 && NameStudio != null && NameStudio != string.Empty)
        {
            idGameObg = 0;
        }
        else if (idGamePanels <= 0) return;

        if (idGameObg == ListStudio[idGamePanels].Panels.Length)
        {
            ListStudio[idGamePanels].GlavObj.SetActive(false);
            idGamePanels++;
            idGameObg = 0;
            if (idGamePanels == ListStudio.Length)
            {
                EndTutors(2);
                return;
            }
            UpdateStageStudio();
        }
        else
        {
            ListStudio[idGamePanels].Panels[idGameObg].SetActive(true);
            idGameObg++;
        }
        if (idGameObg == 0)
        {
            ListStudio[idGamePanels].GlavObj.SetActive(true);
        }
    }
    private void UpdateStageStudio()
    {
        StudioBallsShapka[idGamePanels].sprite = BallsSprite;
        StudioStageTE.text = LangManager.Instance.lng.StudioTutorStage[idGamePanels];
    }
    #endregion






}
/// <summary>
/// One tutorial stage: GlavObj stays active for the whole stage while Panels are switched on one by
/// one.
/// </summary>
[System.Serializable]
public class ObjTutor
{
    public GameObject GlavObj;
    public GameObject[] Panels;
}
