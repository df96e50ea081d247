/*
 * Wraps Google Play Games sign-in, leaderboards, achievements and cloud saves in a lazily created
 * singleton whose constructor configures and activates the platform. Leaderboard reports and both
 * UI screens are skipped unless the user is authenticated. A cloud save is a round trip: OpenSave
 * records in isSaving whether it saves or loads, SavedGameOpened then commits the local save
 * string or reads the stored bytes, and a read goes on through LoadSaveString. Results reach
 * StartMenu.Instance.SaveGameUpdate as a code and a string: 0 with a save to load, 1 with an empty
 * string, 2 when not signed in or the file cannot be opened.
 */
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GoogleOnline
{
    private static GoogleOnline _instance = null;
    // Лидеры
    private string LaederBordMoney = "LEADERBOARD_MONEY_ID";
    private string LaederBordFans = "LEADERBOARD_FANS_ID";
    private bool isSaving;

    private GoogleOnline()
    {

        // Saved games must be enabled here for the SavedGame client OpenSave uses; Activate makes
        // Play Games the Social.Active platform, which OpenSave casts back to PlayGamesPlatform.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames() // Включаем сохранени
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }
    public static GoogleOnline Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoogleOnline();
            }
            return _instance;
        }
    }

    public void SignInAndStartMPGame()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Interactive sign-in; the outcome is only logged.
            PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("We're signed in! Welcome " + PlayGamesPlatform.Instance.localUser.userName);
                }
                else
                {
                    Debug.Log("Oh... we're not signed in.");
                }
            });
        }
        else
        {
            Debug.Log("You're already signed in.");
        }
    }

    public void TrySilentSignIn()
    {
        // если мы ещё не
        // авторизованны, попробовать авторизоваться.
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // The true argument asks for silent sign-in, showing no sign-in UI.
            PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Silently signed in! Welcome " +
                               PlayGamesPlatform.Instance.localUser.userName);
                }
                else
                {
                    Debug.Log("Oh... we're not signed in.");
                }
            }, true);
        }
        else
        {
            Debug.Log("We're already signed in");
        }
    }

    public void leaderBooardsMoneySend()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Sends the lifetime money total that Frilance.EndFrilance adds to; the result is
            // ignored.
            PlayGamesPlatform.Instance.ReportScore(PlayerSaves.instance.sv.statsPlayer.allMoney, LaederBordMoney, (bool success) =>
            {
            });
        }
    }
    public void leaderBooardsFansSend()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportScore(PlayerStats.instance.Data.Fans, LaederBordFans, (bool success) =>
            {
            });
        }
    }
    public void leaderBooardsShow()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Scores go first so the board shows current values.
            leaderBooardsMoneySend();
            leaderBooardsFansSend();
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
    }
    public void AchivmentsShow()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }
    public void GetAch(string id)
    {
        // Progress 100 unlocks the achievement at once.
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0f, (bool success) =>
        {
        });
    }

    public bool ChekAchGoolge(string id)
    {
        return PlayGamesPlatform.Instance.GetAchievement(id).IsUnlocked;
    }
    public bool ChekAuth()
    {
        return PlayGamesPlatform.Instance.localUser.authenticated;
    }

    public string GetSaveString()
    {
        return PlayerPrefs.GetString("SavesGame");
    }
    /// <summary>
    /// An empty string and any versionSave other than 1 both send code 1 with an empty string; only
    /// a version-1 save goes on with code 0.
    /// </summary>
    public void LoadSaveString(string save)
    {
        if (save != string.Empty)
        {
            if (JsonUtility.FromJson<Save>(save).versionSave != 1)//ugrade
            {
                StartMenu.Instance.SaveGameUpdate(1, string.Empty);//ugrade
            }
            else
            {
                StartMenu.Instance.SaveGameUpdate(0, save);
            }
        }
        else
        {
            StartMenu.Instance.SaveGameUpdate(1, string.Empty);//новая игра
        }
    }



    public void OpenSave(bool Saving)
    {
        Debug.Log("Open Google_Save");
        if (Social.localUser.authenticated)//проверка авторизации
        {
            // SavedGameOpened reads isSaving when the open completes, so it is set before the
            // call; on conflict the copy with the longest playtime is kept.
            isSaving = Saving; // сохраняем
            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("DevTycoon_2", DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
        }
        else
        {
            StartMenu.Instance.SaveGameUpdate(2, string.Empty);
        }
    }
    private void SavedGameOpened(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata meta)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                // обработка сохранений
                byte[] data = Encoding.UTF8.GetBytes(GetSaveString());//Сохранение из памяти

                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                SavedGameMetadataUpdate updatedMetadata = builder.WithUpdatedDescription("Saved at " + DateTime.Now).Build();


                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, updatedMetadata, data, SaveUpdate);
            }
            else
            {
                // загрузка сохранений
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, SaveRead);
            }
        }
        else
        {
            StartMenu.Instance.SaveGameUpdate(2, string.Empty);
        }
    }

    private void SaveRead(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            // Decodes as UTF-8, mirroring the encoding used when saving.
            string save = Encoding.UTF8.GetString(data);
            LoadSaveString(save);
        }
    }

    private void SaveUpdate(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata meta)
    {
        // The commit result is only logged.
        Debug.Log(status);
    }
}
