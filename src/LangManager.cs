/*
 * Loads UI text for the chosen language into lng, a Lang whose serializable fields map by name
 * onto the keys of a JSON file. The singleton is created on first access to Instance, and its
 * constructor picks the language and loads the file before returning, so lng is filled for callers
 * such as Frilance, which indexes IzdatelFrilance and JobsFrilance. The small classes at the end
 * give the nested JSON shapes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class LangManager
{
    private static LangManager _instance = null;

    private string json;
    public Lang lng = new Lang();

    private LangManager()
    {
        // Only on first run: Russian, Belarusian or Ukrainian selects ru_RU, any other system
        // language en_US; after that the stored key wins.
        if (!PlayerPrefs.HasKey("Language"))
        {
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian)
            {
                PlayerPrefs.SetString("Language", "ru_RU");
            }
            else
            {
                PlayerPrefs.SetString("Language", "en_US");
            }
        }
        LangLoad();
        Debug.Log("LangSystem ACTIVE: " + PlayerPrefs.GetString("Language"));

    }
    public static LangManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LangManager();
            }
            return _instance;
        }
    }

    public void LangLoad()
    {
        // The language code is the file name, so ru_RU reads Language/ru_RU.json under
        // StreamingAssets.
        string path = Path.Combine(Application.streamingAssetsPath, "Language/" + PlayerPrefs.GetString("Language") + ".json");

        // WWW is used because StreamingAssets on Android lies inside the package and is reached by
        // request, not file reads.
        WWW www = new WWW(path);
        // Spins until the request finishes so lng is set before LangLoad returns; the calling
        // thread is blocked meanwhile.
        while (!www.isDone) { }
        json = www.text;

        // Replaces lng as a whole; renaming a field breaks its match with the JSON key.
        lng = JsonUtility.FromJson<Lang>(json);

        Debug.Log("LangSystem LOADED");
    }
}
[Serializable]
public class Lang
{
    public string[] infStartMenu = new string[2];
    public string Later;
    public string Next;
    public string NewGame;
    public string WorkPlace;
    public string Settings;
    public string Save; //Пользователь
    public string nullNews;
    public string Delet;
    public string SaveLocal;
    public string SaveGoogle;
    public string Creat;
    public string Load;
    public string Replace;
    public string[] StartTutorStage;
    public string[] StudioTutorStage;
    public string[] CreatTutorStage;
    public string contract;
    public string time;
    public stringShop[] Phone;
    public stringShop[] Litra;
    public string speed;
    public string power;
    public string graphic;
    public string cpuTE;
    public string motherBoardTE;
    public string gpuTE;
    public string operaTE;
    public string corpusTE;
    public string moniTE;
    public string Debug;
    public string coast;
    public string dolyMarket;
    public string license;
    public string available;
    public string notAvailable;
    public string concept;
    public string[] TitelConcept;
    public stringShop[] funcTexnol;
    public stringShop[] funcDisain;
    public stringShop[] funcSound;
    public stringNews[] NewsArray;
    public stringMiniGame[] MiniGame_1;
    public string[] FirstNameG;
    public string[] LastNameG;
    public string[] FirstNameM;
    public string[] LastNameM;
    public string[] InfWorker;
    public string[] Funs;
    public string Select;
    public string Buy;
    public string Selected;
    public string Explore;
    public string Studied;
    public string[] IzdatelFrilance = new string[15];
    public stringFrilance[] JobsFrilance = new stringFrilance[8];
    public stringShop[] CPU = new stringShop[11];
    public stringShop[] MotherBoard = new stringShop[5];
    public stringShop[] GPU = new stringShop[9];
    public stringShop[] Operativka = new stringShop[4];
    public stringShop[] Corpus = new stringShop[7];
    public stringShop[] Monitor = new stringShop[4];
    public stringShop[] Console = new stringShop[6];
    public stringGameStage[] GameStage = new stringGameStage[3];
    public string[] GameZhanar = new string[6];
    public string[] NameTematic = new string[41];
    public string[] NamePlatforms = new string[10];
}
[Serializable]
public class stringFrilance
{
    /// <summary>
    /// Frilance shows entries 0 and 1, so each job in the JSON needs at least two strings.
    /// </summary>
    public string[] string2 = new string[2];//Два стринга к фрилансу
}

[Serializable]
public class stringShop
{
    public string name;
    public string inf;
}
[Serializable]
public class stringNews
{
    public int id;
    public string Text1;
    public string Text2;
}
[Serializable]
public class stringGameStage
{
    public string[] string3 = new string[3];
}
[Serializable]
public class stringMiniGame
{
    public string[] Text;
    public string[] Word;
}
