/*
 * Runs a three-stage game-creation flow. On load, StartGameCreatOnStart reopens whichever window
 * the saved stage calls for. FirstBalls and CreatFirstBalls handle the opening countdown, and
 * EndStage moves stage 1 to 2 to 3, with EndCreat finishing at stage 4. Each stage window pauses
 * the game and shows three effort sliders, an optional worker page and a list of purchasable
 * functions, and NextPage walks these pages until StageClose turns them into saved timings,
 * coefficient, technical level and money. Persistent progress lives in
 * PlayerSaves.instance.sv.CreatGame; moneyStage, slider values, FuncArray and localEnergiStage are
 * scratch state for the open window only.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiniIndi : MonoBehaviour
{
    [Header("Стадии")]
 public GameObject StageParent; //Родительская папка
 /// <summary>
 /// Page 0 holds the sliders, page 1 the function list and page 2 the worker assignment; NextPage
 /// indexes them directly, so at least three entries are needed when idGamesize is 3.
 /// </summary>
 public GameObject[] StagePanel;
 [Header("Информация стадии")]
 public Text InfStage;
    /// <summary>
    /// Filled with the same localized strings as ParametrTE_3, index by index, so both arrays must
    /// be at least as long as ParametrTE.
    /// </summary>
    public Text[] ParametrTE;
    public Text[] ParametrTE_3;
    public int[,] GameKoefTexnol = new int[,]
    { //БЕЗ ДВИЖКА (Ведет себя лучше)
        {80,20,20},//Дизайн
        {10,60,80},//Графика
        {40,50,40},//Геймплей
    };
    /// <summary>
    /// First index is idShanr, so six genre blocks mean idShanr must be 0 to 5; inside each block
    /// the row is Stage - 1 and the column is the slider that won in StageClose (0, 1 or 2).
    /// </summary>
    float[][,] GameKoefPolzun = new float[][,]{
        new float[,]{  //FPS (сдвиги полосок)
            {0.15f,0.05f,-0.2f},
            {-0.2f,0.05f,0.15f},
            {-0.2f,0.15f,0.05f},
        },
         new float[,]{  //RPG (сдвиги полосок)
            {-0.2f,0.05f,0.15f},
            {0.15f,0.05f,-0.2f},
            {0.15f,0.05f,-0.2f},
        },
            new float[,]{  //остальные (сдвиги полосок)
            {-0.2f,0.05f,0.15f},
            {0.15f,0.05f,-0.2f},
            {0.15f,0.05f,-0.2f},
        },
       new float[,]{  //Головоломки (сдвиги полосок)
            {0.05f,0.15f,-0.2f},
            {-0.2f,0.05f,0.15f},
            {-0.2f,0.15f,0.05f},
        },
       new float[,]{   //Платформеры (сдвиги полосок)
            {0.05f,0.15f,-0.2f},
            {-0.2f,0.15f,0.05f},
            {-0.2f,0.15f,0.05f},
        },
          new float[,]{  //Приключения (сдвиги полосок)
            {-0.2f,0.15f,0.05f},
            {0.05f,0.15f,-0.2f},
            {-0.2f,0.15f,0.05f},
        },
    };
    /// <summary>
    /// The slider values persist between stages because no stage setup resets them, so a new stage
    /// window opens with the previous split.
    /// </summary>
    float ProcValue1 = 100; //Значение полоски 1
    float ProcValue2 = 100; //Значение полоски 2
    float ProcValue3 = 100; //Значение полоски 3
    /// <summary>
    /// Percent shares of the three sliders, written by ChekProcent and read by StageClose for the
    /// coefficient and the timings.
    /// </summary>
    float Proc1, Proc2, Proc3;
    [Header("Деньги Стадии")]
    public Text MoneyTEStage;
    /// <summary>
    /// Amount charged when the stage closes: starts at the stage base cost and rises or falls as
    /// functions are toggled.
    /// </summary>
    int moneyStage;
    float PointAll; //Сумма очков 
      public Image Procimg1;
    public Image Procimg2;

  
    /// <summary>
    /// Row is Stage - 1 and column is the worker panel index; true means energy is scored from the
    /// worker's design share, false from the technology share (see UpdatekWorkerEnergi).
    /// </summary>
    bool[][] ColTrueCH =
        new bool[][]{//Конечные очки ПОЛОСОК
            new bool[]{ true,false,false},//Графика (дизайн)
            new bool[]{ false,true,true},//Сценарий (технология)
            new bool[]{ false,true,false},//Геймплей (технология)
    };
    /// <summary>
    /// Per-worker energy added during the open window, indexed by worker slot; it is folded into
    /// WorkerEnergiStage and zeroed in StageClose, so Worker must not exceed eight entries.
    /// </summary>
    int[] localEnergiStage = new int[8];


    public GameObject[] Worker;
    public Image PanelWorker;
    public Color[] PanelWorkerCol;
    /// <summary>
    /// Which of the three worker panels (StagePanel[2] tabs) is being edited; SelectWorker and
    /// ViewWorkerStage use it as the column of StageIdWorker.
    /// </summary>
    int idPanel = 0;
    public Transform ParentFunction;
    public GameObject PrefabFunction;
    public Sprite[] isSelect;
    /// <summary>
    /// One slot per function index, so an engine function array longer than 13 would index past the
    /// pool in ViewFunctionStage.
    /// </summary>
    GameObject[] PoolFunction = new GameObject[13];
    /// <summary>
    /// Selection flags for the current stage's functions, rebuilt empty each time ViewFunctionStage
    /// runs.
    /// </summary>
    bool[] FuncArray;

    [Header("Конец создания инди")]
    public GameObject EndCreatPanel;

    #region NewGame
    /// <summary>
    /// Restores the UI after loading: a stage whose timer has run out (TimeStage &lt;= 0) needs its
    /// setup window or the final panel reopened, while a running timer only needs PlayerStats.Stage
    /// set back to true.
    /// </summary>
    public void StartGameCreatOnStart()
    {
        if (PlayerSaves.instance.sv.CreatGame.TimeStage <= 0)
        {
            if (PlayerSaves.instance.sv.CreatGame.Stage == 0)
            {
                FirstBalls();
            }
            else if (PlayerSaves.instance.sv.CreatGame.Stage == 1)
            {
                Stage1();
            }
            else if (PlayerSaves.instance.sv.CreatGame.Stage == 2)
            {
                Stage2();
            }
            else if (PlayerSaves.instance.sv.CreatGame.Stage == 3)
            {
                Stage3();
            }
            else if (PlayerSaves.instance.sv.CreatGame.Stage == 4)
            {
                // Stage 4 is the value EndCreat writes, so a finished game reopens straight onto
                // the end panel.
                EndCreatPanel.SetActive(true);
                MenuManager.instance.ChekButtonCreat();
            }
        }
        else
        {
            PlayerStats.instance.Stage = true;
        }
        MenuManager.instance.StartCreat();
    }
    /// <summary>
    /// Starts the opening countdown at 4 and checks three hidden achievements against the concept's
    /// title, genre and theme.
    /// </summary>
    public void FirstBalls()
    {
        MenuManager.instance.StartCreat();
        PlayerSaves.instance.sv.CreatGame.DelayTime = 4;
        // ChekAch runs whenever the achievement is still locked, whether or not this concept
        // matched.
        if (!PlayerSaves.instance.sv.unlockAchivment[17].State)
        {
            // string.Compare with ignoreCase true makes the title match case-insensitive, so any
            // casing of the fixed title qualifies.
            if (string.Compare(PlayerSaves.instance.sv.GameConcept.nameGame, "DevTycoon", true) == 0) //игра (Дев)
            {
                if (PlayerSaves.instance.sv.GameConcept.idShanr == 3)//Головоломки
                {
                    if (PlayerSaves.instance.sv.GameConcept.idTematic == 10)//Головоломки
                    {
                        PlayerSaves.instance.sv.unlockAchivment[17].Vaule = 1;
                        // Besides the achievement, this one unlocks the extra radio channel flag
                        // and sends an in-game news message about it.
                        PlayerSaves.instance.sv.songDT = true;
                        PushSent.instance.SetNews(2, "", "<size=18>" + PlayerSaves.instance.sv.namePlayer + "!</size>\nМне тут позвонили <color=#1A7EA7>GalriVio Games</color> и сообщили <color=#1A7EA7>радиоволну с песнями из DevTycoon</color>\n\nЗайди в <color=#1A7EA7>настройки</color> и там будет смена радиоволны, <color=#1A7EA7>настольгия</color>!", 0, 1, 2, 0);
                    }
                }
            }
            Achivment.Instance.ChekAch();
        }
        if (!PlayerSaves.instance.sv.unlockAchivment[18].State)
        {
            if (string.Compare(PlayerSaves.instance.sv.GameConcept.nameGame, "DevTycoon 2", true) == 0) //игра (Дев 2)
            {
                if (PlayerSaves.instance.sv.GameConcept.idShanr == 3)//Головоломки
                {
                    if (PlayerSaves.instance.sv.GameConcept.idTematic == 10)//Головоломки
                    {
                        PlayerSaves.instance.sv.unlockAchivment[18].Vaule = 1;
                    }
                }
            }
            Achivment.Instance.ChekAch();
        }
        if (!PlayerSaves.instance.sv.unlockAchivment[19].State)
        {
            if (string.Compare(PlayerSaves.instance.sv.GameConcept.nameGame, "Half-Life 3", true) == 0)
            {
                if (PlayerSaves.instance.sv.GameConcept.idShanr == 0)//FPS
                {
                    if (PlayerSaves.instance.sv.GameConcept.idTematic == 40)//Хоррор
                    {
                        PlayerSaves.instance.sv.unlockAchivment[19].Vaule = 1;
                    }
                }
            }
            Achivment.Instance.ChekAch();
        }
    }
    /// <summary>
    /// Driven by the DelayTime countdown: during stage 0 the ticks at 3 and 2 may give a random
    /// bonus and 0 opens stage 1, while in any later stage reaching 0 ends creation.
    /// </summary>
    public void CreatFirstBalls()
    {
        if (PlayerSaves.instance.sv.CreatGame.Stage == 0)
        {
            if (PlayerSaves.instance.sv.CreatGame.DelayTime == 3)
            {
                // The integer overload returns 0 to 999, stored as float. Values 0–400 (401 of
                // 1000) give technology, 401–800 give design, 801–900 call PlusBag and 901–999
                // give nothing.
                float it = Random.Range(0, 1000);
                if (it <= 400)
                {
                    MenuManager.instance.PlusTexnol(false, false);
                }
                else if (it > 400 && it <= 800)
                {
                    MenuManager.instance.PlusDisain(false, false);
                }
                else if (it > 800 && it <= 900)
                {
                    MenuManager.instance.PlusBag();
                }
            }
            else if (PlayerSaves.instance.sv.CreatGame.DelayTime == 2)
            {
                float it = Random.Range(0, 1000);
                if (it <= 400)
                {
                    MenuManager.instance.PlusTexnol(false, false);
                }
                else if (it > 400 && it <= 800)
                {
                    MenuManager.instance.PlusDisain(false, false);
                }
                else if (it > 800 && it <= 900)
                {
                    MenuManager.instance.PlusBag();
                }
            }
            else if (PlayerSaves.instance.sv.CreatGame.DelayTime == 0)
            {
                // Clearing the Stage flag before Stage1 keeps the stage timer idle while the setup
                // window is open.
                PlayerStats.instance.Stage = false;
                PlayerSaves.instance.sv.CreatGame.Stage = 1;
                Stage1();
            }
        }
        else if (PlayerSaves.instance.sv.CreatGame.DelayTime == 0)
        {
            // Reached after EndStage sets DelayTime to 2 at the end of stage 3, once the countdown
            // hits 0.
            EndCreat();
        }
    }
    #endregion
    /// <summary>
    /// Set in Awake, so every other script reaches this component through MiniIndi.instance; the
    /// last instance to wake wins.
    /// </summary>
    public static MiniIndi instance { get; set; }
    void Awake()
    {
        instance = this;
    }
   
    #region MonyGame
    /// <summary>
    /// Moves StageTimeInt to the next of the three work segments once the current segment's time in
    /// StageTime is used up, stopping at 2. Stage must be 1 to 3 because it indexes row Stage - 1.
    /// </summary>
    public void ChekTimeStage()
    {
        if(PlayerSaves.instance.sv.CreatGame.StageTime[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt] <= 0)
        {
            if(PlayerSaves.instance.sv.CreatGame.StageTimeInt < 2)
            {
                PlayerSaves.instance.sv.CreatGame.StageTimeInt++;
            }
        }
    }
    /// <summary>
    /// Called when a stage's work is done: clears the Stage flag, bumps the saved stage and opens
    /// the next setup window, or after stage 3 restarts DelayTime at 2 so CreatFirstBalls ends the
    /// game when it reaches 0.
    /// </summary>
    public void EndStage()
    {
        PlayerStats.instance.Stage = false;
        if (PlayerSaves.instance.sv.CreatGame.Stage == 1)
        {
            PlayerSaves.instance.sv.CreatGame.Stage = 2;
            Stage2();
            Debug.Log("Стадия 1 окончена");
        }
        else if (PlayerSaves.instance.sv.CreatGame.Stage == 2)
        {
            PlayerSaves.instance.sv.CreatGame.Stage = 3;
            Stage3();
            Debug.Log("Стадия 2 окончена");
        }
        else if (PlayerSaves.instance.sv.CreatGame.Stage == 3)
        {
            PlayerSaves.instance.sv.CreatGame.DelayTime = 2;
            Debug.Log("Стадия 3 окончена");
        }
    }
    #endregion
    #region StageView
    /// <summary>
    /// Opens the stage 1 setup window. Stage2 and Stage3 repeat these steps and differ only in base
    /// cost: 440, 340 and 420, each times ten for a studio.
    /// </summary>
    void Stage1()
    {
        Debug.Log("Стадия номер 1");
        PushSent.instance.StageOn = true;
                InfStage.text = PlayerSaves.instance.sv.GameConcept.nameGame + "\n" + ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.GameConcept.idShanr) + "/" + ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.GameConcept.idTematic);
        // The game stays paused while the window is open; StageClose undoes this pause and the
        // keyboard mute.
        Times.instance.PauseAllGame(true);
        MenuManager.instance.KlavaMute(true);
        StageParent.SetActive(true);
        StagePanel[0].SetActive(true);
        ConceptGame.instance.ParentActive(true);
        if (PlayerSaves.instance.sv.isStudio)
        {
            moneyStage = 4400;
        }
        else
        {
            moneyStage = 440;
        }
        // Recomputes shares from the slider values kept from the previous stage so the bar images
        // match before the player moves anything.
        ChekProcent();
        ViewMoneyStage();
        ViewParametrTE();
        ConceptGame.instance.FonsRandom();
    }
    void Stage2()
    {
        Debug.Log("Стадия номер 2");
        PushSent.instance.StageOn = true;
        InfStage.text = PlayerSaves.instance.sv.GameConcept.nameGame + "\n" + ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.GameConcept.idShanr) + "/" + ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.GameConcept.idTematic);
        Times.instance.PauseAllGame(true);
        MenuManager.instance.KlavaMute(true);
        StageParent.SetActive(true);
        StagePanel[0].SetActive(true);
        ConceptGame.instance.ParentActive(true);
        if (PlayerSaves.instance.sv.isStudio)
        {
            moneyStage = 3400;
        }
        else
        {
            moneyStage = 340;
        }
        ChekProcent();
        ViewMoneyStage();
        ViewParametrTE();
        ConceptGame.instance.FonsRandom();
    }
    void Stage3()
    {
        Debug.Log("Стадия номер 3");
        PushSent.instance.StageOn = true;
        InfStage.text = PlayerSaves.instance.sv.GameConcept.nameGame + "\n" + ConceptGame.instance.GetNameShanr(PlayerSaves.instance.sv.GameConcept.idShanr) + "/" + ConceptGame.instance.GetNameTematika(PlayerSaves.instance.sv.GameConcept.idTematic);
        Times.instance.PauseAllGame(true);
        MenuManager.instance.KlavaMute(true);
        StageParent.SetActive(true);
        StagePanel[0].SetActive(true);
        ConceptGame.instance.ParentActive(true);
        if (PlayerSaves.instance.sv.isStudio)
        {
            moneyStage = 4200;
        }
        else
        {
            moneyStage = 420;
        }
        ChekProcent();
        ViewMoneyStage();
        ViewParametrTE();
        ConceptGame.instance.FonsRandom();
    }
    /// <summary>
    /// Stage - 1 selects the localized label set, so Stage must be 1 to 3 here.
    /// </summary>
    void ViewParametrTE()
    {
        for (int i = 0; i < ParametrTE.Length; i++)
        {
            ParametrTE[i].text = LangManager.Instance.lng.GameStage[PlayerSaves.instance.sv.CreatGame.Stage -1].string3[i];
            ParametrTE_3[i].text = LangManager.Instance.lng.GameStage[PlayerSaves.instance.sv.CreatGame.Stage - 1].string3[i];
        }
    }
    public void ViewMoneyStage()
    {
        MoneyTEStage.text = moneyStage.ToString();
    }
    #endregion
    #region Polzokt
    public void Polzunok1(float Procen)
    { 
        ProcValue1 = Procen;
        ChekProcent();
    }
    public void Polzunok2(float Procen)
    {
        ProcValue2 = Procen;
        ChekProcent();
    }
    public void Polzunok3(float Procen)
    {
        ProcValue3 = Procen;
        ChekProcent();
    }
    /// <summary>
    /// Turns the three raw slider values into percentages and a stacked bar. With 100, 50 and 50,
    /// PointAll is 200, giving shares 50, 25 and 25; Procimg1 fills 0.5 and Procimg2 fills 0.75
    /// (its own share plus the first), leaving the rest for slider 3.
    /// </summary>
    public void ChekProcent()
    {
        PointAll = ProcValue1 + ProcValue2 + ProcValue3;
        Proc1 = (100 * (ProcValue1 / PointAll));
        Proc2 = (100 * (ProcValue2 / PointAll));
        Proc3 = (100 * (ProcValue3 / PointAll));
        Procimg1.fillAmount = (ProcValue1 / PointAll);
        Procimg2.fillAmount = (ProcValue2 / PointAll) + (ProcValue1 / PointAll);
    }
    #endregion
    #region NextStationWithWorker
    /// <summary>
    /// Page flow. For idGamesize 3: sliders, then the worker page added on top, then functions if
    /// the engine has any, then close. For other sizes: sliders, then functions if any, then close.
    /// Any other state closes the stage.
    /// </summary>
    public void NextPage()//Следующая страница
    {
        if (PlayerSaves.instance.sv.GameConcept.idGamesize == 3)
        {
            if (StagePanel[0].activeSelf == true && StagePanel[2].activeSelf == false)
            {
                // Energy is seeded before the first panel is drawn so the worker percentages
                // already include the default assignment.
                StagePanel[2].SetActive(true);
                UpdatekWorkerEnergi();
                ViewPanelWorkerStage(0);
            }
            else if (StagePanel[2].activeSelf == true)
            {
                if (ChekFunc() == true)// Если есть выбор функции
                {
                    StagePanel[0].SetActive(false);
                    StagePanel[1].SetActive(true);
                    StagePanel[2].SetActive(false);
                    ViewFunctionStage();
                }
                else
                {
                    StagePanel[0].SetActive(false);
                    StagePanel[1].SetActive(false);
                    StagePanel[2].SetActive(false);
                    StageClose();
                }
            }
            else
            {
                StagePanel[0].SetActive(false);
                StagePanel[1].SetActive(false);
                StagePanel[2].SetActive(false);
                StageClose();
            }
        }
        else
        {
            if (StagePanel[0].activeSelf == true)
            {
                if (ChekFunc() == true)// Если есть выбор функции
                {
                    StagePanel[0].SetActive(false);
                    StagePanel[1].SetActive(true);
                    ViewFunctionStage();
                }
                else
                {
                    StagePanel[0].SetActive(false);
                    StagePanel[1].SetActive(false);
                    StageClose();
                }
            }
            else
            {
                StagePanel[0].SetActive(false);
                StagePanel[1].SetActive(false);
                StageClose();
            }
        }
    }
   
    /// <summary>
    /// Shows each worker who is in place, with name, avatar, a check mark if assigned to the
    /// current panel, energy shown as saved plus pending, and a technology-versus-design bar. Child
    /// components are read by index, so the worker prefab's hierarchy order must not change.
    /// </summary>
    void ViewWorkerStage()//Отображения сработников на предприятии
    {
        for (int i = 0; i < Worker.Length; i++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace)//Отображаем рабочих на предприятии
            {
                Worker[i].SetActive(true);
                Text TE = Worker[i].GetComponentsInChildren<Text>()[1];
                Image img1 = Worker[i].GetComponentsInChildren<Image>()[1];
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].isMan)
                {
                    TE.text = LangManager.Instance.lng.FirstNameM[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    img1.sprite = StudioScript.instance.WorkerM[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                else
                {
                    TE.text = LangManager.Instance.lng.FirstNameG[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    img1.sprite = StudioScript.instance.WorkerG[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                Image ch = Worker[i].GetComponentsInChildren<Image>()[2];
                if (PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel] != i)
                {
                    ch.sprite = isSelect[0];
                }
                else
                {
                    ch.sprite = isSelect[1];
                }
                // The format "##0'%'" prints the integer with a literal percent sign, for example
                // 45 becomes "45%".
                Worker[i].GetComponentsInChildren<Text>()[0].text = (PlayerSaves.instance.sv.CreatGame.WorkerEnergiStage[i] + localEnergiStage[i]).ToString("##0'%'");
                // Fill is the technology share of total skill: Texnol 10 and Disain 30 give 0.25.
                Worker[i].GetComponentsInChildren<Image>()[4].fillAmount = ((float)PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol) / ((float)PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol + (float)PlayerSaves.instance.sv.Studio.ListWorker[i].Disain);
                Worker[i].GetComponentsInChildren<Text>()[3].text = PlayerSaves.instance.sv.Studio.ListWorker[i].Disain.ToString();
                Worker[i].GetComponentsInChildren<Text>()[2].text = PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol.ToString();
            }
            else
            {
                Worker[i].SetActive(false);
            }
        }
    }
    public void ViewPanelWorkerStage(int id)
    {
        PanelWorker.color = PanelWorkerCol[id];
        idPanel = id;
        ViewWorkerStage();
    }
    /// <summary>
    /// Finds the first worker in place, assigns that worker to all three panels of this stage and
    /// adds that worker's energy for each panel; the break stops after that single worker.
    /// </summary>
    public void UpdatekWorkerEnergi()//Создание ersgii work
    {
        for (int i = 0; i < Worker.Length; i++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace)//Отображаем рабочих на предприятии
            {
                for (int k = 0; k < 3; k++)
                {
                    PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, k] = i;
                    float skillSum = PlayerSaves.instance.sv.Studio.ListWorker[i].Disain + PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol;
                    if (ColTrueCH[PlayerSaves.instance.sv.CreatGame.Stage - 1][k])
                    {
                        // 45 × (1 − Texnol/sum) equals 45 × the design share. With Disain 30 and
                        // Texnol 10, sum is 40, so this adds (int)33.75 = 33, while the false
                        // branch adds (int)11.25 = 11.
                        localEnergiStage[i] += (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol / skillSum));
                    }
                    else
                    {
                        localEnergiStage[i] += (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[i].Disain / skillSum));
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Reassigns the current panel to worker id: removes the previous worker's contribution with
    /// the same formula that added it, then adds the new worker's. Reselecting the same worker does
    /// nothing, and switching back restores the earlier totals exactly.
    /// </summary>
    public void SelectWorker(int id)//Выбор рабочего
    {
        if (PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel] != id)
        {
            float skillSum = PlayerSaves.instance.sv.Studio.ListWorker[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]].Disain + PlayerSaves.instance.sv.Studio.ListWorker[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]].Texnol;
            if (ColTrueCH[PlayerSaves.instance.sv.CreatGame.Stage - 1][idPanel])
            {
                localEnergiStage[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]] -= (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]].Texnol / skillSum));
            }
            else
            {
                localEnergiStage[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]] -= (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel]].Disain / skillSum));
            }

            // The previous worker's index must be read from StageIdWorker before this overwrite,
            // which is why the subtraction comes first.
            PlayerSaves.instance.sv.CreatGame.StageIdWorker[PlayerSaves.instance.sv.CreatGame.Stage - 1, idPanel] = id;
            Debug.Log(PlayerSaves.instance.sv.Studio.ListWorker[id].Texnol / skillSum);
            Debug.Log(PlayerSaves.instance.sv.Studio.ListWorker[id].Disain / skillSum);
            // skillSum is recomputed for the new worker before their contribution is added.
            skillSum = PlayerSaves.instance.sv.Studio.ListWorker[id].Disain + PlayerSaves.instance.sv.Studio.ListWorker[id].Texnol;
            if (ColTrueCH[PlayerSaves.instance.sv.CreatGame.Stage - 1][idPanel])
            {
                localEnergiStage[id] += (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[id].Texnol / skillSum));
            }
            else
            {
                localEnergiStage[id] += (int)(45 * (1 - PlayerSaves.instance.sv.Studio.ListWorker[id].Disain / skillSum));
            }
            ViewWorkerStage();
        }
    }
    #endregion
    /// <summary>
    /// True when the current engine has at least one enabled function of the kind for this stage:
    /// design for stage 1, sound for stage 2, technology for stage 3; any other stage gives false.
    /// </summary>
    bool ChekFunc()
    {
        bool ch = false;
        switch (PlayerSaves.instance.sv.CreatGame.Stage)
        {
            case 1:
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionDisain.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionDisain[i] == true)
                    {
                        ch = true;
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionSound.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionSound[i] == true)
                    {
                        ch = true;
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionTexnol.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionTexnol[i] == true)
                    {
                        ch = true;
                        break;
                    }
                }
                break;
        }
        return ch;
    }
    #region FunctionSelect
    /// <summary>
    /// Rebuilds the function list for the current stage. All pooled buttons are hidden first, then
    /// one is shown per enabled function, with its name and cost and the unselected sprite.
    /// FuncArray is recreated so every selection starts cleared.
    /// </summary>
    public void ViewFunctionStage()//Отображения функций
    {
        for (int i = 0; i < PoolFunction.Length; i++)
        {
            if (PoolFunction[i] != null)
            {
                PoolFunction[i].SetActive(false);
            }
        }
        switch (PlayerSaves.instance.sv.CreatGame.Stage)
        {
            case 1:
                FuncArray = new bool[PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionDisain.Length];
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionDisain.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionDisain[i])
                    {
                        if (PoolFunction[i] == null)
                        {
                            PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                            // A copy of i is captured because the lambda would otherwise see the
                            // loop variable's final value. Each slot's listener is added only once
                            // and passes its index; SelectFunctionStage reads the stage at click
                            // time, so the same button serves every stage.
                            int temp = i;
                            PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                        }
                        PoolFunction[i].SetActive(true);
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcDisain[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.grafFunc[i].coastMoney + "</color>)";
                        PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                    }
                }
                break;
            case 2:
                FuncArray = new bool[PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionSound.Length];
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionSound.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionSound[i])
                    {
                        if (PoolFunction[i] == null)
                        {
                            PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                            int temp = i;
                            PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                        }
                        PoolFunction[i].SetActive(true);
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcSound[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.soundFunc[i].coastMoney + "</color>)";
                        PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                    }
                }
                break;
            case 3:
                FuncArray = new bool[PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionTexnol.Length];
                for (int i = 0; i < PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionTexnol.Length; i++)
                {
                    if (PlayerSaves.instance.sv.Engien[PlayerSaves.instance.sv.GameConcept.engien].FunctionTexnol[i])
                    {
                        if (PoolFunction[i] == null)
                        {
                            PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                            int temp = i;
                            PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                        }
                        PoolFunction[i].SetActive(true);
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcTexnol[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.texnolFunc[i].coastMoney + "</color>)";
                        PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Toggles function id on or off for the current stage, adding its cost to moneyStage when
    /// selected and removing it when deselected, then refreshes the shown total. FuncArray must
    /// already exist, so ViewFunctionStage must have run for this stage.
    /// </summary>
    public void SelectFunctionStage(int id)//Выбор функции
    {
        switch (PlayerSaves.instance.sv.CreatGame.Stage)
        {
            case 1:
                if (FuncArray[id])
                {
                    moneyStage -= ZnaniaScript.instance.grafFunc[id].coastMoney;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                }
                else
                {
                    moneyStage += ZnaniaScript.instance.grafFunc[id].coastMoney;
                    FuncArray[id] = true;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[1];
                }
                break;
            case 2:
                if (FuncArray[id])
                {
                    moneyStage -= ZnaniaScript.instance.soundFunc[id].coastMoney;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                }
                else
                {
                    moneyStage += ZnaniaScript.instance.soundFunc[id].coastMoney;
                    FuncArray[id] = true;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[1];
                }
                break;
            case 3:
                if (FuncArray[id])
                {
                    moneyStage -= ZnaniaScript.instance.texnolFunc[id].coastMoney;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[0];
                }
                else
                {
                    moneyStage += ZnaniaScript.instance.texnolFunc[id].coastMoney;
                    FuncArray[id] = true;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = isSelect[1];
                }
                break;
        }
        ViewMoneyStage();
    }
    #endregion
    /// <summary>
    /// Commits the stage. It unpauses, computes duration from a base of 25 plus the timePlus of
    /// selected functions, adds their texLVL and saves pending worker energy. It picks a slider for
    /// the coefficient, charges moneyStage, splits the duration into three segment times and
    /// restarts the stage timer.
    /// </summary>
    public void StageClose()//Закрытие стадии
    {
        ChekProcent();
        MenuManager.instance.UpdateParametrPanelShar(false);
        Times.instance.PauseAllGame(false);
        MenuManager.instance.KlavaMute(false);
        float TimeEnd = 25; //Постоянное
        // ChekFunc is the same condition under which NextPage opened the function page and
        // ViewFunctionStage built FuncArray for this stage.
        if (ChekFunc() == true)//Если функции есть функции влияющие на ВРЕМЯ и УРОВЕНЬ ТЕХНОЛОГИЙ
        {
            for (int i = 0; i < FuncArray.Length; i++)
            {
                if (FuncArray[i])
                {
                    switch (PlayerSaves.instance.sv.CreatGame.Stage)
                    {
                        case 1:
                            PlayerSaves.instance.sv.CreatGame.TexnicalLVL += ZnaniaScript.instance.grafFunc[i].texLVL;
                            TimeEnd += ZnaniaScript.instance.grafFunc[i].timePlus;
                            break;
                        case 2:
                            PlayerSaves.instance.sv.CreatGame.TexnicalLVL += ZnaniaScript.instance.soundFunc[i].texLVL;
                            TimeEnd += ZnaniaScript.instance.soundFunc[i].timePlus;
                            break;
                        case 3:
                            PlayerSaves.instance.sv.CreatGame.TexnicalLVL += ZnaniaScript.instance.texnolFunc[i].texLVL;
                            TimeEnd += ZnaniaScript.instance.texnolFunc[i].timePlus;
                            break;
                    }
                }
            }
        }//Если функции есть функции влияющие на ВРЕМЯ и УРОВЕНЬ ТЕХНОЛОГИЙ
        // Only the largest game size has a worker page, so only then is pending energy moved into
        // the saved totals; zeroing keeps it from counting twice next stage.
        if (PlayerSaves.instance.sv.GameConcept.idGamesize == 3)
        {
            for (int i = 0; i < localEnergiStage.Length; i++)
            {
                PlayerSaves.instance.sv.CreatGame.WorkerEnergiStage[i] += localEnergiStage[i];
                localEnergiStage[i] = 0;
            }
        }
        
//Дельта время мини игр
        PlayerSaves.instance.sv.CreatGame.MGDelay = Random.Range(1, TimeEnd - 1);


        // Slider 1 wins whenever it beats slider 2, even if slider 3 is larger. Shares 30, 20 and
        // 50 still pick column 0, shares 20, 30 and 50 pick column 2, and ties with slider 2 fall
        // to column 1. For FPS in stage 1, column 0 adds 0.15.
        if (Proc1 > Proc2)
        {
            PlayerSaves.instance.sv.CreatGame.Koef += GameKoefPolzun[PlayerSaves.instance.sv.GameConcept.idShanr][PlayerSaves.instance.sv.CreatGame.Stage - 1, 0];
        }
        else if (Proc3 > Proc2)
        {
            PlayerSaves.instance.sv.CreatGame.Koef += GameKoefPolzun[PlayerSaves.instance.sv.GameConcept.idShanr][PlayerSaves.instance.sv.CreatGame.Stage - 1, 2];
        }
        else
        {
            PlayerSaves.instance.sv.CreatGame.Koef += GameKoefPolzun[PlayerSaves.instance.sv.GameConcept.idShanr][PlayerSaves.instance.sv.CreatGame.Stage - 1, 1];
        }
        

        //Вычитание, начисление деняг
         PlayerStats.instance.ChangeMoney(true, new Securelong(Mathf.Abs(moneyStage)));
        // moneyStage is recorded as the amount spent on this game and shown with a minus sign in
        // the bank message; the charge passes its absolute value.
        PlayerSaves.instance.sv.GameConcept.minusMoney += moneyStage;
        PushSent.instance.SetSMS("Банк", "Отчисление с карты:", "<color=#C93131>-" + moneyStage.ToString() + "</color>", 0);

        // TimeStage counts the remaining time while TimeStageAll keeps the full length;
        // StartGameCreatOnStart checks TimeStage to decide whether this stage is still running.
        PlayerSaves.instance.sv.CreatGame.TimeStage = TimeEnd;
        PlayerSaves.instance.sv.CreatGame.TimeStageAll = TimeEnd;
//ВРЕМЯ ВЫПОЛНЕНИЯ РАБОТ
        PlayerSaves.instance.sv.CreatGame.StageTime[PlayerSaves.instance.sv.CreatGame.Stage - 1, 0] = Mathf.Clamp(TimeEnd * (Proc1 / 100), 0.1f, 100);
        // Each segment gets the duration times its share, clamped to 0.1–100. With TimeEnd 25 and
        // shares 40, 30 and 30, the segments get 10, 7.5 and 7.5.
        PlayerSaves.instance.sv.CreatGame.StageTime[PlayerSaves.instance.sv.CreatGame.Stage - 1, 1] = Mathf.Clamp(TimeEnd * (Proc2 / 100), 0.1f, 100);
        PlayerSaves.instance.sv.CreatGame.StageTime[PlayerSaves.instance.sv.CreatGame.Stage - 1, 2] = Mathf.Clamp(TimeEnd * (Proc3 / 100), 0.1f, 100);

        // Work restarts at segment 0; ChekTimeStage advances it as each segment's time runs out.
        PlayerSaves.instance.sv.CreatGame.StageTimeInt = 0;
        ConceptGame.instance.ParentActive(false);
        // Setting Stage to true here starts the timed work phase that ends with EndStage.
        PlayerStats.instance.Stage = true;
        PushSent.instance.StageOn = false;
    }
    /// <summary>
    /// Marks creation finished with stage 4, which StartGameCreatOnStart uses after a reload, and
    /// shows the end panel with its release music.
    /// </summary>
    public void EndCreat()//Конец создания игры
    {
        PlayerSaves.instance.sv.CreatGame.Stage = 4;
        EndCreatPanel.SetActive(true);
        MenuManager.instance.UpdateParametrPanelShar(false);

        MenuManager.instance.MusicvStartReliz();
        MenuManager.instance.ChekButtonCreat();

    }
    /// <summary>
    /// Hides both the end panel and the whole stage window, so after this no stage UI stays
    /// visible.
    /// </summary>
    public void CloseSharPanel()
    {
        MenuManager.instance.Animators(false);
        EndCreatPanel.SetActive(false);
        StageParent.SetActive(false);
    }
}
