/*
 * Holds the whole game state in one serializable Save object and keeps it in PlayerPrefs under the
 * key "SavesGame" as a JsonUtility string. On Start the PlayerSaves component does one of two
 * things. It either builds and stores a fresh save and starts the tutorial, or it loads the stored
 * save, patches it with Aibolit_save and starts Times and PlayerStats. A stored save whose first
 * tutorial flag is false is thrown away and rebuilt. The save is written back on pause and quit,
 * after money and fans are copied from PlayerStats.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class PlayerSaves : MonoBehaviour
{
    /// <summary>
    /// The live save, reached by other code as PlayerSaves.instance.sv; it is written to
    /// PlayerPrefs in Start, on pause and on quit.
    /// </summary>
    public Save sv;

    public GameObject TutorObj;
    public Transform ParentTutors;

    /// <summary>
    /// Set in Awake, which Unity runs before any Start, so a script reaching PlayerSaves.instance
    /// from its own Start finds it; a second PlayerSaves component would replace it.
    /// </summary>
    public static PlayerSaves instance { get; set; }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Fills sortTematiks with a random order of the indices 0 to Length-1, then calls
    /// ZnaniaScript.instance.ViewTematikcs with the new order in place.
    /// </summary>
    public void SortirovkaTematika()
    {
        // Resetting to 0,1,2,... first means every shuffle starts from the same order and each
        // index appears exactly once, whatever the array held before.
        for (int i = 0; i < sv.sortTematiks.Length; i++)
        {
            sv.sortTematiks[i] = i;
        }
        // Fisher–Yates shuffle: the int overload of Random.Range excludes its max, so r lies in
        // [i, Length-1]. Example: with 42 slots, i = 0 and r = 5 swap slots 0 and 5, and slot 0 is
        // then fixed for the rest of the loop.
        for (int i = 0; i < sv.sortTematiks.Length; i++)
        {
            var sort = sv.sortTematiks[i];
            var r = UnityEngine.Random.Range(i, sv.sortTematiks.Length);
            sv.sortTematiks[i] = instance.sv.sortTematiks[r];
            sv.sortTematiks[r] = sort;
        }
        ZnaniaScript.instance.ViewTematikcs();
    }

    /// <summary>
    /// Creates one copy of TutorObj as a child of ParentTutors; Start calls it once for each new
    /// save, before starting tutorial step 0.
    /// </summary>
    public void SpawnTutors()
    {
        Instantiate(TutorObj, ParentTutors);

    }

    private void Start()
    {
        // No stored key means a first run, or a save just deleted in the else branch below.
        if (!PlayerPrefs.HasKey("SavesGame"))
        {
            // Default() is not called here, so a new save keeps only the field initializers (zero
            // counters, empty engine slots) rather than the starting values set in Default. It is
            // read back through JsonUtility, as a loaded save is, so no nested object is null.
            sv = JsonUtility.FromJson<Save>(JsonUtility.ToJson(new Save()));
            // Stored at once, so the key exists on the next launch even if neither pause nor quit
            // fires.
            PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
            SpawnTutors();
            Tutors.instance.StartTutors(0);
        }
        else
        {
            sv = JsonUtility.FromJson<Save>(PlayerPrefs.GetString("SavesGame"));
            Debug.Log("Сохранения загружены");
            // A loaded save is used only if its first tutorial flag is set.
            if (sv.tutors[0])
            {
                // Aibolit_save runs before Times and PlayerStats are started, so its repairs are
                // already in sv when they start.
                sv.Aibolit_save();
                Times.instance.StartTime_GameOn();
                PlayerStats.instance.Start_PlayerStats();
            }
            else
            {
                // Deleting the key and calling Start again sends the second call into the new-save
                // branch, so the recursion goes only one level deep; return stops this call from
                // running any further.
                PlayerPrefs.DeleteKey("SavesGame");
                Start();
                return;
            }
        }
    }

    /// <summary>
    /// The pause flag is not read, so the save is written both when the app pauses and when it
    /// resumes.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        // Money and fans are copied from PlayerStats.instance.Data just before the JSON is built,
        // so the stored values are the ones PlayerStats holds at that moment.
        sv.money = PlayerStats.instance.Data.Money.GetValue();
        sv.fans = PlayerStats.instance.Data.Fans.GetValue();
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
    }

    /// <summary>
    /// Repeats the steps of OnApplicationPause, so a change to what gets stored has to be made in
    /// both methods.
    /// </summary>
    private void OnApplicationQuit()
    {
        sv.money = PlayerStats.instance.Data.Money.GetValue();
        sv.fans = PlayerStats.instance.Data.Fans.GetValue();
        PlayerPrefs.SetString("SavesGame", JsonUtility.ToJson(sv));
    }


}

/// <summary>
/// Written and read whole by JsonUtility. The array sizes given here hold only for a new Save,
/// because a loaded save keeps the lengths found in its JSON; Aibolit_save compares them against a
/// fresh instance for that reason.
/// </summary>
[System.Serializable]
public class Save
{
    public int versionSave;

    //--------Tutors
    public bool[] tutors = new bool[3];

    //------Данные игрока
    public string namePlayer;
    public int avatarId;
    public float energi;

    public int LVL;
    public int LVLscore;

    public int sience;
    public int op;

    public long money;
    public long fans;


    //---------Функция отключения звуков
    public bool musicDIS;
    public int whatMus;
    public bool workBool;
    public bool gameCreatBool;
    public bool gameRelizBool;

    //------Статистика
    public StatsPlayer statsPlayer;

    //----------Название Темы
    public int[] sortTematiks = new int[42];
    public int[] UnlockTematick = new int[42];
    public bool songDT;


    //---------Таймеры
    public int delayFun;
    public int delayComunal;
    public int delayPriz; //--Пригласительный 
    public int delayTrend;
    public int delayStudioDelay;
    public int delayReloadHealth;
    public int delayCredit;
    public int delayProcPlatform;

    //-----------Таймер времени
    public int day;
    public int mouth;
    public int year;
    public float secondTime;
    public float timeDayDelay;
    public float timeOnSec;


    //-------Skill Player
    public float disainPlayer;
    public float texnolPlayer;
    public float speedPlayer;
    public int[] unlockSkillLitra = new int[11];

    //--------------Фрилансовая работа
    public FrilanceWork[] frilanceWork = new FrilanceWork[5];
    public FrilanceWork selectFrilanceWork;

    public RoomSetting roomSetting;

    //-------------Studio
    public StudioParametr Studio;
    public bool isStudio;

    //---------------Разблок деталей
    public bool[] unlockCPU = new bool[11];
    public bool[] unlockMother = new bool[11];
    public bool[] unlockGPU = new bool[11];
    public bool[] unlockOper = new bool[11];
    public bool[] unlockCorpus = new bool[11];
    public bool[] unlockMonitor = new bool[11];
    public bool[] unlockConsole = new bool[8];
    public bool[] unlockConsoleTime = new bool[8];
    public bool[] unlockPhone = new bool[22];
    public bool[] unlockPhoneTime = new bool[22];

    //-----------Engien
    public EngienParametr[] Engien = new EngienParametr[10];

    //------------CardCreat
    public List<Cards> CardList = new List<Cards>();
    public CardsCreat CardCreat;

    //---------------Достижения
    public AchParametr[] unlockAchivment = new AchParametr[35];

    //---------------Данные уровня
    public float bestScore;

    public float bestScore2;

    public Concept GameConcept;
    public CreatGame CreatGame;

    //---------------Фирмы и тренда
    public int[] TrendId = new int[3];

    //---------------Фирмы и прибыль
    public bool[] unlocPlatformsTime = new bool[11];
    public bool[] unlocPlatformsLicensie = new bool[11];
    public int[] platformProc = new int[11];

    //---------------Выход игры
    public List<RelizGame> gameReliz = new List<RelizGame>();


    public Save()
    {
    }

    /// <summary>
    /// Sets the starting values of a new game: date, timers, skills of 10, the first three topics
    /// at 25, part and platform slot 0 unlocked, and one engine in slot 0.
    /// </summary>
    public void Default()
    {
        versionSave = 1;
        energi = 100;
        day = 20;
        mouth = 12;
        year = 6;
        timeOnSec = 1;
        delayComunal = 9;
        delayPriz = 20;
        delayFun = 7;

        delayStudioDelay = 0;
        delayReloadHealth = -1;
        delayCredit = -1;
        // CardCreat is never null here: the save was read through JsonUtility, which writes a null
        // serializable class field as a default instance.
        CardCreat.delayTime = -1;

        disainPlayer = 10;
        speedPlayer = 10;
        texnolPlayer = 10;

        UnlockTematick[0] = UnlockTematick[1] = UnlockTematick[2] = 25;

        unlockConsole[0] = unlockConsoleTime[0] = unlockConsoleTime[1] = true;
        unlockPhoneTime[0] = unlockPhone[0] = true;
        unlockCPU[0] = unlockMother[0] = unlockGPU[0] = unlockOper[0] = unlockCorpus[0] = unlockMonitor[0] = true;

        unlocPlatformsTime[0] = unlocPlatformsTime[1] = unlocPlatformsTime[2] = unlocPlatformsTime[3] = unlocPlatformsTime[4] = true;
        unlocPlatformsLicensie[0] = true;

        bestScore = 35;

        // Engine slot 0 gets icon 0, function flag arrays of 6, 5 and 4 entries, coast 1000 and
        // lvl 10, the same entry Aibolit_save rebuilds.
        Engien[0] = new EngienParametr(0, "Unity 5", new bool[6], new bool[5], new bool[4], 1000, 10);
    }

    /// <summary>
    /// Repairs a loaded save by checking it against a freshly constructed Save, whose array lengths
    /// and defaults come from the field initializers.
    /// </summary>
    public void Aibolit_save()
    {
        var data = new Save();
        // Example: a stored TrendId of length 2 is shorter than the fresh 3, so it is replaced by
        // a zeroed int[3] and its old values are dropped.
        if (TrendId.Length < data.TrendId.Length)
        {
            TrendId = new int[data.TrendId.Length];
        }
        if (isStudio)
        {
            for (int i = 0; i < Studio.ListWorker.Length; i++)
            {
                // A seated worker's maxEnergi of 0 means the field was absent from the stored JSON,
                // so it gets the default of 100; an empty seat keeps 0 and never reaches a worker's row.
                if (Studio.ListWorker[i].inPlace && Studio.ListWorker[i].maxEnergi == 0)
                {
                    Studio.ListWorker[i].maxEnergi = 100;
                }
            }
        }
        // A lvl of 0 marks engine slot 0 as empty, the state EngienParametr.Default also produces,
        // so the starting engine is put back.
        if (Engien[0].lvl == 0)
        {
            Engien[0] = new EngienParametr(0, "Unity 5", new bool[6], new bool[5], new bool[4], 1000, 10);
        }
    }

}

[System.Serializable]
public class StatsPlayer
{
    public int allGameKol;

    public float avergRate;

    public int maxMoney;
    public int maxDowln;

    public long allMoney;


    public int moneyFrillance;
    public int moneyGame;

    public int kolIndi;
    public int kolMedium;
    public int kolAAA;

    public RelizGame[] IndiList = new RelizGame[10];
    public RelizGame[] MediumList = new RelizGame[10];
    public RelizGame[] AAAList = new RelizGame[10];
}

[System.Serializable]
public class EngienParametr
{
    public string name;
    public int idIcon;
    public int coast;
    public bool isTrue;

    public bool[] FunctionTexnol;
    public bool[] FunctionDisain;
    public bool[] FunctionSound;


    public float lvl;
    public EngienParametr(int _idIcon, string _name, bool[] _Tex, bool[] _Graf, bool[] _Sound, int _coast, float _lvl)
    {
        idIcon = _idIcon;
        name = _name;
        coast = _coast;
        lvl = _lvl;
        FunctionTexnol = _Tex;
        FunctionDisain = _Graf;
        FunctionSound = _Sound;
        isTrue = true;
    }

    /// <summary>
    /// Resets a slot to the empty state: lvl 0, isTrue false, an empty name and three 20-entry
    /// function arrays.
    /// </summary>
    public void Default()
    {
        idIcon = 0;
        name = string.Empty;
        coast = 0;
        lvl = 0;
        FunctionTexnol = new bool[20];
        FunctionDisain = new bool[20];
        FunctionSound = new bool[20];
        isTrue = false;
    }
}

[System.Serializable]
public class FuncBloc
{
    public int coastMoney;
    public int coastMoneyEngein;
    public int coastSience;

    public float texLVL;

    public float timePlus;

    public float LVLengien;

    public int unlocLVL; //------С какого левела функция разблокируется

}

[System.Serializable]
public class FrilanceWork
{
    public int izdatel;
    public int idWork;
    public int texnolShar;
    public int disainShar;
    public int moneyWork;
    public float timeWork;
    public float allTimeWork;

    public int MGDelay;

    public bool ready;
    public int delayWork;
    public int reloadTime;

    /// <summary>
    /// Builds a separate object from Work's offer fields, so later changes to one object do not
    /// reach the other.
    /// </summary>
    public FrilanceWork(FrilanceWork Work)
    {
        izdatel = Work.izdatel;
        idWork = Work.idWork;
        texnolShar = Work.texnolShar;
        disainShar = Work.disainShar;
        moneyWork = Work.moneyWork;
        timeWork = Work.timeWork;
        allTimeWork = Work.allTimeWork;
    }
}

[System.Serializable]
public class Concept
{
    public int idGamesize;
    public string nameGame;
    public int yearGame;
    public int idShanr;
    public int idTematic;
    public int idPlatform;
    public int minusMoney;
    public int engien;
    public int Hype;

    /// <summary>
    /// Hype is not set here, so a new Concept starts with Hype 0.
    /// </summary>
    public Concept(int _idGamesize, string _nameGame, int _yearGame, int _idShanr, int _idTematic, int _idPlatform,
        int _minusMoney, int _engien)
    {
        idGamesize = _idGamesize;
        nameGame = _nameGame;
        yearGame = _yearGame;
        idShanr = _idShanr;
        idTematic = _idTematic;
        idPlatform = _idPlatform;
        minusMoney = _minusMoney;
        engien = _engien;

    }

    public void Default()
    {
        idGamesize = 0;
        nameGame = string.Empty;
        yearGame = 50;
        idShanr = 50;
        idTematic = 50;
        idPlatform = 50;
        minusMoney = 0;
        engien = 0;
        Hype = 0;
    }

}

[System.Serializable]
public class CreatGame
{
    public int Stage;

    //StageBalls

    public int TexnolBall;
    public int DisainBall;
    public int BagBall;

    public int DelayTime;

    public float TimeStage;

    public float TimeStageAll;
    public float StageTimeInt;

    public float TexnicalLVL;

    public float MGDelay;

    public float Koef;
    /// <summary>
    /// Unity's JsonUtility does not serialize multidimensional arrays, so StageTime and
    /// StageIdWorker are not written into the save string.
    /// </summary>
    public float[,] StageTime = new float[3, 3];
    public int[,] StageIdWorker = new int[3, 3];

    public int[] WorkerEnergiStage = new int[8];

    public CreatGame() { }

    /// <summary>
    /// Zeroes the stage, the three scores, the timers, Koef and the 3x3 StageTime grid, so the next
    /// game starts from stage 0.
    /// </summary>
    public void Clear()
    {
        Stage = 0;

        TexnolBall = 0;
        DisainBall = 0;
        BagBall = 0;

        DelayTime = 0;

        TimeStage = 0;

        TimeStageAll = 0;
        StageTimeInt = 0;

        TexnicalLVL = 0;

        Koef = 0;

        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                StageTime[j, i] = 0;
            }
        }


    }
}

[System.Serializable]
public class RelizGame
{
    public int idGamesize;
    public string nameGame;
    public int yearGame;
    public int idShanr;
    public int idTematic;
    public int idPlatform;
    public int Disain;
    public int Texnol;
    public int Bag;

    /// <summary>
    /// Both hype values start at 1, not 0, in a new RelizGame.
    /// </summary>
    public float hype = 1;
    public int Maxhype = 1;

    public float KoefPolzun;

    public int minusMoney;
    public string infGame;

    public float rate;
    public int colRate;

    public bool isPluss;

    public bool[] Adboost = new bool[4];
    public float[] TimeAdboost = new float[4];
    public float[] TimeDelayAdboost = new float[4];
    /// <summary>
    /// The four ad-boost factors start at 1, while the other three ad arrays start false or 0.
    /// </summary>
    public float[] KoefAdBoost = new float[4] { 1, 1, 1, 1 };
    public bool[] CooldownTime = new bool[4];

    public float DowlnMax;
    public float DowlnAll;

    public float TimeDelay;

    public int CountDay;
    public int CountWeek;

    public int Money;
    public float[] DowlnWeek = new float[12];



    /// <summary>
    /// Takes name, size, genre, topic, platform and cost from the concept, and the design, tech and
    /// bug scores and Koef from the finished build.
    /// </summary>
    public RelizGame(Concept _concept, CreatGame _creatGame, string _infgame)
    {
        idGamesize = _concept.idGamesize;
        nameGame = _concept.nameGame;
        yearGame = _concept.yearGame;
        idShanr = _concept.idShanr;
        idTematic = _concept.idTematic;
        idPlatform = _concept.idPlatform;
        Disain = _creatGame.DisainBall;
        Texnol = _creatGame.TexnolBall;
        Bag = _creatGame.BagBall;

        minusMoney = _concept.minusMoney;
        infGame = _infgame;
        KoefPolzun = _creatGame.Koef;
    }



}

[System.Serializable]
public class StudioParametr
{
    public string Name;

    public int Number;
    public int Stage;
    public int LVL;
    public int ComfortLvl;

    public int delayCoastMoney;

    /// <summary>
    /// Eight seats; because WorkerParametr is a struct, each seat holds its own copy and an
    /// unfilled seat has inPlace false.
    /// </summary>
    public WorkerParametr[] ListWorker = new WorkerParametr[8];
}

/// <summary>
/// Сотрудник студии. Структура: место в студии хранит свою копию карточки, так что следующая пачка
/// карточек не меняет нанятого, а пустое место - это new WorkerParametr().
/// </summary>
[System.Serializable]
public struct WorkerParametr
{
    public bool isMan;
    public int FirstName;
    public int LastName;
    public int AvatarID;
    public int Inf;
    public int Class;
    public int Money;
    public int Disain;
    public int Texnol;
    public int Speed;
    public int energi;
    public int maxEnergi;
    public int delayStopWork;
    public bool inPlace;
}

[System.Serializable]
public class AchParametr
{
    public bool State;
    public long Vaule;
}

[System.Serializable]
public class RoomSetting
{
    public int cpu;
    public int gpu;
    public int motherbBoard;
    public int monitor;
    public int corpus;
    public int operativka;
    public int roomSkin;
    public int phone;
    public int console;
}

[System.Serializable]
public class Cards
{
    public int creatid;
    public int priceid;

    public Cards(int _creatid, int _priceid)
    {
        creatid = _creatid;
        priceid = _priceid;
    }
}

/// <summary>
/// A single card entry with its own delayTime, which Default sets to -1 for a new game.
/// </summary>
[System.Serializable]
public class CardsCreat
{
    public int creatid;
    public int priceid;
    public int delayTime;
}
