using System;
using System.Globalization;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ad capped per clock hour and per calendar day; IsLoaded applies the caps and rolls
/// the counters over.
/// </summary>
public class AdInterstital : MonoBehaviour
{
    /// <summary>
    /// Read when the component is constructed, so AdmobSettings.CreateInstance must already have
    /// run or the id is null.
    /// </summary>
    private string interstitalID = AdmobSettings.androidInterstitalID;
	private InterstitialAd interstitialAd;

    public static DateTime lastDate;

    /// <summary>
    /// Clock hours run 0 to 23, so 25 never matches and the first IsLoaded call always resets the
    /// hourly count.
    /// </summary>
    public static int lastHour = 25;
    /// <summary>
    /// Only lastHour and lastDate are written to PlayerPrefs; both view counts are static and start
    /// at zero in each process.
    /// </summary>
    public static int numberOfViewsHour = 0;
    public static int numberOfViewsDay = 0;

    public static string strJsonW;

    // Use this for initialization
    public AdInterstital()
    {
        if (PlayerPrefs.HasKey("lastHour"))
        {
            lastHour = PlayerPrefs.GetInt("lastHour");
        }

        if (PlayerPrefs.HasKey("lastDate"))
        {
            // Left unset or unreadable, lastDate is DateTime.MinValue, which never matches today,
            // so the first check resets the daily count.
            DateTime.TryParse(PlayerPrefs.GetString("lastDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out lastDate);
        }

        interstitialAd = new InterstitialAd(interstitalID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
        // Called when an ad request has successfully loaded.
        this.interstitialAd.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitialAd.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        this.interstitialAd.OnAdOpening += this.HandleOnAdOpened;
        // Called when the ad is closed.
        this.interstitialAd.OnAdClosed += this.HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitialAd.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;
    }

    /// <summary>
    /// Counts a view whether or not the ad appears; the caps are checked only in IsLoaded.
    /// </summary>
    public void Show()
    {
        numberOfViewsHour++;
        numberOfViewsDay++;
        this.interstitialAd.Show();
    }


    /// <summary>
    /// Has side effects: starts a new hour or day window before testing the limits.
    /// </summary>
    public bool IsLoaded()
    {
		DateTime currentDate = DateTime.Now;

        // Compares only the hour, so the same hour on the next day passes here; the date check
        // below catches that case.
        if (currentDate.Hour != lastHour) {
            lastHour = DateTime.Now.Hour;
            PlayerPrefs.SetInt("lastHour", lastHour);
            PlayerPrefs.Save();
            numberOfViewsHour = 0;
        }

        if (lastDate.Day != DateTime.Now.Day || lastDate.Month != DateTime.Now.Month || lastDate.Year != DateTime.Now.Year) {
            lastDate = DateTime.Now;
            PlayerPrefs.SetString("lastDate", lastDate.ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.Save();
            numberOfViewsDay = 0;
            // A new day also starts a new hour window.
            numberOfViewsHour = 0;
        }

        // With limits 6 and 100, the seventh call in one hour returns false even when an ad is
        // ready.
        if ((numberOfViewsHour >= AdmobSettings.limNumberOfViewHour) || (numberOfViewsDay >= AdmobSettings.limNumberOfViewDay))
        {
            return false;
        } else {
			return this.interstitialAd.IsLoaded ();
        }
    }

    private void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        // Releases the native ad once it has been closed.
        interstitialAd.Destroy();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MelroRexGlobalController.iGoToStoreEvent();
    }
}
