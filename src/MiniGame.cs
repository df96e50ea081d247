/*
 * Runs a timed word-matching mini-game on an overlay. Start_minigame pauses the game, shows one
 * panel and, for panel 0, picks a random block count, a deadline, and a target word placed on one
 * random button among decoy words. Mini_1_PressText moves through a block's lines on a correct
 * press and adds half a second of penalty on a wrong one, while Update counts elapsed time toward
 * the deadline. ChekFinishMini_1 applies the outcome according to the save's workBool or
 * gameCreatBool flag, then Close_minigame hides the panel. The fields idBloc, idText, idBttn, col
 * and time carry the round's state between these calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class MiniGame : MonoBehaviour
{
	[Header("Родители")]
	public Canvas MiniGamePanel;

	/// <summary>
	/// Start_minigame hides every entry, then shows only the one at the index it receives.
	/// </summary>
	public GameObject[] MiniGames;

	private bool gamemini;

	[Header("Мини_игра_1")]
	public Text Console;

	public Text[] PressTE;

	public Text ConsoleTE;

	/// <summary>
	/// Index 0 colors a wrongly pressed button, and index 1 is the reset color for every button.
	/// </summary>
	public Color[] RedGray;

	public Text TimeTE;

	private int idBloc;

	private int idText;

	private int idBttn;

	/// <summary>
	/// Counts the text blocks still to finish. The int overload of Random.Range gives 2 to 4, and
	/// the round is won when this reaches 0.
	/// </summary>
	private int col;

	private float time;

	private bool timebool;

	/// <summary>
	/// Decoy words drawn at random for each button, so one word can appear on several buttons.
	/// </summary>
	private string[] Haos = new string[]
	{
		"string",
		"abc",
		"games",
		"System",
		"to",
		"switch",
		"usb",
		"user",
		"wilduser",
		"ADD",
		"{",
		".",
		"close",
		"pub",
		"select",
		"remove",
		"up",
		"down",
		"tiktak",
		"Mikki",
		"Virage",
		"Moscow",
		"delet",
		"reload",
		"piter",
		"but",
		"buy",
		"/",
		"|",
		"&",
		"1",
		"10101",
		"123"
	};

	private float timeEnd = 5f;

	public static MiniGame instance
	{
		get;
		set;
	}

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		if (gamemini)
		{
			time += Time.deltaTime;
			// For example, timeEnd 5 and time 1.26 display as "3.7".
			TimeTE.text = (timeEnd - time).ToString("#0.#");
			if (time >= timeEnd)
			{
				timebool = true;
				ChekFinishMini_1();
			}
		}
	}

	public void Start_minigame(int id)
	{
		Times.instance.PauseAllGame(true);
		MenuManager.instance.KlavaMute(true);
		for (int i = 0; i < MiniGames.Length; i++)
		{
			MiniGames[i].SetActive(false);
		}

		MiniGames[id].SetActive(true);
		MiniGamePanel.enabled = true;
		time = 0f;
		if (id == 0)
		{
			col = UnityEngine.Random.Range(2, 5);
			idText = 0;
			Console.text = string.Empty;
			// The float overload allows any deadline from 4.5 to 7.5 seconds for the first word.
			timeEnd = UnityEngine.Random.Range(4.5f, 7.5f);
			idBloc = UnityEngine.Random.Range(0, LangManager.Instance.lng.MiniGame_1.Length);
			idBttn = UnityEngine.Random.Range(0, PressTE.Length);
			for (int j = 0; j < PressTE.Length; j++)
			{
				PressTE[j].text = Haos[UnityEngine.Random.Range(0, Haos.Length)];
				PressTE[j].color = RedGray[1];
			}

			string text = LangManager.Instance.lng.MiniGame_1[idBloc].Word[idText];
			ConsoleTE.text = text;
			PressTE[idBttn].text = text;
		}

		gamemini = true;
	}

	public void Mini_1_UpdateTEXT()
	{
		// On a block's last line, that line is logged, a new block starts and col drops. Otherwise
		// idText advances and the line just finished is logged, so Word[idText] below always names
		// the next target.
		if (idText == LangManager.Instance.lng.MiniGame_1[idBloc].Text.Length - 1)
		{
			Console.text = Console.text + "\n" + LangManager.Instance.lng.MiniGame_1[idBloc].Text[idText];
			idBloc = UnityEngine.Random.Range(0, LangManager.Instance.lng.MiniGame_1.Length);
			idText = 0;
			col--;
			ChekFinishMini_1();
		}
		else
		{
			idText++;
			Console.text = Console.text + "\n" + LangManager.Instance.lng.MiniGame_1[idBloc].Text[idText - 1];
		}

		idBttn = UnityEngine.Random.Range(0, PressTE.Length);
		for (int i = 0; i < PressTE.Length; i++)
		{
			PressTE[i].text = Haos[UnityEngine.Random.Range(0, Haos.Length)];
			PressTE[i].color = RedGray[1];
		}

		string text = LangManager.Instance.lng.MiniGame_1[idBloc].Word[idText];
		ConsoleTE.text = text;
		PressTE[idBttn].text = text;
	}

	public void Mini_1_PressText(int id)
	{
		if (id == idBttn)
		{
			time = 0f;
			// The int overload excludes the upper bound, so later deadlines are 3, 4 or 5 seconds.
			timeEnd = UnityEngine.Random.Range(3, 6);
			Mini_1_UpdateTEXT();
		}
		else
		{
			// A wrong press brings the timeout half a second closer.
			time += 0.5f;
			PressTE[id].color = RedGray[0];
		}
	}

	private void ChekFinishMini_1()
	{
		// A win is reached only through Mini_1_UpdateTEXT decrementing col.
		if (col == 0)
		{
			if (PlayerSaves.instance.sv.workBool)
			{
				MenuManager.instance.PlusTexnol(true, true);
				MenuManager.instance.PlusDisain(true, true);
				PushSent.instance.SetSMS("Добрый хакер", "Я случайно.", "<color=#FFC300>-2</color>  <color=#2AC4EC>-2</color>", 0);
				Close_minigame();
			}

			if (PlayerSaves.instance.sv.gameCreatBool)
			{
				MenuManager.instance.MinusBag();
				PushSent.instance.SetSMS("Добрый хакер", "Ого, прикольная задумка!", "<color=#EC0005>-1 баг</color>", 0);
				Close_minigame();
			}
		}

		if (timebool)
		{
			if (PlayerSaves.instance.sv.workBool)
			{
				// The bonus is truncated to an int. For example, texnolShar 47 adds 9, giving 56.
				PushSent.instance.SetSMS(LangManager.Instance.lng.IzdatelFrilance[PlayerSaves.instance.sv.selectFrilanceWork.izdatel], "Нам не понравилось, сделайте так.", "<color=#FFC300>+" + (int)(PlayerSaves.instance.sv.selectFrilanceWork.texnolShar * 0.2f) + "</color>  <color=#2AC4EC>+" + (int)(PlayerSaves.instance.sv.selectFrilanceWork.disainShar * 0.2f) + "</color>", 0);
				PlayerSaves.instance.sv.selectFrilanceWork.texnolShar += (int)(PlayerSaves.instance.sv.selectFrilanceWork.texnolShar * 0.2f);
				PlayerSaves.instance.sv.selectFrilanceWork.disainShar += (int)(PlayerSaves.instance.sv.selectFrilanceWork.disainShar * 0.2f);
			}

			if (PlayerSaves.instance.sv.gameCreatBool)
			{
				MenuManager.instance.PlusBag();
				PushSent.instance.SetSMS("Злой хакер", "Хахахаа, вот вам бесконечный цикл!", "<color=#EC0005>+1 баг</color>", 0);
			}

			Close_minigame();
		}
	}

	public void Close_minigame()
	{
		gamemini = false;
		timebool = false;
		MiniGamePanel.enabled = false;
		PushSent.instance.CloseNews();
	}
}
