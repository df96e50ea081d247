using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Реклама: видео за награду (Unity Ads) и межстраничная реклама (Google). Создается при первом
/// обращении к Instance. Награда выдается только за досмотренное видео, по idReklama.
/// </summary>
public class AdManager
{
    private static AdManager _instance = null;

    private string gameId = "UNITY_ADS_GAME_ID";
    private string placementVideo = "rewardedVideo";
    private string interstitialId = "ADMOB_INTERSTITIAL_ID";

    private InterstitialAd interstitial;

    /// <summary>
    /// 0 - энергия, 1 - смена аватара, 2 - приз кота, 3 - ускоренный поиск сотрудников, 5 - кредит.
    /// </summary>
    public int idReklama;

    private AdManager()
    {
        Advertisement.Initialize(gameId, false);
        RequestInterstitial();
    }

    public static AdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdManager();
            }
            return _instance;
        }
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public bool CheckReadyAD()
    {
        return Advertisement.IsReady(placementVideo);
    }

    public bool CheckReadyGoogle()
    {
        return interstitial.IsLoaded();
    }

    /// <summary>
    /// Показывает загруженную межстраничную рекламу и сразу загружает следующую.
    /// </summary>
    public void ShowBanner()
    {
        interstitial.Show();
        RequestInterstitial();
    }

    public void ShowVideo()
    {
        if (CheckReadyAD())
        {
            Advertisement.Show(placementVideo, new ShowOptions { resultCallback = HandleShowResult });
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Пропущенное или не показанное видео ничего не дает.
        if (result != ShowResult.Finished)
        {
            return;
        }
        switch (idReklama)
        {
            case 0:
                PlayerStats.instance.Rewiev();
                break;
            case 1:
                PlayerStats.instance.ChangeAvatarSucces();
                break;
            case 2:
                PlayerStats.instance.Priz();
                break;
            case 3:
                PlayerSaves.instance.sv.CardCreat.delayTime = 5;
                ShopScript.instance.UpdateTimeCH();
                break;
            case 5:
                PlayerStats.instance.RewievCredit();
                break;
        }
    }
}
