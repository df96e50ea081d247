/*
 * Runs the freelance offer board: each slot in PlayerSaves.sv.frilanceWork is either an offer or a
 * waiting period, and the entries of the UI arrays at the same index show it. CreatFrilance fills
 * a slot with a random deadline, task counts and pay. UpdateFrilance advances the counters,
 * regenerates slots and then redraws through ViewFrilance. SelectFrilance starts a job from a slot
 * and makes the slot wait; EndFrilance later pays or fines from selectFrilanceWork. A slot's ready
 * flag is the shared switch: false shows an offer, true shows the wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class Frilance : MonoBehaviour
{
    /// <summary>
    /// The loops index frilanceWork and every UI array with the same i up to workFrilance.Length,
    /// so each must be at least that long.
    /// </summary>
    [Header("Блоки")]
    public GameObject[] workFrilance;
    public GameObject[] delayFrilance;
    [Header("Блоки работы")]
    public Text[] IzdatelTE;
    public Text[] WorkInf1TE;
    public Text[] WorkInf2TE;
    public Text[] MoneyTE;
    public Text[] SrokTE;
    public Text[] SharTexnolTE;
    public Text[] SharDisianTE;
    [Header("Кнопки блоков")]
    public Sprite[] ChangerSprite;
    public Image[] WaitButton;
    public Button[] JobSelectButton;
    [Header("Время до работы")]
    public Text[] delayWork;

    private float updateDelayTexnol;
    private float updateDelayDisain;
    private float deltaUpdate;

    public static Frilance instance { get; set; }

    void Awake()
    {
        instance = this;
    }

    private void CreatFrilance(int id)
    {
        PlayerSaves.instance.sv.frilanceWork[id].izdatel = Random.Range(0, LangManager.Instance.lng.IzdatelFrilance.Length);
        PlayerSaves.instance.sv.frilanceWork[id].idWork = Random.Range(0, LangManager.Instance.lng.JobsFrilance.Length);
        // Int Range excludes the maximum, so day is 2..25 and timeWork 10..125; day 10 gives
        // timeWork 50 and reloadTime 15.
        int day = Random.Range(2, 26);// Генерация к-ва дней
        float timeWork = day * 5f;//Перевод к-ва дней в к-во часов
        PlayerSaves.instance.sv.frilanceWork[id].timeWork = timeWork; //Запись в сохранения
        PlayerSaves.instance.sv.frilanceWork[id].allTimeWork = timeWork; //Запись END в сохранения
        PlayerSaves.instance.sv.frilanceWork[id].reloadTime = (int)(day * 1.5f);//Запись перезагрузки в сохранения

        int tDisain = 0;//Доп правка задач. дизайн задачи
        int tTexnol = 0;//Доп правка задач. Тех.задачи

        float t = 0;//Доп перебор для врмени

        deltaUpdate = PlayerStats.instance.ps.TexnolForce;//Выбираем КД генерации приемя задачи (ТЕХНИЧСКИЕ)
        // One roll per TexnolForce step until t passes timeWork; t is tested before it grows, so
        // force 10 and timeWork 50 give six rolls, each succeeding with chance 0.75, about 4.5
        // tasks. TexnolForce must be positive for the loop to end.
        while (t <= timeWork)
        {
            t += deltaUpdate;
            if (Random.Range(0f, 2f) > 0.5f)//Шанс выподения задачи
            {
                tTexnol += 1;
            }
            deltaUpdate = PlayerStats.instance.ps.TexnolForce;
        }
        deltaUpdate = PlayerStats.instance.ps.DisainForce;
        t = 0;
        while (t <= timeWork)
        {
            t += deltaUpdate;
            if (Random.Range(0f, 2f) > 0.5f)//Шанс выподения задачи
            {
                tDisain += 1;
            }
            deltaUpdate = PlayerStats.instance.ps.DisainForce;
        }
        //Увелечение зарплаты при получении студии
        if (PlayerSaves.instance.sv.isStudio)
        {
            // One for the player plus one per worker with inPlace set, so two such workers triple
            // both counts and with them the pay.
            int workCount = 1;
            for (int i = 0; i < PlayerSaves.instance.sv.Studio.ListWorker.Length; i++)
            {
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace)
                {
                    workCount += 1;
                }
            }
            tTexnol *= workCount;
            tDisain *= workCount;
        }
        // Half the offers (type 0) are cut: Range(n / 3, n + 1) picks from n / 3 to n, so 6 tasks
        // become 2..6.
        int type = Random.Range(0, 2);
        if (type == 0)
        {
            tTexnol = Random.Range(tTexnol / 3, tTexnol + 1);//0.3-1 часть от возможных задач
            tDisain = Random.Range(tDisain / 3, tDisain + 1);//0.3-1 часть от возможных задач
        }
        Debug.Log(type);
        PlayerSaves.instance.sv.frilanceWork[id].texnolShar = tTexnol;
        PlayerSaves.instance.sv.frilanceWork[id].disainShar = tDisain;
        // The rate is 35..69, so 4 technical and 3 design tasks at rate 50 pay 350.
        PlayerSaves.instance.sv.frilanceWork[id].moneyWork = (tDisain + tTexnol) * Random.Range(35, 70); //Считаем зп и записываем
        PlayerSaves.instance.sv.frilanceWork[id].ready = false;//Готовы работаь
    }

    public void ViewFrilance()
    {
        for (int i = 0; i < workFrilance.Length; i++)
        {
            if (!PlayerSaves.instance.sv.frilanceWork[i].ready)
            {
                workFrilance[i].SetActive(true);
                delayFrilance[i].SetActive(false);
                IzdatelTE[i].text = LangManager.Instance.lng.IzdatelFrilance[PlayerSaves.instance.sv.frilanceWork[i].izdatel];
                WorkInf1TE[i].text = LangManager.Instance.lng.JobsFrilance[PlayerSaves.instance.sv.frilanceWork[i].idWork].string2[0];
                WorkInf2TE[i].text = LangManager.Instance.lng.JobsFrilance[PlayerSaves.instance.sv.frilanceWork[i].idWork].string2[1];
                SrokTE[i].text = "Срок: <color=#A90018>" + (PlayerSaves.instance.sv.frilanceWork[i].timeWork / 5).ToString() + " д.</color>";
                SharTexnolTE[i].text = PlayerSaves.instance.sv.frilanceWork[i].texnolShar.ToString();
                SharDisianTE[i].text = PlayerSaves.instance.sv.frilanceWork[i].disainShar.ToString();
                MoneyTE[i].text = PlayerSaves.instance.sv.frilanceWork[i].moneyWork.ToString();
                // While a job or game creation runs, offers stay visible but locked;
                // ChangerSprite[1] marks locked, [0] open.
                if (PlayerSaves.instance.sv.workBool || PlayerSaves.instance.sv.gameCreatBool)//Если нажата кнопка
                {
                    WaitButton[i].sprite = ChangerSprite[1];
                    JobSelectButton[i].interactable = false;
                }
                else//Если кнопка не нажата
                {
                    WaitButton[i].sprite = ChangerSprite[0];
                    JobSelectButton[i].interactable = true;
                }

            }
            else
            {
                workFrilance[i].SetActive(false);
                delayFrilance[i].SetActive(true);
                // Adding one means a slot whose delayWork has reached zero still reads one day
                // until the next update replaces it.
                delayWork[i].text = "Новое задание через:\n<color=#A90018>" + (PlayerSaves.instance.sv.frilanceWork[i].delayWork + 1).ToString() + " д.</color>";//Написать время работы
            }
        }
    }
    /// <summary>
    /// A waiting slot counts delayWork down and, at zero with ready still set, gets a new offer. An
    /// offer counts reloadTime down only while MenuManager.instance.JobsB is false, and is replaced
    /// at zero, so reloadTime 15 is replaced on the sixteenth such call.
    /// </summary>
    public void UpdateFrilance()
    {
        for (int i = 0; i < workFrilance.Length; i++)
        {
            if (PlayerSaves.instance.sv.frilanceWork[i].delayWork > 0)//Если в задержке
            {
                PlayerSaves.instance.sv.frilanceWork[i].delayWork--;
            }
            else if (PlayerSaves.instance.sv.frilanceWork[i].ready)//Если готовы но не в задержке
            {
                CreatFrilance(i);
            }
            // ready may have just been cleared by CreatFrilance above, so a fresh offer can lose a
            // reloadTime step in the same call.
            if (!MenuManager.instance.JobsB && !PlayerSaves.instance.sv.frilanceWork[i].ready)
            {
                if (PlayerSaves.instance.sv.frilanceWork[i].reloadTime > 0)
                {
                    PlayerSaves.instance.sv.frilanceWork[i].reloadTime--;
                }
                else if (PlayerSaves.instance.sv.frilanceWork[i].reloadTime == 0)
                {
                    CreatFrilance(i);
                }
            }
        }
        ViewFrilance();
    }

    public void SelectFrilance(int Number)
    {
        // EndFrilance works only from selectFrilanceWork, so the slot can be reset below without
        // touching the running job.
        PlayerSaves.instance.sv.selectFrilanceWork = new FrilanceWork(PlayerSaves.instance.sv.frilanceWork[Number]); //Выбирается нашп фриланс, он записывается в переменую
        MenuManager.instance.JobsPanel();
        // Set before the ViewFrilance call at the end so the other offers are drawn locked.
        PlayerSaves.instance.sv.workBool = true;
        // The slot then waits 7..24 updates before a new offer appears in it.
        PlayerSaves.instance.sv.frilanceWork[Number].delayWork = Random.Range(7, 25);//Генервция задержки
        PlayerSaves.instance.sv.frilanceWork[Number].ready = true;//готовы выдать новый
        // Drawn from 5 up to one below the task total; 20 tasks give 5..19.
        PlayerSaves.instance.sv.selectFrilanceWork.MGDelay = Random.Range(5, PlayerSaves.instance.sv.selectFrilanceWork.texnolShar + PlayerSaves.instance.sv.selectFrilanceWork.disainShar);
        MenuManager.instance.StartWork();
        ViewFrilance();
    }

    /// <summary>
    /// With timeWork at least 0 and both task counts at or below zero, the full pay is credited;
    /// with timeWork negative and either count zero or more, 35% is fined, truncated, so pay 1001
    /// costs 350. With time left and tasks open nothing happens and the job goes on.
    /// </summary>
    public void EndFrilance()
    {
        int moneyWork = PlayerSaves.instance.sv.selectFrilanceWork.moneyWork;
        if (PlayerSaves.instance.sv.selectFrilanceWork.timeWork >= 0 && PlayerSaves.instance.sv.selectFrilanceWork.texnolShar <= 0 && PlayerSaves.instance.sv.selectFrilanceWork.disainShar <= 0)
        {
            PlayerStats.instance.ChangeMoney(false, new Securelong(moneyWork));//Добавление денег
            PushSent.instance.SetSMS("CodeHunter", "С вами приятно иметь дело! Вот обещанная сумма.", "<color=#30B454>+" + moneyWork.ToString() + "</color>", 0);

            // allMoney is also the score GoogleOnline reports to the money leaderboard.
            PlayerSaves.instance.sv.statsPlayer.allMoney += moneyWork;
            PlayerSaves.instance.sv.statsPlayer.moneyFrillance += moneyWork;

            EndFrillanceNULL();
        }
        else if (PlayerSaves.instance.sv.selectFrilanceWork.timeWork < 0)
        {
            if (PlayerSaves.instance.sv.selectFrilanceWork.texnolShar >= 0 || PlayerSaves.instance.sv.selectFrilanceWork.disainShar >= 0)
            {
                PlayerStats.instance.ChangeMoney(true, new Securelong((long)(moneyWork * 0.35f)));//Списание неустойки
                PushSent.instance.SetSMS("CodeHunter", "Вы не вошли в срок работы. Прошу выплатить неустойку!", "<color=#C93131>-" + ((long)(moneyWork * 0.35f)).ToString() + "</color>", 0);

                EndFrillanceNULL();
            }
        }
    }
    /// <summary>
    /// Shared exit for pay and fine: clearing workBool before ViewFrilance unlocks the offer
    /// buttons.
    /// </summary>
    private void EndFrillanceNULL()
    {
        MenuManager.instance.Animators(false);
        PlayerSaves.instance.sv.workBool = false;
        ViewFrilance();
        MenuManager.instance.ChekButtonCreat();
    }
}
