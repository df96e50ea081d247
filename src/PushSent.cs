/*
 * Queues in-game news items and pop-up messages and shows them one at a time through Unity UI
 * objects. News goes into _newpaper through SetNews. PushNews draws the head item, PressActive
 * shows its response buttons after a delay, PressBuy or PressYesNo act on it, and CloseNews drops
 * it so ChekNews can show the next. Messages go into _sms through SetSMS; PushSMS shows each one
 * and removes it after eight seconds. ChekTimeEvent matches the saved calendar date against a
 * fixed list to queue dated news and apply unlocks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PushSent : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance being awakened; ChekTimeEvent and outside code reach this
    /// component through it.
    /// </summary>
    public static PushSent instance { get; set; }

    /// <summary>
    /// True while a news item is on screen or waiting. SetNews displays a new item at once only
    /// when this is false, and ChekNews clears it when the queue runs empty.
    /// </summary>
    private bool isNews = false;
    
    [Header("Главный Фон")]
    public GameObject Fons;

    [Header("Панели")]
    public GameObject PressPanel;
    /// <summary>
    /// PushNews indexes PanelNews by panel ids 0 to 3, and PressActive indexes PressNews by the
    /// head item's IdPress.
    /// </summary>
    public GameObject[] PanelNews, PressNews;
    
    [Header("Вкладка Смерти")]
    public Text infoDie;
    
    [Header("Вкладка новости")]
    public Text InfoNews,ZagalovokNews;
    /// <summary>
    /// In PushNews case 1, only the entry at the current item's IdFon is left active.
    /// </summary>
    public GameObject[] Izdat;

    [Header("Событие с Гарви")]
    public Text InfoSob;
    
    [Header("Rate AS")]
    public Text InfoRate;
    
    [Header("Сообщения")]
    public List<GameObject> SMS = new List<GameObject>();
    [Header("Префаб SMS")]
    public GameObject PrefabsSMS;
    [Header("Панель Информация")]
    public Transform PanelInf;
    /// <summary>
    /// Number of messages currently on screen; KolSMS-1 is the index of the newest entry in both
    /// SMS and _sms.
    /// </summary>
    private int KolSMS = 0;
    
    [Header("Pikabu")]
    public Text PikabuTE;

    [Header("Кнопки \"Die\"")] 
    public Button ReklamaDie,PolKapitDie;
    /// <summary>
    /// Index 0 is shown when the noads purchase is absent, and index 1 when it is present.
    /// </summary>
    public GameObject[] noads;

    [Header("Кнопки \"Credit\"")]
    public Button ReklamaCredit;
    
    public GameObject[] noadsCredit;
    
    
    /// <summary>
    /// First-in, first-out queue of news. Index 0 is the item being shown, and within this class
    /// only CloseNews removes it.
    /// </summary>
    private List<News> _newpaper = new List<News>();
    private List<SMS> _sms = new List<SMS>();

    /// <summary>
    /// While true, CloseNews leaves the game paused when it hides the news overlay.
    /// </summary>
    public bool StageOn = false;

    /// <summary>
    /// Names of the child objects under a message prefab's Panels object, indexed by SMS.id; id 0
    /// selects SMSpanel and id 2 selects LVLpanel.
    /// </summary>
    private string[] NameSmsChild = new[] { "SMSpanel", "", "LVLpanel" };
    
    
    
    public void ChangePikabu()
    {
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to
        // Funs.Length-1 can be picked.
        PikabuTE.text = LangManager.Instance.lng.Funs[UnityEngine.Random.Range(0, LangManager.Instance.lng.Funs.Length)];
    }


    public void SetSMS(string Name, string Inf, string Money, int Id = 0)
    {
        // The record is added and the count raised before PushSMS runs, because PushSMS reads the
        // newest message at index KolSMS-1.
        _sms.Add(new SMS(Name, Inf, Money, Id));
        KolSMS += 1;
        PushSMS();
    }
    

    /// <summary>
    /// Text1 becomes the item's headline and Text2 its body, because the News constructor takes the
    /// headline first. While another item is active, the new one only waits in the queue. For
    /// example, two calls in a row show the first item, and the second appears once CloseNews runs.
    /// </summary>
    public void SetNews(int idPanel, string Text1 = "", string Text2 = "", int idFon = 0, int idPress = 1, float time = 2f, int idAct = 0)
    {
        if (!isNews)
        {
            _newpaper.Add(new News(idPanel,Text1,Text2,idFon,idPress,time,idAct));
            isNews = true;
            PushNews(idPanel);
        }
        else
        {
            _newpaper.Add(new News(idPanel,Text1,Text2,idFon,idPress,time,idAct));
        }
    }
    
    private void PushSMS()
    {
        
        // The new object is appended so that SMS and _sms stay aligned by index.
        SMS.Add(Instantiate(PrefabsSMS, PanelInf));
        MenuManager.instance.ChatTutorsSound();
        var panel = SMS[KolSMS-1].transform.Find("Panels").Find(NameSmsChild[_sms[KolSMS-1].id]).gameObject;
        panel.SetActive(true);
        // Relies on the panel's Text children being in hierarchy order: money text, then info
        // text, then name.
        Text[] t = panel.GetComponentsInChildren<Text>();
        t[0].text = _sms[KolSMS - 1].MonText;
        t[1].text = _sms[KolSMS - 1].infText;
        t[2].text = _sms[KolSMS - 1].Name;
        // Places the new message at sibling index 1 under PanelInf, which pushes the earlier
        // messages that sat from index 1 onward down by one.
        SMS[KolSMS-1].transform.SetSiblingIndex(1);
        SMS[KolSMS-1].GetComponent<AttMoney>().PlayAnimOpen();
        // The close animation is started so that it ends at the eight-second mark; for example, a
        // 0.5 s AttMoneyClose clip starts at 7.5 s. Both timers act on index 0, which is the
        // matching message because every message gets the same delays and messages are added in
        // order.
        Invoke("CloseAnimSMS",8 - SMS[KolSMS-1].GetComponent<Animation>().GetClip("AttMoneyClose").length);
        Invoke("DestroiSMS",8);
    }

    private void CloseAnimSMS()
    {
        SMS[0].GetComponent<AttMoney>().PlayAnimClose();
    }

    /// <summary>
    /// Removes the oldest message from both lists and lowers the count, which keeps the KolSMS-1
    /// indexing in PushSMS valid.
    /// </summary>
    private void DestroiSMS()
    {
        KolSMS--;
        Destroy(SMS[0]);
        SMS.RemoveAt(0);
        _sms.RemoveAt(0);
    }
    
    /// <summary>
    /// Panel ids 0 to 3 pause the game, fill text from the head item and schedule the response
    /// buttons. Id 4 starts mini game 0, and id 5 opens a shop card. Higher ids do nothing. Ids 4
    /// and 5 neither pause the game nor schedule PressActive.
    /// </summary>
    public void PushNews(int id)
    {
        if (id < 4)
        {
            Fons.SetActive(true);
            // CloseNews undoes the pause and the mute set here.
            Times.instance.PauseAllGame(true);
            MenuManager.instance.KlavaMute(true);
            PanelNews[id].SetActive(true);
            switch (id)
            {
                case 0:
                    // The death panel shows the body text and refreshes its ad and capital
                    // buttons.
                    infoDie.text = _newpaper[0].NewsTE;
                    ChekReklamaDie();
                    break;
                case 1:
                    // Every Izdat image is hidden before the one for this item's IdFon is shown.
                    for (int i = 0; i < Izdat.Length; i++)
                    {
                        Izdat[i].SetActive(false);
                    }
                    Izdat[_newpaper[0].IdFon].SetActive(true);
                    InfoNews.text = _newpaper[0].NewsTE;
                    ZagalovokNews.text = _newpaper[0].NewsZagol;
                    break;
                case 2:
                    InfoSob.text = _newpaper[0].NewsTE;
                    // The credit ad button is refreshed only for items with IdPress 5.
                    if (_newpaper[0].IdPress == 5)
                    {
                        ChekReklamaCredit();
                    }
                    break;
                case 3:
                    InfoRate.text = _newpaper[0].NewsTE;
                    break;
            }
            // Response buttons appear after the item's Time delay, which defaults to 2 seconds in
            // SetNews.
            Invoke("PressActive",_newpaper[0].Time);
        }else if (id == 4)
        {
            MiniGame.instance.Start_minigame(0);
        }else
        if (id == 5) // OpenShopStudio
        {
            // IdPress 1 opens the plain card; any other value opens the worker card for the
            // studio.
            if (_newpaper[0].IdPress == 1)
            {
                ShopScript.instance.OpenCard();
            }else
            {
                ShopScript.instance.OpenCardWorkerinStudio(true);
            }
        }
    }

    /// <summary>
    /// Called through Invoke from PushNews; it shows the response panel chosen by the head item's
    /// IdPress.
    /// </summary>
    private void PressActive()
    {
        PressPanel.SetActive(true);
        PressNews[_newpaper[0].IdPress].SetActive(true);
    }
    
    /// <summary>
    /// Handler for the accept and decline buttons; the head item's Idact picks the action.
    /// Accepting with Idact 0 calls BuyPlatform without calling CloseNews, so the item stays queued
    /// until CloseNews runs. Idact values other than 0 and 1 do nothing.
    /// </summary>
    public void PressBuy(bool value)
    {
        if (value)
        {
            if (_newpaper[0].Idact == 0)
            {
                ConceptGame.instance.BuyPlatform();
            }
            else if (_newpaper[0].Idact == 1)
            {
                // isStudio is true only while ChangePlace runs and is reset to false right after
                // it.
                PlayerSaves.instance.sv.isStudio =  true;
                MenuManager.instance.ChangePlace();
                PlayerSaves.instance.sv.isStudio =  false;
                CloseNews();
            }
        }
        else
        {
            if (_newpaper[0].Idact == 0)
            { CloseNews();}else
            if (_newpaper[0].Idact == 1)
            {
                // Declining with Idact 1 sets the studio delay to 7 and queues a follow-up message
                // before the item is closed.
                PlayerSaves.instance.sv.delayStudioDelay = 7;
                SetSMS("Preston garvey","Я напишу позже","",0);
                CloseNews();
            }
        }
    }
    
    /// <summary>
    /// Only Idact 0 has an action here: accepting calls DeletEngien and closes, and declining just
    /// closes. Other Idact values leave the item open.
    /// </summary>
    public void PressYesNo(bool value)
    {
        if (value)
        {if (_newpaper[0].Idact == 0)
            {
                StudioScript.instance.DeletEngien();
                CloseNews();
            }}
        else
        {
                if (_newpaper[0].Idact == 0)
                { CloseNews(); }
        }
    }
    
    

    /// <summary>
    /// PolKapitDie is always enabled. Without the noads purchase, ReklamaDie is enabled only when
    /// AdManager reports an ad ready; with the purchase, it is enabled regardless.
    /// </summary>
    public void ChekReklamaDie()
    {
        PolKapitDie.interactable = true;
        
        if (!PurchaseManager.CheckBuyState("noads"))
        {  
            ReklamaDie.interactable = AdManager.Instance.CheckReadyAD();
            noads[0].SetActive(true);
            noads[1].SetActive(false);
        }
        else
        {
            ReklamaDie.interactable = true;
            noads[0].SetActive(false);
            noads[1].SetActive(true);
        }
    }

    /// <summary>
    /// Uses the same purchase and ad-ready rules as ChekReklamaDie, applied to the credit panel's
    /// button and its icon pair.
    /// </summary>
    public void ChekReklamaCredit()
    {
        if (!PurchaseManager.CheckBuyState("noads"))
        {
            ReklamaCredit.interactable = AdManager.Instance.CheckReadyAD();
            noadsCredit[0].SetActive(true);
            noadsCredit[1].SetActive(false);
        }
        else
        {
            ReklamaCredit.interactable = true;
            noadsCredit[0].SetActive(false);
            noadsCredit[1].SetActive(true);
        }
    }

    /// <summary>
    /// Hides the overlay and every news and response panel, then drops the head item and shows the
    /// next. This requires at least one queued item, because RemoveAt(0) on an empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void CloseNews()
    {
        Fons.SetActive(false);
        if(!StageOn)
        Times.instance.PauseAllGame(false);
        MenuManager.instance.KlavaMute(false);
        for (int i = 0; i < PanelNews.Length; i++)
        {
            PanelNews[i].SetActive(false);
        }

        for (int i = 0; i < PressNews.Length; i++)
        {
            PressNews[i].SetActive(false);
        }
        PressPanel.SetActive(false);
        _newpaper.RemoveAt(0);
        ChekNews();
    }

    /// <summary>
    /// Shows the new head item, or clears isNews so that the next SetNews call displays its item at
    /// once.
    /// </summary>
    public void ChekNews()
    {
        if (_newpaper.Count > 0)
        {
            PushNews(_newpaper[0].IdPanel);
        }
        else
        {
            isNews = false;
        }
    }


    /// <summary>
    /// Dates compared by ChekTimeEvent, each built from a two-digit day, month and year. Position i
    /// also selects NewsArray[i] and the switch case, so entries are paired with NewsArray by
    /// index.
    /// </summary>
    private string[] NewsTime = new string[]{

        "010107",
        "090107",
        "140307",
        "300307",
        "200407",
        "240407",
        "300507",
        "290607",
        "010707",
        "110707",
        "130707",
        "300707",
        "210807",
        "250907",
        "121007",
        "301007",
        "011107",
        "301107",
        "311207",
        "010208",
        "270308",
        "290408",
        "100608",
        "300608",
        "080708",
        "110708",
        "130708",
        "150708",
        "170708",
        "220808",
        "301008",
        "251108",
        "021208",
        "251208",
        "311208",
        "300109",
        "300209",
        "270309",
        "150409",
        "300509",
        "010609",
        "020609",
        "040609",
        "080609",
        "190609",
        "300609",
        "300809",
        "300909",
        "301009",
        "301109",
        "171209",
        "311209",
        "210110",
        "090210",
        "300310",
        "270410",
        "010610",
        "040610",
        "070610",
        "150610",
        "170610",
        "240610",
        "290610",
        "270710",
        "300810",
        "280910",
        "121010",
        "301110",
        "181210",
        "311210",
        "020111",
        "250111",
        "130211",
        "250211",
        "300311",
        "210411",
        "170511",
        "180511",
        "010611",
        "070611",
        "090611",
        "210611",
        "190711",
        "300811",
        "300911",
        "141011",
        "301011",
        "301111",
        "201211",
        "311211",
        "300112",
        "030212",
        "300212",
        "300312",
        "240412",
        "030512",
        "140512",
        "010612",
        "050612",
        "070612",
        "200612",
        "120912",
        "210912",
        "300912",
        "301012",
        "131112",
        "141212",
        "211212",
        "311212",
        "150313",
        "260413",
        "070613",
        "100613",
        "130613",
        "060813",
        "100913",
        "281113",
        "311213",
        "250214",
        "110414",
        "070614",
        "090614",
        "120614",
        "140714",
        "090914",
        "260914",
        "311214",
        "010315",
        "150415",
        "070615",
        "160615",
        "180615",
        "070715",
        "090915",
        "311215",
        "210216",
        "110316",
        "280516",
        "070616",
        "120616",
        "160616",
        "070916",
        "041016",
        "101116",
        "311216",
        "290317",
        "210417",
        "070617",
        "130617",
        "150617",
        "280617",
        "120917",
        "101017",
        "071117",
        "051217"
    };

    /// <summary>
    /// Builds the save's date by padding day, mouth and year to two digits; for example, day 1,
    /// mouth 1, year 7 gives 010107. On the first match it queues a panel-1 item from NewsArray[i],
    /// with that entry's id as the Izdat index, then applies the unlocks tied to i. If nothing
    /// matches, nothing happens.
    /// </summary>
    public void ChekTimeEvent()
    {
        var date = PlayerSaves.instance.sv.day.ToString("00") + PlayerSaves.instance.sv.mouth.ToString("00") + PlayerSaves.instance.sv.year.ToString("00");
        for (int i = 0; i < NewsTime.Length; i++)
        {
            if (date == NewsTime[i])
            {
                SetNews(1, 
                    LangManager.Instance.lng.NewsArray[i].Text1, 
                    LangManager.Instance.lng.NewsArray[i].Text2, 
                    LangManager.Instance.lng.NewsArray[i].id, 1);
                // Cases set unlock flags for platforms, consoles or phones in the save, refresh
                // the platform list or shop, and send a shop message. Any SetNews or SetSMS call
                // made here waits behind the item just queued.
                switch (i)
                {
                    case 4:
                        PlayerSaves.instance.sv.unlocPlatformsTime[5] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[2] = true;
                        // Several platform unlocks also reset delayProcPlatform to 0.
                        PlayerSaves.instance.sv.delayProcPlatform = 0;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        
                        break;
                    case 7:
                        PlayerSaves.instance.sv.unlockPhoneTime[1] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 16:
                        PlayerSaves.instance.sv.unlocPlatformsTime[6] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[3] = true;
                        PlayerSaves.instance.sv.delayProcPlatform = 0;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        
                        break;
                    case 18: 
                        // Queues a panel-2 event with IdPress 1 and the player's name in its body;
                        // it appears after the dated item is closed.
                        instance.SetNews(2, "", "<size=18>"+PlayerSaves.instance.sv.namePlayer+
                                                  "!</size>\nТут такое дело... Вообщем <color=#1A7EA7>я купил кота</color>, и оказалось <color=#1A7EA7>у меня</color> на него <color=#1A7EA7>аллергия</color>, <color=#1A7EA7>теперь он твой</color>.\n\nКстати, <color=#1A7EA7>он иногда приносит вещи</color>, следи за пончиком!", 0, 1);
                        RoomManager.instance.ActiveCat();
                        break;
                    case 25: 
                        PlayerSaves.instance.sv.unlockPhoneTime[2] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 44: 
                        PlayerSaves.instance.sv.unlockPhoneTime[3] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 61: 
                        PlayerSaves.instance.sv.unlockPhoneTime[4] = true;
                        PlayerSaves.instance.sv.unlockPhoneTime[5] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 77: 
                        PlayerSaves.instance.sv.unlockPhoneTime[7] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 85: 
                        PlayerSaves.instance.sv.unlockPhoneTime[6] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 100: 
                        PlayerSaves.instance.sv.unlockPhoneTime[9] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 106: 
                        PlayerSaves.instance.sv.unlockPhoneTime[8] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 110: 
                        PlayerSaves.instance.sv.unlockPhoneTime[10] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 115: 
                        PlayerSaves.instance.sv.unlockPhoneTime[11] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 116: 
                        PlayerSaves.instance.sv.unlocPlatformsTime[7] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[4] = true;
                        PlayerSaves.instance.sv.delayProcPlatform = 0;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 119: 
                        PlayerSaves.instance.sv.unlockPhoneTime[12] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 124: 
                        PlayerSaves.instance.sv.unlockPhoneTime[13] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 125:
                        PlayerSaves.instance.sv.unlocPlatformsTime[8] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[5] = true;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        
                        break; 
                    case 128: 
                        PlayerSaves.instance.sv.unlockPhoneTime[14] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 133: 
                        PlayerSaves.instance.sv.unlockPhoneTime[15] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 136: 
                        PlayerSaves.instance.sv.unlockPhoneTime[16] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 141:
                        PlayerSaves.instance.sv.unlockPhoneTime[17] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break; 
                    case 142: 
                        PlayerSaves.instance.sv.unlockPhoneTime[18] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 143: 
                        PlayerSaves.instance.sv.unlocPlatformsTime[9] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[6] = true;
                        PlayerSaves.instance.sv.delayProcPlatform = 0;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 146: 
                        PlayerSaves.instance.sv.unlockPhoneTime[19] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 151: 
                        PlayerSaves.instance.sv.unlockPhoneTime[20] = true;
                        PlayerSaves.instance.sv.unlockPhoneTime[21] = true;
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 153: 
                        PlayerSaves.instance.sv.unlocPlatformsTime[10] = true;
                        PlayerSaves.instance.sv.unlockConsoleTime[7] = true;
                        PlayerSaves.instance.sv.delayProcPlatform = 0;
                        ConceptGame.instance.ViewPlatforms();
                        ShopScript.instance.ViewIvidel();
                        instance.SetSMS("Ividel","В магазине доступен новый продукт!","",0);
                        break;
                    case 154: 
                        // Queues a panel-3 item with IdPress 2, shown after the dated item closes.
                        instance.SetNews(3, "", "Привет, <size=18>"+PlayerSaves.instance.sv.namePlayer+
                                                  "!</size>\n\nМы страемся сделать игру <color=#1A7EA7>лучше и качественней</color>, поэтому если у тебя есть свободные <color=#1A7EA7>30 секунд</color> ты можешь оставить <color=#1A7EA7>нам отзыв</color>!", 0, 2);
                        break; 
                    
                }
                // Stops searching at the first matching date.
                break;
            }
        }
    }
    
    
    private void Awake()
    {
        // Registers this component as the shared instance.
        instance = this;
    }
}


/// <summary>
/// Record for one queued news item. IdPanel picks the panel in PushNews, IdFon the Izdat image,
/// IdPress the response panel, Time the delay before it, and Idact the action in PressBuy or
/// PressYesNo.
/// </summary>
public class News
{
    public int IdPanel;
    public string NewsTE;
    public string NewsZagol;
    public int IdFon;
    public int IdPress;
    public float Time;
    public int Idact;

    /// <summary>
    /// Takes the headline before the body, which is why SetNews passes Text1 before Text2.
    /// </summary>
    public News(int _idPanel, string _newsZagol, string _newsTE, int _idFon, int _idPress, float _time, int _idact)
    {
        IdPanel = _idPanel;
        NewsTE = _newsTE;
        NewsZagol = _newsZagol;
        IdFon = _idFon;
        IdPress = _idPress;
        Time = _time;
        Idact = _idact;
    }
}

/// <summary>
/// Record for one pop-up message; id selects the sub-panel through NameSmsChild.
/// </summary>
public class SMS
{
    public string Name;
    public string infText;
    public string MonText;
    public int id;


    public SMS(string _name, string _infText, string _monText, int _id)
    {
        Name = _name;
        infText = _infText;
        MonText = _monText;
        id = _id;
    }
}
