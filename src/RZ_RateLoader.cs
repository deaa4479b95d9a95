/*
 * Downloads a remote JSON config and copies its fields into PlayerPrefs: character number, ad
 * delay, display flags, rate-prompt settings and two cross values. Run queues a single item
 * through DLCLoader and blocks further calls until DoAfterLoadingPackage clears the flag. A
 * download error, a null parse result or any exception sets _isRetryLoad for the base loader.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class RZ_RateLoader : DLCLoader {
	/// <summary>
	/// Blocks a second load while one is running; it is cleared when the package finishes.
	/// </summary>
	private static bool __isLoading;
	internal static void Run(string uri) {
				if (__isLoading) { return; }
		
		var dict = new Dictionary<string, string>(1);
		dict.Add ("boxPromo", uri);
		RunLoader<RZ_RateLoader>(dict, 0.2f, 5, 5f, 0f, 0f);
		__isLoading = true;
		
	}

	
	#region implemented abstract members of DLCLoader
    protected override void DoAfterLoadingItem (string key, WWW www)
	{

		// Nothing is stored when the request is marked as broken.
		if (_isBreakPackRequest) { return; }
        try {
			if ((www != null)
			    && (string.IsNullOrEmpty(www.error))) {
					var json = Encoding.UTF8.GetString(www.bytes);
					Debug.Log(json);
					var data = RZ_JSONParser.JSONParse(json);
					if(data != null)
					{
				
				        PlayerPrefs.SetInt ("PersNum", data.PersNum);
						PlayerPrefs.SetFloat ("SecondsBeforeAds", data.SecondsBeforeAds);
						PlayerPrefs.SetInt("IsCatShow",data.isCatShow);
						PlayerPrefs.SetInt("IsBtnAdsShow",data.isBtnAdsShow);
						// firstRate is overwritten only while it isn't 0. An unset key reads as 2,
						// so the first load stores it, and a stored 0 is never replaced.
						if(PlayerPrefs.GetInt("firstRate",2)!=0){
							PlayerPrefs.SetInt("firstRate",data.firstRate);
						}
						// Booleans are stored as 1 or 0.
						if(data.RateThisApp){
							PlayerPrefs.SetInt("RateThisApp",1);
						}else{
							PlayerPrefs.SetInt("RateThisApp",0);
						}
						
						if(data.ZeroRateAppMenu){
							PlayerPrefs.SetInt("ZeroRateAppMenu",1);
						}else{
							PlayerPrefs.SetInt("ZeroRateAppMenu",0);
						}
						PlayerPrefs.SetInt("ChanceToView",data.ChanceToView);
						
						
						// Only the first two cross entries are copied, into crossInt_0 and
						// crossInt_1.
						for (int i = 0; i < 2; i++) {
							
								PlayerPrefs.SetInt("crossInt_"+i, data.cross [i]);
							
							
						}
						Debug.Log("Loader Loaded"+Time.timeSinceLevelLoad);
						Debug.Log("RateThisApp "+PlayerPrefs.GetInt("RateThisApp")+" ZeroRateAppMenu "+PlayerPrefs.GetInt("ZeroRateAppMenu")+" ChanceToView "+
						          PlayerPrefs.GetInt("ChanceToView"));
					}else{
						_isRetryLoad = true;
					}
			} else {
				_isRetryLoad = true;
			}
        }catch{
			_isRetryLoad = true;
		}
	}
	
	protected override void DoAfterLoadingPackage ()
	{
		__isLoading = false;
	}
	#endregion
}
