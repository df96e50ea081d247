/*
 * Tracks achievement progress held in the save's sv.unlockAchivment slots, each paired by index
 * with an ArrayAch entry that holds its Play Games id, target and panel texts. UpdateAchivment
 * copies current save counters into some unopened slots and then calls ChekAch. ChekAch opens
 * every slot whose value has reached its target, reports it to Play Games when signed in, posts a
 * message and redraws the panel. ViewAch writes each entry's progress text, and VkladkiAch
 * switches between the two tabs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Достижения: 35 ячеек sv.unlockAchivment (Vaule - текущее значение, State - открыто). Значение,
/// дошедшее до цели, открывает достижение: сообщение и отчет в Play Games.
/// </summary>
public class Achivment : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one every caller reaches.
    /// </summary>
    public static Achivment Instance { get; set; }

    /// <summary>
    /// По одному на ячейку сохранения: id в Play Games, цель и строка на панели.
    /// </summary>
    public AchBloc[] ArrayAch;

    [Header("Вкладки")]
    public GameObject[] Vkladki;

    private void Awake()
    {
        Instance = this;
    }

    public void ChekAch()
    {
        bool open = false;
        // The loop runs over ArrayAch, so unlockAchivment must have at least as many slots or
        // indexing throws.
        for (int i = 0; i < ArrayAch.Length; i++)
        {
            AchParametr ach = PlayerSaves.instance.sv.unlockAchivment[i];
            // Only unopened slots are checked. For example, Vaule 10 with Target 10 opens the
            // slot, and because State is then true, later calls skip it and do not repeat the
            // message.
            if (!ach.State && ach.Vaule >= ArrayAch[i].Target)
            {
                ach.State = true;
                open = true;
                // When the player is not signed in, the achievement is opened locally but is not
                // reported to Play Games here.
                if (GoogleOnline.Instance.ChekAuth())
                {
                    GoogleOnline.Instance.GetAch(ArrayAch[i].id);
                }
                PushSent.instance.SetSMS("Достижение", ArrayAch[i].NameTE.text, string.Empty, 0);
            }
        }
        // The panel is redrawn once after the loop, however many slots opened.
        if (open)
        {
            ViewAch();
        }
    }

    /// <summary>
    /// Раз в день: значения, которые больше никто не пишет, берутся из счетчиков сохранения.
    /// </summary>
    public void UpdateAchivment()
    {
        Save sv = PlayerSaves.instance.sv;
        // Counts the studio workers that are in place. Slots 33 and 34 use this number.
        int workers = 0;
        for (int i = 0; i < sv.Studio.ListWorker.Length; i++)
        {
            if (sv.Studio.ListWorker[i].inPlace)
            {
                workers++;
            }
        }
        for (int i = 0; i < sv.unlockAchivment.Length; i++)
        {
            // Opened slots are never overwritten.
            if (sv.unlockAchivment[i].State)
            {
                continue;
            }
            // Slots this chain does not name (3–5 and 11–20) keep whatever value they already
            // hold.
            if (i <= 2) sv.unlockAchivment[i].Vaule = sv.statsPlayer.allGameKol;
            else if (i >= 6 && i <= 10) sv.unlockAchivment[i].Vaule = sv.LVL;
            else if (i == 21) sv.unlockAchivment[i].Vaule = sv.statsPlayer.kolIndi;
            else if (i == 22) sv.unlockAchivment[i].Vaule = sv.statsPlayer.kolMedium;
            else if (i == 23) sv.unlockAchivment[i].Vaule = sv.statsPlayer.kolAAA;
            else if (i >= 24 && i <= 26) sv.unlockAchivment[i].Vaule = sv.statsPlayer.moneyFrillance;
            else if (i >= 27 && i <= 29) sv.unlockAchivment[i].Vaule = sv.statsPlayer.maxDowln;
            else if (i == 30) sv.unlockAchivment[i].Vaule = sv.isStudio ? 1 : 0;
            else if (i == 31 || i == 32) sv.unlockAchivment[i].Vaule = sv.isStudio ? sv.Studio.Number + 1 : 0;
            else if (i == 33 || i == 34) sv.unlockAchivment[i].Vaule = workers;
        }
        ChekAch();
    }

    /// <summary>
    /// true - список достижений, false - вкладка Play Games.
    /// </summary>
    public void VkladkiAch(bool State)
    {
        // Vkladki needs at least two elements: 0 is the list tab and 1 is the Play Games tab.
        Vkladki[0].SetActive(State);
        Vkladki[1].SetActive(!State);
        if (State)
        {
            ViewAch();
        }
    }

    public void ViewAch()
    {
        for (int i = 0; i < ArrayAch.Length; i++)
        {
            AchParametr ach = PlayerSaves.instance.sv.unlockAchivment[i];
            // Progress is capped at the target, so Vaule 150 with Target 100 shows "100/100".
            ArrayAch[i].ProgressTE.text = ach.State ? "<color=#30B454>Открыто</color>" : System.Math.Min(ach.Vaule, ArrayAch[i].Target).ToString() + "/" + ArrayAch[i].Target.ToString();
        }
    }

    public void ShowGoogleAch()
    {
        GoogleOnline.Instance.AchivmentsShow();
    }

    public void ShowGoogleLeader()
    {
        GoogleOnline.Instance.leaderBooardsShow();
    }
}

[System.Serializable]
public class AchBloc
{
    public string id;
    /// <summary>
    /// Long, compared directly with the slot's Vaule.
    /// </summary>
    public long Target;
    public Text NameTE;
    public Text ProgressTE;
}
