/*
 * RoomManager draws the player's room and computer from the saved room settings in PlayerSaves.
 * The player level picks one of three room sprites and its layout from RoomPosArray, and the saved
 * part indices pick the corpus animation trigger, the one visible monitor, and the phone and
 * console sprites. The same indices look up per-part tables, summing watt values into a monthly
 * utility charge and power, graphics and speed values into the computer stats shown as rich text.
 * RoomManager.instance is assigned in Awake, so calls made through it rely on that Awake having
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ImageGrafic
{
    public Image[] image = new Image[12];
    public ImageGrafic (Image[] imageS)
    {
        // Copies imageS[1] through imageS[12] and skips imageS[0], so imageS must hold at least 13
        // elements or this throws IndexOutOfRangeException.
        for (int i = 0;i<image.Length;i++)
        {
            image[i] = imageS[i+1];
        }
    }
}

[System.Serializable]
public class AdBoostParametr
{
    public int price;
    public float Time;
    public float Timedelay;
    public float Value;
}

public class RoomManager : MonoBehaviour
{
    /// <summary>
    /// Base price per watt-hour; KomunalMOney adds a random offset from -0.5 to 0.6, giving a price
    /// of roughly 2.3 to 3.4.
    /// </summary>
    static float COMUNAL = 2.8f;

    [Header("Комнаты")]
    public Image RoomImg;
    public Sprite[] RoomSprite;
    public RoomPos[] RoomPosArray;

    
    [Header("Обьекты комнаты")]
    public RectTransform ComputerPlace;
    public RectTransform ShkafPlace;
    public GameObject Window;

    int RoomId;
    [Header("Интерьер")]
    public Animator Komp;
    public GameObject[] Monitors;
    public Image Mobile;
    public Image Console;

    [Header("Кот")]
    public GameObject CatAct;
    public RectTransform Cat;

    [Header("Характеристики Avitia")]
    public Sprite[] SpriteKomp;
    public Image KompCorpus;
    public Text KompCharacter;

    [Header("Характеристики")]
    public int forceKomp;
    public int graficaKomp;
    public int speedKomp;

    /// <summary>
    /// Watt tables indexed by the saved roomSetting indices, so each saved index must stay below
    /// the matching table's length.
    /// </summary>
    int[] CPUVat = { 75, 100, 120, 140, 210, 190, 180, 190, 230, 220, 200 };
    int[] GrafVat = { 130, 160, 220, 320, 300, 310, 440, 500, 580 };
    int[] MotherVat = { 10, 15, 20, 25, 30 };
    int[] MonitorVat = { 50, 65, 80, 100 };
    int[] OperaVat = { 12, 12, 12, 10 };
    int[] ConsoleVat = { 220, 280, 350, 400, 220, 280, 550, 700 };
    int[] PhoneVat = { 0, 220, 200, 220, 240, 240, 200, 240, 240, 243,220, 200,220, 240,240,200,240,240,243,200,210,220 };

    [HideInInspector]
    public int[] CPUPower = { 60, 75, 80, 90, 100, 120, 155, 180, 190, 210, 460 };
    [HideInInspector]
    public int[] CPUGraf = { 10, 25, 35, 40, 50, 60, 95, 100, 124, 166, 200 };
    [HideInInspector]
    public int[] CPUSpeed = { 50, 70, 170, 250, 280, 300, 350, 380, 430, 460, 500 };

    [HideInInspector]
    public int[] GPUPower = { 30, 75, 55, 60, 65, 70, 90, 120, 250};
    [HideInInspector]
    public int[] GPUGraf = { 55, 100, 140, 220, 310, 400, 480, 530, 600 };
    [HideInInspector]
    public int[] GPUSpeed = { 30, 50, 90, 80, 110, 150, 190, 240, 300 };

    [HideInInspector]
    public int[] MotherPower = { 10, 60, 150, 200, 290 };
    [HideInInspector]
    public int[] MotherGraf = { 10, 25, 30, 35, 50 };
    [HideInInspector]
    public int[] MotherSpeed = { 15, 30, 40, 60, 100 };
    [HideInInspector]
    public int[] MonitorGraf = { 25, 35, 90, 150 };
    [HideInInspector]
    public int[] OperaSpeed = { 5, 30, 80, 100 };


    public static RoomManager instance { get; set; }
    private void Awake()
    {
        instance = this;
    }

    public void ChekRoomId()
    {
        // Level below 10 gives room 0, 10 to 24 gives room 1, and 25 or more gives room 2;
        // RoomSprite and RoomPosArray need at least three entries.
        if (PlayerSaves.instance.sv.LVL < 10)
        {
            RoomId = 0;
        }
        else if (PlayerSaves.instance.sv.LVL >= 10 && PlayerSaves.instance.sv.LVL < 25)
        {
            RoomId = 1;
        }
        else if (PlayerSaves.instance.sv.LVL >= 25)
        {
            RoomId = 2;
        }
        RoomImg.sprite = RoomSprite[RoomId];
        SetPosRoom(RoomId);
    }

    public void RoomsUpdate()
    {
        ChekRoomId();
        // The trigger name is the corpus index as text, so corpus 3 fires a trigger named "3" on
        // the Animator.
        Komp.SetTrigger(PlayerSaves.instance.sv.roomSetting.corpus.ToString());
        // Every monitor is hidden first so that only the saved monitor index is left active.
        for (int i = 0;i<Monitors.Length;i++)
        {
            Monitors[i].SetActive(false);
            

        }
        Monitors[PlayerSaves.instance.sv.roomSetting.monitor].SetActive(true);
        
        Mobile.sprite = ShopScript.instance.PhoneImg[PlayerSaves.instance.sv.roomSetting.phone];
        Console.sprite = ShopScript.instance.ConsoleImg[PlayerSaves.instance.sv.roomSetting.console];

    }

    void SetPosRoom(int id)
    {
        ComputerPlace.localPosition = RoomPosArray[id].Computer;
        ShkafPlace.localPosition = RoomPosArray[id].Shkaf;
        Window.SetActive(RoomPosArray[id].Window);

    }

    public void KomunalMOney()
    {
        float komunalMoney = COMUNAL+Random.Range(-0.5f,0.6f);
       int KomunalKW = CPUVat[PlayerSaves.instance.sv.roomSetting.cpu] + GrafVat[PlayerSaves.instance.sv.roomSetting.gpu]+ MotherVat[PlayerSaves.instance.sv.roomSetting.motherbBoard] + MonitorVat[PlayerSaves.instance.sv.roomSetting.monitor] + OperaVat[PlayerSaves.instance.sv.roomSetting.operativka] + ConsoleVat[PlayerSaves.instance.sv.roomSetting.console] + PhoneVat[PlayerSaves.instance.sv.roomSetting.phone];
        // With every index at 0 the sum is 75+130+10+50+12+220+0 = 497, and at a price of 2.8 the
        // product 1391.6 is truncated to 1391.
        int Money = (int)(KomunalKW*komunalMoney);
        PlayerStats.instance.ChangeMoney(true,new Securelong(Money));
        // The price is formatted with "#.00", and the charge is shown with a minus sign.
        PushSent.instance.SetSMS("ЖКХ","За этот месяц вы потратили <color=#C93131>"+KomunalKW.ToString()+"</color>. Цена за 1 В/ч: <color=#C93131>"+ komunalMoney.ToString("#.00") +"</color>","<color=#C93131>-"+ Money.ToString()+"</color>",0);
    }

    public void ActiveCat()
    {
        CatAct.SetActive(true);

    }

    public void ChangePosCat()
    {
        // Int Random.Range excludes its max, so any CatsPos index can be picked; an empty CatsPos
        // array makes the lookup throw. RoomId stays 0 until ChekRoomId runs.
        Cat.localPosition = RoomPosArray[RoomId].CatsPos[Random.Range(0, RoomPosArray[RoomId].CatsPos.Length)];
    }

    public void UpdatePlayerStatsKomp()
    {
        // Power sits in one color tag and speed in another, while the graphics line has no color
        // tag.
        KompCharacter.text = "<color=#E05E5E>"+LangManager.Instance.lng.power + ": " + forceKomp.ToString()+"</color>\n"+ LangManager.Instance.lng.graphic + ": " + graficaKomp.ToString()+ "<color=#6EA5FF>\n" + LangManager.Instance.lng.speed + ": " + speedKomp.ToString()+"</color>";
        KompCorpus.sprite = SpriteKomp[PlayerSaves.instance.sv.roomSetting.corpus];
    }

    public void UpdateKompHar()
    {
        // The monitor adds only to graphics and operativka only to speed; with all indices at 0,
        // power is 60+10+30 = 100, graphics 10+10+55+25 = 100 and speed 50+15+30+5 = 100.
        forceKomp = CPUPower[PlayerSaves.instance.sv.roomSetting.cpu] + MotherPower[PlayerSaves.instance.sv.roomSetting.motherbBoard] + GPUPower[PlayerSaves.instance.sv.roomSetting.gpu];
        graficaKomp = CPUGraf[PlayerSaves.instance.sv.roomSetting.cpu] + MotherGraf[PlayerSaves.instance.sv.roomSetting.motherbBoard] + GPUGraf[PlayerSaves.instance.sv.roomSetting.gpu] + MonitorGraf[PlayerSaves.instance.sv.roomSetting.monitor];
        speedKomp = CPUSpeed[PlayerSaves.instance.sv.roomSetting.cpu] + MotherSpeed[PlayerSaves.instance.sv.roomSetting.motherbBoard] + GPUSpeed[PlayerSaves.instance.sv.roomSetting.gpu] + OperaSpeed[PlayerSaves.instance.sv.roomSetting.operativka];
        // Stats are recomputed before the text is refreshed, so the display always reflects the
        // current settings.
        UpdatePlayerStatsKomp();
    }
}

[System.Serializable]
public class RoomPos
{
    /// <summary>
    /// Per-room layout: the computer and Shkaf positions, the candidate cat spots and whether the
    /// window is shown.
    /// </summary>
    public Vector2 Computer;
    public Vector2 Shkaf;
    public Vector2[] CatsPos;
    public bool Window;
}
