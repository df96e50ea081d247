/*
 * Runs a skills screen built on uGUI. It reads player data from PlayerSaves.instance.sv and writes
 * level, skill, research and unlock state into Text, Image, Button and GameObject references set
 * in the Inspector. The display methods (ViewSkill, ViewTexnolUnity, ViewSoundUnity,
 * ViewGrafUnity, ViewTematikcs) only read saved values. The Unlock methods, UpdateTematic and
 * UpdateHaraPlayer change saved values first and then refresh the affected labels. Every path that
 * spends sience goes through a view that calls UpdateSience, which keeps all research labels in
 * step. Other scripts reach the component through the static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ZnaniaScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until a ZnaniaScript has awakened, and afterwards it points
    /// at the last one that did.
    /// </summary>
    public static ZnaniaScript instance { get; set; }
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Вкладка Скиллов
    /// </summary>
    [Header("Вкладка Скиллов")]

    public Text LVLSkill;

    /// <summary>
    /// Level progress is shown as score/target text, and ScoreImg's fillAmount holds the same
    /// ratio.
    /// </summary>
    public Text ScoreLVLSkill;
    public Image ScoreImg;

    public Text Disain;
    public Text Texnol;
    public Text Speed;
    public Text Shtrav;

    public Text Op;

    /// <summary>
    /// Every label in this array shows the same research count.
    /// </summary>
    public Text[] Sience;

    [Header("Улучшение скилла")]
    public GameObject[] UpSkill;

    /// <summary>
    /// Picks the penalty label from energi: above 0 up to 15 gives the 50% text, and above 15 but
    /// below 25 gives the 25% text; either case then redraws the skills through ViewSkill. At 0 or
    /// below, or at 25 and above, nothing happens here; ViewSkill's last branch clears the label.
    /// </summary>
    public void UpdateShtrav()
    {
        if (PlayerSaves.instance.sv.energi > 0 && PlayerSaves.instance.sv.energi <= 15)
        {
            Shtrav.text = "Штраф энергии:\n-50%";
            ViewSkill();
        }
        else if (PlayerSaves.instance.sv.energi > 15 && PlayerSaves.instance.sv.energi < 25)
        {
            Shtrav.text = "Штраф энергии:\n-25%";
            ViewSkill();
        }
    }
    //вывод инфы о скиллах на экран
    public void ViewSkill()
    {
        LVLSkill.text = PlayerSaves.instance.sv.LVL.ToString();

        Op.text = "OP " + PlayerSaves.instance.sv.op.ToString();

        UpdateSience();

        if (PlayerSaves.instance.sv.LVL < 50)
        {
            // Below level 50 the target is PlayerStats.instance.LVLscore indexed by level, so that
            // table needs an entry for each level from 0 to 49; for example, a score of 30 with a
            // target of 120 shows 30/120.
            ScoreLVLSkill.text = PlayerSaves.instance.sv.LVLscore.ToString() + "/" + PlayerStats.instance.LVLscore[PlayerSaves.instance.sv.LVL].ToString();
            // The float cast makes the division fractional: 30 over 120 gives a fill of 0.25
            // instead of 0.
            ScoreImg.fillAmount = (float)PlayerSaves.instance.sv.LVLscore / PlayerStats.instance.LVLscore[PlayerSaves.instance.sv.LVL];
        }
        else
        {
            // From level 50 on there is no target, so the raw score is shown with a full bar.
            ScoreLVLSkill.text = PlayerSaves.instance.sv.LVLscore.ToString();
            ScoreImg.fillAmount = 1;
        }

        // Energi above 0 up to 15 quarters disainPlayer and texnolPlayer and halves speedPlayer
        // for display only; with disainPlayer 40 the label reads 10. The saved values are not
        // changed.
        if (PlayerSaves.instance.sv.energi > 0 && PlayerSaves.instance.sv.energi <= 15)
        {
            Disain.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.disainPlayer * 0.25f).ToString() + "</color>";
            Texnol.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.texnolPlayer * 0.25f).ToString() + "</color>";
            Speed.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.speedPlayer * 0.5f).ToString() + "</color>";
        }
        else if (PlayerSaves.instance.sv.energi > 15 && PlayerSaves.instance.sv.energi < 25)
        {
            // For energi above 15 and below 25 the factors are 0.5 and 0.75, written as double
            // literals, so a disainPlayer of 40 shows as 20.
            Disain.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.disainPlayer * 0.5).ToString() + "</color>";
            Texnol.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.texnolPlayer * 0.5).ToString() + "</color>";
            Speed.text = "<color=#FF7171>" + (PlayerSaves.instance.sv.speedPlayer * 0.75).ToString() + "</color>";
        }
        else
        {
            // Any other energi, including 0 and 25 or more, shows the full values and clears the
            // penalty label.
            Disain.text = PlayerSaves.instance.sv.disainPlayer.ToString();
            Texnol.text = PlayerSaves.instance.sv.texnolPlayer.ToString();
            Speed.text = PlayerSaves.instance.sv.speedPlayer.ToString();
            Shtrav.text = null;
        }
    }

    public void UpdateSience()
    {
        // Each label gets identical text, so any tab's refresh can call this.
        for (int i = 0; i < Sience.Length; i++)
        {
            Sience[i].text = "Исследования: " + PlayerSaves.instance.sv.sience.ToString();
        }
    }

    public void AttensionSkill()
    {
        // Each upgrade marker is shown while op is above 0 and the skill does not equal its cap,
        // which is 1000 when isStudio is set and 300 otherwise. UpdateHaraPlayer uses the same
        // cap.
        bool isOpen = (PlayerSaves.instance.sv.op > 0) && (PlayerSaves.instance.sv.disainPlayer != (PlayerSaves.instance.sv.isStudio ? 1000 : 300));
        UpSkill[0].SetActive(isOpen);

        isOpen = (PlayerSaves.instance.sv.op > 0) && (PlayerSaves.instance.sv.texnolPlayer != (PlayerSaves.instance.sv.isStudio ? 1000 : 300));
        UpSkill[1].SetActive(isOpen);

        isOpen = (PlayerSaves.instance.sv.op > 0) && (PlayerSaves.instance.sv.speedPlayer != (PlayerSaves.instance.sv.isStudio ? 1000 : 300));
        UpSkill[2].SetActive(isOpen);
    }

    //блок отображения информации о функциях Texnol Unity
    #region
    /// <summary>
    /// Списки функций
    /// </summary>
    [Header("Списки функций")]
    public FuncBloc[] texnolFunc;
    /// <summary>
    /// Cost tables for each block, read by index through coastSience in the views and the unlocks.
    /// </summary>
    public FuncBloc[] soundFunc;
    public FuncBloc[] grafFunc;

    /// <summary>
    /// Технологии Unity
    /// </summary>
    [Header("Технологии Unity")]

    public Text[] texnolUnityTE;
    public Text[] texnolUnityName;
    public Text[] texnolUnityInf;
    public Text[] texnolUnityExplore;
    /// <summary>
    /// One button per technology entry; the view makes it non-interactable once the entry is
    /// unlocked.
    /// </summary>
    public Button[] texnolUnityOffB;

    public bool GetUnityTexnol(int id)
    {
        // Unlock flags are read from the first Engien entry only, and id indexes FunctionTexnol
        // directly.
        return PlayerSaves.instance.sv.Engien[0].FunctionTexnol[id];
    }

    public void ViewTexnolUnity()
    {
        // The loop length comes from texnolUnityTE, so the other label arrays, texnolUnityOffB,
        // texnolFunc and the language funcTexnol list must be at least as long.
        for (int i = 0; i < texnolUnityTE.Length; i++)
        {
            texnolUnityName[i].text = LangManager.Instance.lng.funcTexnol[i].name;
            texnolUnityInf[i].text = LangManager.Instance.lng.funcTexnol[i].inf;

            if (GetUnityTexnol(i))
            {
                // An unlocked entry loses its cost and explore text and its button is disabled, so
                // it can't be bought again.
                texnolUnityExplore[i].text = null;
                texnolUnityTE[i].text = null;
                texnolUnityOffB[i].interactable = false;
            }
            else
            {
                texnolUnityExplore[i].text = LangManager.Instance.lng.Explore;
                texnolUnityTE[i].text = texnolFunc[i].coastSience.ToString();
                texnolUnityOffB[i].interactable = true;
            }
        }

        UpdateSience();
    }

    public void UnlockTexnolUnity(int id)
    {
        // Both the research balance and the unset flag are checked before anything changes, and if
        // either check fails the click does nothing. For example, sience 10 with a cost of 4
        // leaves 6.
        if (PlayerSaves.instance.sv.sience >= texnolFunc[id].coastSience && PlayerSaves.instance.sv.Engien[0].FunctionTexnol[id] == false)
        {
            PlayerSaves.instance.sv.Engien[0].FunctionTexnol[id] = true;
            PlayerSaves.instance.sv.sience -= texnolFunc[id].coastSience;
            // The redraw after spending also calls UpdateSience, so the balance labels show the
            // reduced value.
            ViewTexnolUnity();

            MenuManager.instance.UpParametrSound();
        }
    }
    #endregion

    //блок отображения информации о функциях Sound Unity
    #region
    /// <summary>
    /// Звуки Unity
    /// </summary>
    [Header("Звуки Unity")]

    public Text[] soundUnityTE;
    public Text[] soundUnityName;
    public Text[] soundUnityInf;
    public Text[] soundUnityExplore;
    public Button[] soundUnityOffB;

    public bool GetUnitySound(int id)
    {
        // Uses the same first-Engien layout as the technology flags, reading FunctionSound.
        return PlayerSaves.instance.sv.Engien[0].FunctionSound[id];
    }

    public void ViewSoundUnity()
    {
        // Mirrors ViewTexnolUnity with the sound arrays, soundFunc costs and the language
        // funcSound list.
        for (int i = 0; i < soundUnityTE.Length; i++)
        {
            soundUnityName[i].text = LangManager.Instance.lng.funcSound[i].name;
            soundUnityInf[i].text = LangManager.Instance.lng.funcSound[i].inf;

            if (GetUnitySound(i))
            {
                soundUnityExplore[i].text = null;
                soundUnityTE[i].text = null;
                soundUnityOffB[i].interactable = false;
            }
            else
            {
                soundUnityExplore[i].text = LangManager.Instance.lng.Explore;
                soundUnityTE[i].text = soundFunc[i].coastSience.ToString();
                soundUnityOffB[i].interactable = true;
            }
        }

        UpdateSience();
    }

    public void UnlockSoundUnity(int id)
    {
        // Same check-then-spend order as UnlockTexnolUnity, using soundFunc costs and
        // FunctionSound flags.
        if (PlayerSaves.instance.sv.sience >= soundFunc[id].coastSience &&
            PlayerSaves.instance.sv.Engien[0].FunctionSound[id] == false)
        {
            PlayerSaves.instance.sv.Engien[0].FunctionSound[id] = true;
            PlayerSaves.instance.sv.sience -= soundFunc[id].coastSience;
            ViewSoundUnity();

            MenuManager.instance.UpParametrSound();
        }
    }
    #endregion

    //блок отображения информации о функциях Graf Unity
    #region
    /// <summary>
    /// Графика Unity
    /// </summary>
    [Header("Графика Unity")]

    public Text[] grafUnityTE;
    public Text[] grafUnityName;
    public Text[] grafUnityInf;
    public Text[] grafUnityExplore;
    public Button[] grafUnityOffB;

    public bool GetUnityGraf(int id)
    {
        // The graphics block stores its flags in FunctionDisain and takes its names from
        // funcDisain.
        return PlayerSaves.instance.sv.Engien[0].FunctionDisain[id];
    }

    public void ViewGrafUnity()
    {
        // Mirrors the technology view with the graf arrays and grafFunc costs.
        for (int i = 0; i < grafUnityTE.Length; i++)
        {
            grafUnityName[i].text = LangManager.Instance.lng.funcDisain[i].name;
            grafUnityInf[i].text = LangManager.Instance.lng.funcDisain[i].inf;

            if (GetUnityGraf(i))
            {
                grafUnityExplore[i].text = null;
                grafUnityTE[i].text = null;
                grafUnityOffB[i].interactable = false;
            }
            else
            {
                grafUnityExplore[i].text = LangManager.Instance.lng.Explore;
                grafUnityTE[i].text = grafFunc[i].coastSience.ToString();
                grafUnityOffB[i].interactable = true;
            }
        }

        UpdateSience();
    }

    public void UnlockGrafUnity(int id)
    {
        // Same rule as the other unlocks: the entry needs enough sience and a flag that is still
        // false, otherwise nothing happens.
        if (PlayerSaves.instance.sv.sience >= grafFunc[id].coastSience &&
            PlayerSaves.instance.sv.Engien[0].FunctionDisain[id] == false)
        {
            PlayerSaves.instance.sv.Engien[0].FunctionDisain[id] = true;
            PlayerSaves.instance.sv.sience -= grafFunc[id].coastSience;
            ViewGrafUnity();

            MenuManager.instance.UpParametrSound();
        }
    }
    #endregion

    #region Тематика

    /// <summary>
    /// Тематика
    /// </summary>
    [Header("Тематика")]

    public GameObject[] TematicksTransformArray;
    /// <summary>
    /// Like the other theme arrays, this is indexed by object index, not by display position.
    /// </summary>
    public Button[] BTematics;
    public GameObject[] Open;
    public GameObject[] Close;
    public Text[] ScoreTemat;

    /// <summary>
    /// Limits how many unfinished themes ViewTematikcs may open in one pass.
    /// </summary>
    int close;

    public bool GetTematikcs(int id)
    {
        // A theme counts as learned only when its progress is exactly 25. UnlockTematick is
        // indexed by display position, not by object index.
        if (PlayerSaves.instance.sv.UnlockTematick[id] == 25) return true;
        else return false;
    }

    public void ViewTematikcs()
    {
        // Reset on each pass, so at most three unfinished themes are offered at once.
        close = 3;

        for (int i = 0; i < TematicksTransformArray.Length; i++)
        {
            // sortTematiks maps a position to an object index; this moves object sortTematiks[i]
            // to sibling slot i, so the hierarchy order follows the saved order.
            TematicksTransformArray[PlayerSaves.instance.sv.sortTematiks[i]].transform.SetSiblingIndex(i);
        }
        for (int i = 0; i < TematicksTransformArray.Length; i++)
        {
            //Если полностью изучил режим
            if (PlayerSaves.instance.sv.UnlockTematick[i] == 25)
            {
                // A finished position stays visible with its button disabled, Open on and Close
                // off.
                TematicksTransformArray[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(true);
                BTematics[PlayerSaves.instance.sv.sortTematiks[i]].interactable = false;
                //Включить объект с изучением(Frame)
                Open[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(true);
                //Отключить объект с кнопкой открытия обучения(Button)
                Close[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(false);
            }
            else
            {
                //Если мы не изучили продвинутый режим и предыдущий изучили
                if (PlayerSaves.instance.sv.UnlockTematick[i] < 25
                    && (PlayerSaves.instance.sv.UnlockTematick[i - 1] == 25 || PlayerSaves.instance.sv.UnlockTematick[i - 2] == 25 || PlayerSaves.instance.sv.UnlockTematick[i - 3] == 25))
                {
                    // An unfinished position qualifies when one of the three positions before it
                    // is finished, checked nearest first. While the budget lasts, it is shown with
                    // a live button and a progress label such as 7/25.
                    if (close > 0)
                    {
                        TematicksTransformArray[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(true);

                        BTematics[PlayerSaves.instance.sv.sortTematiks[i]].interactable = true;
                        //Отключить объект с изучением(Frame)
                        Open[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(false);
                        //Включить объект с кнопкой открытия обучения(Button)
                        Close[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(true);
                        ScoreTemat[PlayerSaves.instance.sv.sortTematiks[i]].text = PlayerSaves.instance.sv.UnlockTematick[i].ToString() + "/25";
                        close--;
                    }
                    // Once the budget is used up, this continue skips any further qualifying
                    // positions, so their active state is left as it was instead of being hidden.
                    continue;
                }
                //Закрытый режим

                TematicksTransformArray[PlayerSaves.instance.sv.sortTematiks[i]].SetActive(false);
            }
        }

        // Called last so the research labels match after a theme point is spent.
        UpdateSience();
    }

    /// <summary>
    /// Number is an object index. Each call spends one sience and adds one point of progress to the
    /// matching position and one to LVLscore; with zero sience nothing happens. The method itself
    /// does not stop at 25; ViewTematikcs disables the button once a position reaches that count.
    /// </summary>
    public void UpdateTematic(int Number)
    {
        //инкремент изучения
        if (PlayerSaves.instance.sv.sience > 0)
        {
            int position = 0;
            // Reverse lookup from object index to position; if Number is absent, position stays 0
            // and position 0 gets the point.
            for (int i = 0; i < TematicksTransformArray.Length; i++)
                if (PlayerSaves.instance.sv.sortTematiks[i] == Number)
                {
                    // If sortTematiks held Number twice, the later position would be used.
                    position = i;
                }
            //Плюс 1 изучение режима
            PlayerSaves.instance.sv.UnlockTematick[position]++;
            //Минус -1 Исследования
            PlayerSaves.instance.sv.sience--;

            MenuManager.instance.UpParametrSound();

            // ScoreTemat is indexed by object and progress by position, so the two indices differ
            // whenever the saved order is not the identity.
            ScoreTemat[Number].text = PlayerSaves.instance.sv.UnlockTematick[position].ToString() + "/25";

            PlayerSaves.instance.sv.LVLscore++;

            // The relayout can open neighbours, because a position reaching 25 here lets the next
            // positions qualify.
            ViewTematikcs();

            // UpdateLVL runs after LVLscore has already been raised by one.
            PlayerStats.instance.UpdateLVL();
        }
    }
    #endregion

    /// <summary>
    /// Характеристики
    /// </summary>
    [Header("Характеристики")]

    public Text[] HarTE;
    public Button[] HarBut;


    /// <summary>
    /// Number picks the skill: 0 raises disainPlayer, 1 texnolPlayer and 2 speedPlayer. Each raise
    /// costs one op and is allowed only below the cap (1000 with isStudio, otherwise 300). For
    /// example, without isStudio, texnolPlayer 299 and op 2 become 300 and 1, and that skill's
    /// marker hides.
    /// </summary>
    public void UpdateHaraPlayer(int Number)
    {
        if (PlayerSaves.instance.sv.op > 0)
        {
            if (Number == 0)
            {
                if (PlayerSaves.instance.sv.disainPlayer < (PlayerSaves.instance.sv.isStudio ? 1000 : 300))
                {
                    PlayerSaves.instance.sv.disainPlayer++;
                    PlayerSaves.instance.sv.op--;
                    AttensionSkill();
                    // Only the changed skill's HarTE label is refreshed, and its index matches
                    // Number.
                    HarTE[0].text = PlayerSaves.instance.sv.disainPlayer.ToString();
                }
            }
            else if (Number == 1)
            {
                if (PlayerSaves.instance.sv.texnolPlayer < (PlayerSaves.instance.sv.isStudio ? 1000 : 300))
                {
                    PlayerSaves.instance.sv.texnolPlayer++;
                    PlayerSaves.instance.sv.op--;
                    AttensionSkill();
                    HarTE[1].text = PlayerSaves.instance.sv.texnolPlayer.ToString();
                }
            }
            else if (Number == 2)
            {
                if (PlayerSaves.instance.sv.speedPlayer < (PlayerSaves.instance.sv.isStudio ? 1000 : 300))
                {
                    PlayerSaves.instance.sv.speedPlayer++;
                    PlayerSaves.instance.sv.op--;
                    AttensionSkill();
                    HarTE[2].text = PlayerSaves.instance.sv.speedPlayer.ToString();
                }
            }
            
            // Both calls run whenever op is positive, even when the skill was already at its cap
            // or Number was outside 0 to 2; in that case no op is spent but UpSkillSound is still
            // called.
            PlayerStats.instance.UpdateLVL();
            MenuManager.instance.UpSkillSound();
        }
    }
}
