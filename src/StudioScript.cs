/*
 * Runs the studio screen and its side panels from the shared PlayerSaves state. Start fills fixed
 * pools of ball objects for each worker card and for the player card. UpdateStudio and
 * UpdateWorker redraw the building and the cards. UpdateEnergiWorker and Update drain energy and
 * fire timed "+1" balls while freelance work or game creation is running. The Plus/Minus methods
 * pick the next pooled ball and change the counters in the save. The same class also pays wages
 * and upkeep, runs the building upgrade tab, and runs a three-step engine creation wizard. In that
 * wizard, ChangeStageCreatEngien, ViewFunctionStage, SelectFunctionStage and ConfigureStage share
 * Stage, stageFunc, FuncArray and the running cost totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudioScript : MonoBehaviour
{
    /// <summary>
    /// Sets the static instance in Awake so that other scripts can reach it from their own Start,
    /// which Unity runs after every Awake.
    /// </summary>
    private void Awake()
    {
        StudioScript.instance = this;
    }

	/// <summary>
	/// Builds three pools of 8 workers × 6 balls (design, tech, bag) plus the player-card pools.
	/// Each ball is parented under the "SharPannel" child of its card. This needs at least 8
	/// entries in Workerobj and a MenuManager.instance already assigned.
	/// </summary>
	void Start()
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                this.SharikPoolDisain[i, j] = Instantiate(MenuManager.instance.PrefDisain, this.Workerobj[i].transform.Find("SharPannel")).GetComponent<Balls>();

            }
        }
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                this.SharikPoolTexnol[i, j] = Instantiate(MenuManager.instance.PrefTexnol, this.Workerobj[i].transform.Find("SharPannel")).GetComponent<Balls>();
            }
        }
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                this.SharikPoolBag[i, j] = Instantiate(MenuManager.instance.PrefBag, this.Workerobj[i].transform.Find("SharPannel")).GetComponent<Balls>();
            }
        }
        // The player-card pools take their lengths from the arrays as serialized, so the inspector
        // size decides how many balls are spawned here.
        for (int i = 0; i < SharikPoolDisainGG.Length; i++)
        {
            this.SharikPoolDisainGG[i] = Instantiate(MenuManager.instance.PrefDisain, this.GGobj.transform.Find("SharPannel")).GetComponent<Balls>();
        }
        for (int i = 0; i < SharikPoolTexnolGG.Length; i++)
        {
            this.SharikPoolTexnolGG[i] = Instantiate(MenuManager.instance.PrefTexnol, this.GGobj.transform.Find("SharPannel")).GetComponent<Balls>();
        }
        for (int i = 0; i < SharikPoolBagGG.Length; i++)
        {
            this.SharikPoolBagGG[i] = Instantiate(MenuManager.instance.PrefBag, this.GGobj.transform.Find("SharPannel")).GetComponent<Balls>();
        }
    }
    public static StudioScript instance { get; set; }

    /// <summary>
    /// Picks the building sprite by studio Number, then by upgrade Stage, and moves the radio to
    /// that layout's position before redrawing the cards.
    /// </summary>
    public void UpdateStudio()
    {
        StudioImg.sprite = Studios[PlayerSaves.instance.sv.Studio.Number].StudioSprite[PlayerSaves.instance.sv.Studio.Stage];
        Radio.localPosition = Studios[PlayerSaves.instance.sv.Studio.Number].RadioPos;
        UpdateWorker();
        UpdateGG();
    }
    public void UpdateWorker()
    {
        // Loops over the seat count of the current layout, not over ListWorker. ListWorker and
        // Workerobj must therefore hold at least that many entries.
        for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace)
            {
                Workerobj[i].SetActive(true);
                // Places the card at the layout's seat position, so cards move whenever the studio
                // Number changes.
                Workerobj[i].GetComponent<RectTransform>().localPosition = Studios[PlayerSaves.instance.sv.Studio.Number].Worker[i];
                Workerobj[i].GetComponent<Image>().sprite = ShopScript.instance.CardFonSprite[PlayerSaves.instance.sv.Studio.ListWorker[i].Class];
                // GetComponentsInChildren includes the card's own components and skips inactive
                // children. So Image[0] is the card background set above, Image[1] is the energy
                // bar and Image[2] is the avatar, in hierarchy order. Reordering the prefab
                // children changes which element each index hits.
                Text TE = Workerobj[i].GetComponentsInChildren<Text>()[1];
                Image IMG = Workerobj[i].GetComponentsInChildren<Image>()[2];
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].isMan)
                {
                    TE.text = LangManager.Instance.lng.FirstNameM[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    IMG.sprite = WorkerM[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                else
                {
                    TE.text = LangManager.Instance.lng.FirstNameG[PlayerSaves.instance.sv.Studio.ListWorker[i].FirstName];
                    IMG.sprite = WorkerG[PlayerSaves.instance.sv.Studio.ListWorker[i].AvatarID];
                }
                // The energy bar fill is the ratio of current to maximum energy. For example, 30
                // of 120 gives 0.25.
                Workerobj[i].GetComponentsInChildren<Image>()[1].fillAmount = (float)PlayerSaves.instance.sv.Studio.ListWorker[i].energi / (float)PlayerSaves.instance.sv.Studio.ListWorker[i].maxEnergi;
                // A worker who is still resting (delayStopWork above 0) gets a gray avatar.
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork > 0)
                {
                    IMG.color = Color.gray;
                }
                else
                {
                    IMG.color = Color.white;
                }
            }
            else
            {
                // Seats with no worker hide their card, but the card's timers and ball pools stay
                // allocated.
                Workerobj[i].SetActive(false);
            }
        }
    }
    public void UpdateGG()
    {
        GGobj.GetComponent<RectTransform>().localPosition = Studios[PlayerSaves.instance.sv.Studio.Number].GG;
        // The player's energy is scaled against 100 for the bar.
        GGobj.GetComponentsInChildren<Image>()[1].fillAmount = PlayerSaves.instance.sv.energi / 100;
    }

    /// <summary>
    /// Applies one energy tick to every seat. A resting worker only counts down the rest. A worker
    /// at 0 energy starts a rest, gets full energy at once, and skips this tick. Everyone else
    /// gains 3 and pays 8 during freelance or 9 during game creation, clamped to the range from 0
    /// to maxEnergi. Example during freelance: 12 → 7 → 2 → 0 (−3 clamped), and the next tick
    /// starts a rest.
    /// </summary>
    public void UpdateEnergiWorker()
    {
        for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork == 0)
            {
                if (PlayerSaves.instance.sv.Studio.ListWorker[i].energi == 0)
                {
                    // The integer overload of Random.Range excludes its upper bound, so the rest
                    // lasts 3 to 7 ticks.
                    PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork = Random.Range(3, 8);
                    PlayerSaves.instance.sv.Studio.ListWorker[i].energi = PlayerSaves.instance.sv.Studio.ListWorker[i].maxEnergi;
                    // Redraws all cards mid-loop so the new gray avatar shows at once.
                    UpdateWorker();
                    continue;
                }
            }
            else
            {
                // A resting worker gains no energy; the rest only counts down.
                PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork--;
                continue;
            }

            // Execution reaches here only with delayStopWork at 0. The avatar is set white here,
            // which clears the gray left from a rest that just ended.
            Image IMG = Workerobj[i].GetComponentsInChildren<Image>()[2];
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork > 0)
            {
                IMG.color = Color.gray;
            }
            else
            {
                IMG.color = Color.white;
            }
            // The net change per tick is +3 when idle, −5 during freelance and −6 during game
            // creation. The freelance cost wins if both flags are set.
            PlayerSaves.instance.sv.Studio.ListWorker[i].energi = Mathf.Clamp(PlayerSaves.instance.sv.Studio.ListWorker[i].energi + 3 - (PlayerSaves.instance.sv.workBool == true ? 8 : PlayerSaves.instance.sv.gameCreatBool == true ? 9 : 0), 0, PlayerSaves.instance.sv.Studio.ListWorker[i].maxEnergi);

            Workerobj[i].GetComponentsInChildren<Image>()[1].fillAmount = (float)PlayerSaves.instance.sv.Studio.ListWorker[i].energi / (float)PlayerSaves.instance.sv.Studio.ListWorker[i].maxEnergi;
        }
    }

    private void Update()
    {
        // Nothing ticks while the game is paused, not started, or when the studio mode is off.
        if (Times.instance.pauseBool == false && Times.instance.GameOn == true && PlayerSaves.instance.sv.isStudio == true)
        {
            if (PlayerSaves.instance.sv.workBool)
            {
                //Если есть фриланс, то проходимся по массиву персонала
                for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
                {
                    // Only workers who are not resting produce balls. Each has its own tech and
                    // design timers, compared with Time.time.
                    if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork == 0)
                    {
                        // Tech balls are only rolled while the freelance order still needs tech
                        // points.
                        if (PlayerSaves.instance.sv.selectFrilanceWork.texnolShar > 0 && Time.time >= frillanceDeltaTexnol[i])
                        {
                            // Sets the interval in seconds to the next roll. It is 2 minus a part
                            // that grows with the worker's stat and Speed, with jitter in [−0.1,
                            // 0.11). With both stats at 0 it is 1.4375 s; with both at 1000 it is
                            // 2 − (0.3515625 + 0.5859375 + 0.5625) = 0.5 s.
                            deltaUpdate = 2f - ((0.3515625f * PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol / 1000) + (0.5859375f * PlayerSaves.instance.sv.Studio.ListWorker[i].Speed / 1000) + 0.5625f) + Random.Range(-0.1f, 0.11f);
                            frillanceDeltaTexnol[i] = Time.time + deltaUpdate;
                            // The roll passes when the value lands in (0.5, 2), which is about a
                            // 75% chance per timer tick.
                            if (Random.Range(0f, 2f) > 0.5f)
                            {
                                PlusTexnolAct(true, i);
                            }
                        }
                        // The same timer and 75% roll are applied to design, gated on the
                        // remaining design points.
                        if (PlayerSaves.instance.sv.selectFrilanceWork.disainShar > 0 && Time.time >= frillanceDeltaDisain[i])
                        {
                            deltaUpdate = 2f - ((0.3515625f * PlayerSaves.instance.sv.Studio.ListWorker[i].Disain / 1000) + (0.5859375f * PlayerSaves.instance.sv.Studio.ListWorker[i].Speed / 1000) + 0.5625f) + Random.Range(-0.1f, 0.11f);
                            frillanceDeltaDisain[i] = Time.time + deltaUpdate;
                            if (Random.Range(0f, 2f) > 0.5f)
                            {
                                PlusDisainAct(true, i);
                            }
                        }
                    }
                }
            }
            else if (PlayerSaves.instance.sv.gameCreatBool)
            {
                // During game creation, balls are only produced while the PlayerStats Stage flag
                // is on and before creation stage 4. At stage 4 only the bag spending below runs.
                if (PlayerStats.instance.Stage == true && PlayerSaves.instance.sv.CreatGame.Stage != 4)
                {
                    for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
                    {
                        if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork == 0)
                        {
                            if (Time.time >= creatgameDeltaTexnol[i])
                            {
                                deltaUpdate = 2f - ((0.3515625f * PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol / 1000) + (0.5859375f * PlayerSaves.instance.sv.Studio.ListWorker[i].Speed / 1000) + 0.5625f) + Random.Range(-0.1f, 0.11f);
                                creatgameDeltaTexnol[i] = Time.time + deltaUpdate;
                                // GameKoefTexnol holds a percent chance for a tech ball. Its row
                                // is the creation stage minus 1, so the stage must be at least 1,
                                // and its column is the current StageTimeInt. If the roll fails,
                                // there is a second 30% roll for a bag ball. For example, with 70%
                                // the bag chance per tick is 0.3 × 0.3 = 9%.
                                if (Random.Range(0f, 100f) < MiniIndi.instance.GameKoefTexnol[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt])
                                {
                                    PlusTexnolAct(false, i);
                                }
                                else if (Random.Range(0f, 100f) < 30)
                                {
                                    PlusBagAct(i);
                                }
                            }
                            // The design timer uses the same interval formula as the tech timer
                            // above, including the Texnol stat.
                            if (Time.time >= creatgameDeltaDisain[i])
                            {
                                deltaUpdate = 2f - ((0.3515625f * PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol / 1000) + (0.5859375f * PlayerSaves.instance.sv.Studio.ListWorker[i].Speed / 1000) + 0.5625f) + Random.Range(-0.1f, 0.11f);
                                creatgameDeltaDisain[i] = Time.time + deltaUpdate;
                                // Design uses the complement of the same percentage (roll ≥ p).
                                // Tech and design therefore split the balls by p and 100 − p, each
                                // on its own timer.
                                if (Random.Range(0f, 100f) >= MiniIndi.instance.GameKoefTexnol[PlayerSaves.instance.sv.CreatGame.Stage - 1, (int)PlayerSaves.instance.sv.CreatGame.StageTimeInt])
                                {
                                    PlusDisainAct(false, i);
                                }
                                else if (Random.Range(0f, 100f) < 30)
                                {
                                    PlusBagAct(i);
                                }
                            }
                        }
                    }
                    
                }
                //Анимация мешка
                for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
                {
                    // At creation stage 4, each non-resting worker keeps spending bag points while
                    // any remain. OpenEndCreatGame is invoked again on every frame for every such
                    // worker until BagBall reaches 0.
                    if (PlayerSaves.instance.sv.Studio.ListWorker[i].delayStopWork == 0 && PlayerSaves.instance.sv.CreatGame.Stage == 4 && PlayerSaves.instance.sv.CreatGame.BagBall > 0)
                    {
                        MinusBag(i);
                        RelizGameScript.instance.OpenEndCreatGame();
                    }
                }
            }
        }
    }
    
    //Рандомная трата мешка
    void MinusBag(int i)
    {
        // A per-seat timer limits bag spending. Its jitter is 0.5 to 1.5 s, so with zero stats a
        // worker waits 1.9375 to 2.9375 s between rolls.
        if (Time.time >= creatgameDelatBag[i])
        {
            deltaUpdate = 2f - ((0.3515625f * PlayerSaves.instance.sv.Studio.ListWorker[i].Texnol / 1000) + (0.5859375f * PlayerSaves.instance.sv.Studio.ListWorker[i].Speed / 1000) + 0.5625f) + Random.Range(0.5f, 1.5f);
            creatgameDelatBag[i] = Time.time + deltaUpdate;
            // The roll passes when the value lands in (0.5, 2.5), which is an 80% chance to remove
            // one bag point.
            if (Random.Range(0f, 2.5f) > 0.5f)
            {
                MinusBagAct(i);
            }
        }
    }
    
    /// <summary>
    /// Plays the next tech ball from this worker's ring of 6. In freelance it uses up one required
    /// point of the order; otherwise it adds a tech ball to the game in progress. The coroutine
    /// gets the ball's "TexnolBall" animation length so MenuManager can time its text update.
    /// </summary>
    public void PlusTexnolAct(bool isFrillance, int id)
    {
        SharikPoolTexnol[id, NumT[id]].PlayAnim();
        SharikPoolTexnol[id, NumT[id]].SetText("+1");
        if (isFrillance)
        {
            PlayerSaves.instance.sv.selectFrilanceWork.texnolShar--;
        }
        else
        {
            PlayerSaves.instance.sv.CreatGame.TexnolBall++;
        }
        StartCoroutine(MenuManager.instance.PlusTexnoTE(isFrillance, SharikPoolTexnol[id, NumT[id]].GetAnimLength("TexnolBall")));
        MenuManager.instance.MusicvBalls();
        // The cursor cycles 0..5 and then wraps (5 → 0). A seventh ball inside one animation
        // reuses the first ball, which may still be playing.
        NumT[id] = NumT[id] == 5 ? 0 : NumT[id] + 1;
    }
    /// <summary>
    /// Mirrors PlusTexnolAct for design points, with its own ring cursor NumD and the "DisainBall"
    /// animation.
    /// </summary>
    public void PlusDisainAct(bool isFrillance, int id)
    {
        SharikPoolDisain[id, NumD[id]].PlayAnim();
        SharikPoolDisain[id, NumD[id]].SetText("+1");
        if (isFrillance)
        {
            PlayerSaves.instance.sv.selectFrilanceWork.disainShar--;
        }
        else
        {
            PlayerSaves.instance.sv.CreatGame.DisainBall++;
        }
        StartCoroutine(MenuManager.instance.PlusDisainTE(isFrillance, SharikPoolDisain[id, NumD[id]].GetAnimLength("DisainBall")));
        MenuManager.instance.MusicvBalls();
        NumD[id] = NumD[id] == 5 ? 0 : NumD[id] + 1;
    }
    /// <summary>
    /// Adds one bag point to the game in progress. PlusBagAct and MinusBagAct share the NumB
    /// cursor, so gains and losses take turns through the same 6 balls.
    /// </summary>
    public void PlusBagAct(int id)
    {
        SharikPoolBag[id, NumB[id]].PlayAnim();
        SharikPoolBag[id, NumB[id]].SetText("+1");
        PlayerSaves.instance.sv.CreatGame.BagBall++;
        StartCoroutine(MenuManager.instance.BagTE(SharikPoolBag[id, NumB[id]].GetAnimLength("BagBall")));
        MenuManager.instance.MusicvBalls();
        NumB[id] = NumB[id] == 5 ? 0 : NumB[id] + 1;
    }
    public void MinusBagAct(int id)
    {
        SharikPoolBag[id, NumB[id]].PlayAnim();
        SharikPoolBag[id, NumB[id]].SetText("-1");
        // The clamp keeps BagBall from going below 0. At 0 the "-1" ball still plays, but the
        // count stays 0.
        PlayerSaves.instance.sv.CreatGame.BagBall = Mathf.Clamp(PlayerSaves.instance.sv.CreatGame.BagBall - 1, 0, int.MaxValue);
        StartCoroutine(MenuManager.instance.BagTE(SharikPoolBag[id, NumB[id]].GetAnimLength("BagBall")));
        MenuManager.instance.MusicvBalls();
        NumB[id] = NumB[id] == 5 ? 0 : NumB[id] + 1;
    }
    /// <summary>
    /// Выплата зарплаты и содержания студии
    /// </summary>
    public void CoastWorker()
    {
        int money = 0;
        for (int i = 0; i < Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length; i++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[i].inPlace == true)
            {
                money += PlayerSaves.instance.sv.Studio.ListWorker[i].Money;
            }
        }
        if (money > 0)
        {
            PlayerStats.instance.ChangeMoney(true, new Securelong(money));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты: (зарплаты)", "<color=#C93131>-" + money.ToString() + "</color>", 0);
        }

        // Upkeep is looked up by studio Number in CoastStudioComunal: 4600, 14300 or 25000.
        PlayerStats.instance.ChangeMoney(true, new Securelong(CoastStudioComunal[PlayerSaves.instance.sv.Studio.Number]));
        PushSent.instance.SetSMS("Банк", "Отчисление с карты: (Студия)", "<color=#C93131>-" + CoastStudioComunal[PlayerSaves.instance.sv.Studio.Number].ToString() + "</color>", 0);
    }

    //Работа с Карточками
    public void SelectWorkerInStudio(int id)
    {
        // Remembers the clicked seat for RemoveWorkerInStudio and then opens news panel 5.
        idWorker = id;
        PushSent.instance.SetNews(5, string.Empty, string.Empty, 0, 0);

    }
    public void RemoveWorkerInStudio()
    {
        // Overwrites the remembered seat with a fresh WorkerParametr and closes the worker card.
        PlayerSaves.instance.sv.Studio.ListWorker[idWorker] = new WorkerParametr();
        ShopScript.instance.OpenCardWorkerinStudio(false);
    }
    //СТУДИЯ
    public void ViewStudioPanel()
    {
        // Fills the building tab. The staff count checks every ListWorker entry, but the capacity
        // shown is the seat count of the current layout.
        StudioName.text = PlayerSaves.instance.sv.Studio.Name;
        int i = 0;
        for (int j = 0; j < PlayerSaves.instance.sv.Studio.ListWorker.Length; j++)
        {
            if (PlayerSaves.instance.sv.Studio.ListWorker[j].inPlace == true)
            {
                i++;
            }
        }
        StudioInf[0].text = "Сотрудников: " + i.ToString() + "/" + Studios[PlayerSaves.instance.sv.Studio.Number].Worker.Length.ToString();

        // The shown step and level are 1-based. The level count is the number of building sprites
        // for this Number.
        StudioZdanie.text = "Этап: " + (PlayerSaves.instance.sv.Studio.Number + 1).ToString() + "\nУровень: " + (PlayerSaves.instance.sv.Studio.Stage + 1).ToString() + "/" + Studios[PlayerSaves.instance.sv.Studio.Number].StudioSprite.Length.ToString();
        for (int j = 0; j < StudioZdanieImg.Length; j++)
        {
            StudioZdanieImg[j].SetActive(false);
        }
        StudioZdanieImg[PlayerSaves.instance.sv.Studio.Number].SetActive(true);
        // Number 2, Stage 4 is the last row of the last requirement table. There the upgrade is
        // hidden and both bars are shown full.
        if (PlayerSaves.instance.sv.Studio.Number == 2 && PlayerSaves.instance.sv.Studio.Stage == 4)
        {
            StudioUpdate.SetActive(false);
            StudioZdanieTE[0].text = "max";
            StudioZdanieTE[1].text = "max";
            StudioimgGraf[0].fillAmount = 1;
            StudioimgGraf[1].fillAmount = 1;
            return;
        }
        // Row [Number][Stage] holds the fans needed in column 0 and the money needed in column 1.
        // The upgrade button appears only when both are strictly exceeded. For example, at Number
        // 0, Stage 0 it needs more than 50000 fans and more than 450000 money.
        if (FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 1] < (long)PlayerStats.instance.Data.Money && FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 0] < (long)PlayerStats.instance.Data.Fans)
        {
            StudioUpdate.SetActive(true);
        }
        else
        {
            StudioUpdate.SetActive(false);
        }
        StudioZdanieTE[0].text = PlayerStats.instance.Data.Money.ToString() + "\n/" + FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 1].ToString();
        StudioZdanieTE[1].text = PlayerStats.instance.Data.Fans.ToString() + "\n/" + FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 0].ToString();

        // Each bar is current over required. For example, 225000 money against 450000 gives 0.5.
        StudioimgGraf[0].fillAmount = (float)(long)PlayerStats.instance.Data.Money / (float)FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 1];
        StudioimgGraf[1].fillAmount = (float)(long)PlayerStats.instance.Data.Fans / (float)FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 0];
    }
    public void UnlockZdanieLVL()
    {
        // Only money is checked here, with ≥; fans only gate the button's visibility in
        // ViewPanelEngien's sibling ViewStudioPanel. After paying, the level moves to the next
        // Stage, or to Stage 0 of the next Number once the last sprite is passed.
        // FanAndMoneyStage[Number] needs as many rows as that layout has sprites.
        if (PlayerStats.instance.Data.Money >= new Securelong(FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 1]))
        {
            PlayerStats.instance.ChangeMoney(true, new Securelong(FanAndMoneyStage[PlayerSaves.instance.sv.Studio.Number][PlayerSaves.instance.sv.Studio.Stage, 1]));
            if (PlayerSaves.instance.sv.Studio.Stage + 1 > (Studios[PlayerSaves.instance.sv.Studio.Number].StudioSprite.Length - 1))
            {
                PlayerSaves.instance.sv.Studio.Number++;
                PlayerSaves.instance.sv.Studio.Stage = 0;
            }
            else
            {
                PlayerSaves.instance.sv.Studio.Stage++;
            }
            UpdateStudio();
        }
        // The panel is redrawn even when the money check fails, so the button state stays in step.
        ViewStudioPanel();
    }
    //ДВИЖКИ
    /// <summary>
    /// Показывает сохраненные движки
    /// </summary>
    public void ViewPanelEngien()
    {
        // Shows one block per engine slot. Each block shows the name, level, the count of selected
        // design, tech and sound functions, and the icon. PlayerSaves Engien must have at least as
        // many entries as PanelBlocEngien. The create button is hidden once every block is filled.
        int i = 0;
        for (int j = 0; j < PanelBlocEngien.Length; j++)
        {
            if (PlayerSaves.instance.sv.Engien[j].isTrue)
            {
                PanelBlocEngien[j].SetActive(true);
                Text[] TE = PanelBlocEngien[j].GetComponentsInChildren<Text>();
                TE[0].text = PlayerSaves.instance.sv.Engien[j].name;
                TE[1].text = PlayerSaves.instance.sv.Engien[j].lvl.ToString("##.#");
                int TrueSTAGE = 0;
                for (int k = 0; k < PlayerSaves.instance.sv.Engien[j].FunctionDisain.Length; k++)
                {
                    if (PlayerSaves.instance.sv.Engien[j].FunctionDisain[k])
                    {
                        TrueSTAGE++;
                    }
                }
                TE[2].text = TrueSTAGE.ToString();
                 TrueSTAGE = 0;
                for (int k = 0; k < PlayerSaves.instance.sv.Engien[j].FunctionTexnol.Length; k++)
                {
                    if (PlayerSaves.instance.sv.Engien[j].FunctionTexnol[k])
                    {
                        TrueSTAGE++;
                    }
                }
                TE[3].text = TrueSTAGE.ToString();
                TrueSTAGE = 0;
                for (int k = 0; k < PlayerSaves.instance.sv.Engien[j].FunctionSound.Length; k++)
                {
                    if (PlayerSaves.instance.sv.Engien[j].FunctionSound[k])
                    {
                        TrueSTAGE++;
                    }
                }
                TE[4].text = TrueSTAGE.ToString();

                Image[] IMG = PanelBlocEngien[j].GetComponentsInChildren<Image>();
                IMG[1].sprite = instance.EngienSprite[PlayerSaves.instance.sv.Engien[j].idIcon];
                i++;
            }
            else
            {
                PanelBlocEngien[j].SetActive(false);
            }
        }
        if (i == PanelBlocEngien.Length)
        {
            CreatNewEng.SetActive(false);
        }
        else
        {
            CreatNewEng.SetActive(true);
        }
    }
    public void PressEngien(int id)
    {
        idEngienPress = id;
        // Stores the engine slot and opens the confirm dialog. DeletEngien then clears that slot.
        PushSent.instance.SetNews(2, string.Empty, "<size=18>" + PlayerSaves.instance.sv.namePlayer + "!</size>\nТы уверен, что хочешь лишиться лицензии на этот игровой движок?", 0, 4);
    }

    public void DeletEngien()
    {
        // Default resets the slot in place, and the panel is rebuilt so the block hides.
        PlayerSaves.instance.sv.Engien[idEngienPress].Default();
        ViewPanelEngien();
    }
    /// <summary>
    /// Стадия создания движка
    /// </summary>
    public void ChangeStageCreatEngien()
    {
        for (int i = 0; i < CreatParametr.Length; i++)
        {
            CreatParametr[i].SetActive(false);
        }
        switch (Stage)
        {
            //Старт
            case 0:
                // Resets the draft engine, including its lvl, which CloseCreatEngien then builds
                // up from zero.
                EngienCreat.Default();
                moneyStage = 4500;
                siencesStage = 0;
                ViewPanel.SetActive(false);
                CreatPanel.SetActive(true);
                CreatParametr[0].SetActive(true);
                ViewMoney();
                break;
            //Иконка
            case 1:
                EngienCreatIMG.sprite = EngienSprite[EngienCreat.idIcon];
                CreatParametr[0].SetActive(false);
                CreatParametr[1].SetActive(true);
                moneyStage += 5400;
                ViewMoney();
                break;
            //Функции
            case 2:
                CreatParametr[1].SetActive(false);
                CreatParametr[2].SetActive(true);
                moneyStage += 2400;
                stageFunc = 0;
                ViewFunctionStage();
                ViewMoney();
                break;
        }
        // Lights the header ball for the step just shown. CloseCreatEngien and ClosePanelEngien
        // reset every header ball.
        BallsShapka[Stage].sprite = BallsSprite;
    }
    void ViewMoney()
    {
        // Shows the running money cost, then the science cost in blue.
        MoneyCreat.text = moneyStage.ToString() + " <color=#006AFF>" + siencesStage.ToString() + "</color>";
    }
    /// <summary>
    /// Choosing an icon moves the wizard to step 1.
    /// </summary>
    public void SetIcon(int id)
    {
        EngienCreat.idIcon = id;
        Stage = 1;
        ChangeStageCreatEngien();
    }
    public void SetName(string Name)
    {
        EngienCreat.name = Name;
    }
    /// <summary>
    /// Only the exact empty string triggers the warning. Any other stored value advances to the
    /// functions step.
    /// </summary>
    public void TrueName()
    {
        if (EngienCreat.name != string.Empty)
        {
            Stage = 2;
            ChangeStageCreatEngien();
        }
        else
        {
            MenuManager.instance.AttensionMoney();
        }
    }
    //Все функции
    /// <summary>
    /// выводит нужную стадю функций
    /// </summary>
    public void ViewFunctionStage()
    {
        for (int i = 0; i < PoolFunction.Length; i++)
        {
            if (PoolFunction[i] != null)
            {
                PoolFunction[i].SetActive(false);
            }
        }
        switch (stageFunc)
        {
            case 0:
                FuncArray = new bool[ZnaniaScript.instance.grafFunc.Length];
                for (int i = 0; i < ZnaniaScript.instance.grafFunc.Length; i++)
                {

                    if (PoolFunction[i] == null)
                    {
                        PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                        // A copy of the loop variable is captured because a C# for-loop variable
                        // is shared by every closure made in that loop.
                        int temp = i;
                        PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                    }
                    PoolFunction[i].SetActive(true);
                    // Every reused row is reset to the unselected mark, matching the fresh
                    // FuncArray.
                    PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                    // An unlocked row shows its money and science costs. A locked row shows only
                    // the level needed to unlock it.
                    if (ZnaniaScript.instance.grafFunc[i].unlocLVL <= PlayerSaves.instance.sv.LVL)
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcDisain[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.grafFunc[i].coastMoneyEngein.ToString() + "</color>)(<color=#006AFF>" + ZnaniaScript.instance.grafFunc[i].coastSience.ToString() + "</color>)";
                    }
                    else
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = "<color=#5511F2>" + ZnaniaScript.instance.grafFunc[i].unlocLVL.ToString() + " LVL</color>";
                    }
                }
                break;
            case 1:
                FuncArray = new bool[ZnaniaScript.instance.soundFunc.Length];
                for (int i = 0; i < ZnaniaScript.instance.soundFunc.Length; i++)
                {
                    if (PoolFunction[i] == null)
                    {
                        PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                        int temp = i;
                        PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                    }
                    PoolFunction[i].SetActive(true);
                    PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                    if (ZnaniaScript.instance.soundFunc[i].unlocLVL <= PlayerSaves.instance.sv.LVL)
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcSound[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.soundFunc[i].coastMoneyEngein.ToString() + "</color>)(<color=#006AFF>" + ZnaniaScript.instance.soundFunc[i].coastSience.ToString() + "</color>)";
                    }
                    else
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = "<color=#5511F2>" + ZnaniaScript.instance.soundFunc[i].unlocLVL.ToString() + " LVL</color>";
                    }
                }
                break;
            case 2:
                FuncArray = new bool[ZnaniaScript.instance.texnolFunc.Length];
                for (int i = 0; i < ZnaniaScript.instance.texnolFunc.Length; i++)
                {
                    if (PoolFunction[i] == null)
                    {
                        PoolFunction[i] = Instantiate(PrefabFunction, ParentFunction);
                        int temp = i;
                        PoolFunction[i].GetComponentInChildren<Button>().onClick.AddListener(() => SelectFunctionStage(temp));
                    }
                    PoolFunction[i].SetActive(true);
                    PoolFunction[i].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                    if (ZnaniaScript.instance.texnolFunc[i].unlocLVL <= PlayerSaves.instance.sv.LVL)
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcTexnol[i].name + "(<color=#30B454FF>" + ZnaniaScript.instance.texnolFunc[i].coastMoneyEngein.ToString() + "</color>)(<color=#006AFF>" + ZnaniaScript.instance.texnolFunc[i].coastSience.ToString() + "</color>)";
                    }
                    else
                    {
                        PoolFunction[i].GetComponentInChildren<Text>().text = LangManager.Instance.lng.funcTexnol[i].name + "(<color=#5511F2>" + ZnaniaScript.instance.texnolFunc[i].unlocLVL.ToString() + " LVL</color>)";
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Toggles one function in the current category. Deselecting subtracts its costs. Selecting
    /// adds them, but only if the player's level has reached unlocLVL; clicks on locked rows change
    /// nothing. For example, a 1200-money, 3-science function raises 12300 to 13500 and science
    /// from 0 to 3.
    /// </summary>
    public void SelectFunctionStage(int id)
    {
        switch (stageFunc)
        {
            case 0:
                if (FuncArray[id] == true)
                {
                    moneyStage -= ZnaniaScript.instance.grafFunc[id].coastMoneyEngein;
                    siencesStage -= ZnaniaScript.instance.grafFunc[id].coastSience;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                }
                else
                {
                    if (PlayerSaves.instance.sv.LVL >= ZnaniaScript.instance.grafFunc[id].unlocLVL)
                    {
                        moneyStage += ZnaniaScript.instance.grafFunc[id].coastMoneyEngein;
                        siencesStage += ZnaniaScript.instance.grafFunc[id].coastSience;
                        FuncArray[id] = true;
                        PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[1];
                    }
                }
                break;
            case 1:
                if (FuncArray[id] == true)
                {
                    moneyStage -= ZnaniaScript.instance.soundFunc[id].coastMoneyEngein;
                    siencesStage -= ZnaniaScript.instance.soundFunc[id].coastSience;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                }
                else
                {
                    if (PlayerSaves.instance.sv.LVL >= ZnaniaScript.instance.soundFunc[id].unlocLVL)
                    {
                        moneyStage += ZnaniaScript.instance.soundFunc[id].coastMoneyEngein;
                        siencesStage += ZnaniaScript.instance.soundFunc[id].coastSience;
                        FuncArray[id] = true;
                        PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[1];
                    }
                }
                break;
            case 2:
                if (FuncArray[id] == true)
                {
                    moneyStage -= ZnaniaScript.instance.texnolFunc[id].coastMoneyEngein;
                    siencesStage -= ZnaniaScript.instance.texnolFunc[id].coastSience;
                    FuncArray[id] = false;
                    PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[0];
                }
                else
                {
                    if (PlayerSaves.instance.sv.LVL >= ZnaniaScript.instance.texnolFunc[id].unlocLVL)
                    {
                        moneyStage += ZnaniaScript.instance.texnolFunc[id].coastMoneyEngein;
                        siencesStage += ZnaniaScript.instance.texnolFunc[id].coastSience;
                        FuncArray[id] = true;
                        PoolFunction[id].GetComponentsInChildren<Image>()[1].sprite = MiniIndi.instance.isSelect[1];
                    }
                }
                break;
        }
        ViewMoney();
    }
    /// <summary>
    /// Returns true when at least one function in the current category is selected.
    /// </summary>
    bool chekStageFunc()
    {
        for (int i = 0; i < FuncArray.Length; i++)
        {
            if (FuncArray[i] == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requires at least one selected function before moving on; otherwise it shows the warning.
    /// The FuncArray reference itself is stored on the draft. Later steps get a new array from
    /// ViewFunctionStage, so each stored selection stays as it is. The tech step finishes the
    /// wizard.
    /// </summary>
    public void ConfigureStage()
    {
        switch (stageFunc)
        {
            case 0:
                if (chekStageFunc() == true)
                {
                    EngienCreat.FunctionDisain = FuncArray;
                    stageFunc = 1;
                    ViewFunctionStage();
                }
                else
                {
                    MenuManager.instance.AttensionMoney();
                }
                break;
            case 1:
                if (chekStageFunc() == true)
                {
                    EngienCreat.FunctionSound = FuncArray;
                    stageFunc = 2;
                    ViewFunctionStage();
                }
                else
                {
                    MenuManager.instance.AttensionMoney();
                }
                break;
            case 2:
                if (chekStageFunc() == true)
                {
                    EngienCreat.FunctionTexnol = FuncArray;
                    CloseCreatEngien();
                }
                else
                {
                    MenuManager.instance.AttensionMoney();
                }
                break;
        }
    }
    /// <summary>
    /// Finishes the engine only when the player has enough science; money is not checked here. It
    /// takes the first slot whose isTrue is false. It adds the LVLengien of every selected function
    /// to the draft's level and saves a new EngienParametr with the total cost. It then resets the
    /// wizard, deducts science, and charges the absolute value of moneyStage with a bank message.
    /// </summary>
    public void CloseCreatEngien()
    {
        if (PlayerSaves.instance.sv.sience >= siencesStage)
        {
            int NewEng = 0;
            for (int i = 0; i < PlayerSaves.instance.sv.Engien.Length; i++)
            {
                if (PlayerSaves.instance.sv.Engien[i].isTrue == false)
                {
                    NewEng = i;
                    Debug.Log(i);
                    break;
                }
            }
            for (int i = 0; i < EngienCreat.FunctionDisain.Length; i++)
            {
                if (EngienCreat.FunctionDisain[i] == true)
                {
                    EngienCreat.lvl += ZnaniaScript.instance.grafFunc[i].LVLengien;
                }
            }
            for (int i = 0; i < EngienCreat.FunctionSound.Length; i++)
            {
                if (EngienCreat.FunctionSound[i] == true)
                {
                    EngienCreat.lvl += ZnaniaScript.instance.soundFunc[i].LVLengien;
                }
            }
            for (int i = 0; i < EngienCreat.FunctionTexnol.Length; i++)
            {
                if (EngienCreat.FunctionTexnol[i] == true)
                {
                    EngienCreat.lvl += ZnaniaScript.instance.texnolFunc[i].LVLengien;
                }
            }

            PlayerSaves.instance.sv.Engien[NewEng] = new EngienParametr(EngienCreat.idIcon, EngienCreat.name, EngienCreat.FunctionTexnol, EngienCreat.FunctionDisain, EngienCreat.FunctionSound, moneyStage, EngienCreat.lvl);
            for (int i = 0; i < BallsShapka.Length; i++)
            {
                BallsShapka[i].sprite = BallClose;
            }
            ViewPanel.SetActive(true);
            CreatPanel.SetActive(false);
            Stage = 0;
            ViewPanelEngien();
            PlayerSaves.instance.sv.sience -= siencesStage;
            PlayerStats.instance.ChangeMoney(true, new Securelong(Mathf.Abs(moneyStage)));
            PushSent.instance.SetSMS("Банк", "Отчисление с карты:", "<color=#C93131>-" + moneyStage.ToString() + "</color>", 0);
        }
        else
        {
            // When science is short, the wizard stays open at the tech step with the player's
            // choices kept.
            PushSent.instance.SetNews(2, string.Empty, "У тебя не хватает очков <color=#006AFF>исследования</color>", 0, 1);
        }
    }
    /// <summary>
    /// Cancels the wizard without charging anything. The draft and cost totals are only reset when
    /// step 0 is next entered.
    /// </summary>
    public void ClosePanelEngien()
    {
        for (int i = 0; i < BallsShapka.Length; i++)
        {
            BallsShapka[i].sprite = BallClose;
        }
        ViewPanel.SetActive(true);
        CreatPanel.SetActive(false);
        Stage = 0;
        ViewPanelEngien();
    }
    public int[] ColPlaceWorker = new int[3] { 2, 5, 8 };
    /// <summary>
    /// Layouts indexed by PlayerSaves Studio.Number, giving the building sprites per Stage, the
    /// seat positions, the radio position and the player-card position.
    /// </summary>
    public StudioPos[] Studios;
    public Image StudioImg;
    public RectTransform Radio;
    public Sprite[] WorkerM;
    public Sprite[] WorkerG;
    public GameObject[] Workerobj;
    public GameObject GGobj;
    /// <summary>
    /// Scratch interval shared by every timer computation in Update and MinusBag.
    /// </summary>
    float deltaUpdate;
    public int idWorker;
    /// <summary>
    /// Per-seat times in Time.time seconds before which the next roll may not happen. They start at
    /// 0, so the first check fires at once.
    /// </summary>
    float[] frillanceDeltaTexnol = new float[8];
    float[] frillanceDeltaDisain = new float[8];
    float[] creatgameDeltaTexnol = new float[8];
    float[] creatgameDeltaDisain = new float[8];
    float[] creatgameDelatBag = new float[8];
    /// <summary>
    /// Ball pools indexed [seat, ball], with 6 balls per seat cycled by the Num cursors.
    /// </summary>
    Balls[,] SharikPoolDisain = new Balls[8, 6];
    Balls[,] SharikPoolTexnol = new Balls[8, 6];
    Balls[,] SharikPoolBag = new Balls[8, 6];
    public Balls[] SharikPoolDisainGG = new Balls[6];
    public Balls[] SharikPoolTexnolGG = new Balls[6];
    public Balls[] SharikPoolBagGG = new Balls[6];
    /// <summary>
    /// Ring cursors into the pools for each seat, each kept in the range 0..5.
    /// </summary>
    int[] NumD = new int[8];
    int[] NumT = new int[8];
    int[] NumB = new int[8];

    //Зданиие
    [Header("Вкладка студии")]
    public Text StudioName;
    public Text[] StudioInf;
    public Text StudioZdanie;
    public GameObject[] StudioZdanieImg;
    public Text[] StudioZdanieTE;
    public Image[] StudioimgGraf;
    public GameObject StudioUpdate;
    /// <summary>
    /// Upkeep charged by CoastWorker, indexed by studio Number.
    /// </summary>
    int[] CoastStudioComunal = new int[3] { 4600, 14300, 25000 };

    //Движки
    [Header("Вкладка движков")]
    public GameObject[] PanelBlocEngien;
    public GameObject CreatNewEng;
    int idEngienPress;

    public EngienParametr EngienCreat;
    public GameObject ViewPanel;
    public GameObject CreatPanel;
    public GameObject[] CreatParametr;
    public Image[] BallsShapka;
    public Sprite BallsSprite;
    public Sprite BallClose;
    public Sprite[] EngienSprite;
    public Image EngienCreatIMG;
    /// <summary>
    /// Current wizard step: 0 is name/start, 1 is icon done, 2 is functions.
    /// </summary>
    int Stage;
    /// <summary>
    /// Running cost of the engine draft. Base step costs and function costs are added and removed
    /// by toggling.
    /// </summary>
    int moneyStage;
    int siencesStage;
    public Text MoneyCreat;

    public Transform ParentFunction;
    public GameObject PrefabFunction;
    /// <summary>
    /// Selection for the category currently on screen, indexed like the matching ZnaniaScript list.
    /// </summary>
    bool[] FuncArray;
    /// <summary>
    /// Upgrade requirements indexed [studio Number][Stage, column]. Column 0 is fans and column 1
    /// is money. The tables have 1, 5 and 5 rows.
    /// </summary>
    int[][,] FanAndMoneyStage = new int[3][,]
    {
        new int[1, 2]
    {
        {
            50000,
            450000
        }
    },
        new int[5, 2]
    {
        {
            82000,
            70000
        },
        {
            110000,
            75000
        },
        {
            190000,
            64000
        },
        {
            300000,
            140000
        },
        {
            780000,
            2500000
        }
    },
        new int[5, 2]
    {
        {
            990000,
            300000
        },
        {
            1320000,
            390000
        },
        {
            1503000,
            2500000
        },
        {
            3500000,
            10000000
        },
        {
            3500000,
            10000000
        }
    }
    };
    /// <summary>
    /// Reused function rows, created on demand by ViewFunctionStage.
    /// </summary>
    GameObject[] PoolFunction = new GameObject[15];
    /// <summary>
    /// Wizard function category: 0 is design, 1 is sound, 2 is tech, in that order.
    /// </summary>
    int stageFunc;
}
