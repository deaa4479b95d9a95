/*
 * Banner ad wrapper. When the banner is shown, the screen is split between the game cameras and a
 * backing camera for the banner strip, and tagged widgets are nudged down. Hide gives the full
 * screen back to the cameras. The banner is hidden as soon as it loads, and bannerNeedShow is
 * flagged only for scenes in the list. Show and Hide do nothing until that load, and Show is also
 * skipped once ads are bought.
 */
using UnityEngine;
using System;
using System.Linq;

using GoogleMobileAds.Api;


public class MyAdsBanner : AdMobBanner {

	/// <summary>
	/// This flag is set only by HandleOnAdLoaded.
	/// </summary>
	private bool bannerLoaded;
	private AdSize bannerType;
	public MyAdsBanner(AdSize bannerSize, AdPosition bannerPos):base(bannerSize, bannerPos){
		bannerType=bannerSize;
				
		}

	public void Show(){

				Debug.Log ("BANNER: Show");
		if (MelroRexGlobalController.adsBuyed) {
						return;
				}

		if (!bannerLoaded) {
			return;
				}
		bannerView.Show();

		int bannerPos = 0;

		MgLocalPrefs.instance.GetInt ("AdsBannerPosition", ref bannerPos);
	
		// GetHeightInPixels is a float, so this is the banner's share of the screen height, and
		// posLower below the share left to the game view.
		float heightScaled = this.bannerView.GetHeightInPixels () / Screen.height;

		float posLower = 1.0f - heightScaled;

		float upper = 0.0f;
		float lower = 0.0f;

		// Position 0 puts the backing camera at the top and the game below it. Example: a banner
		// 100 px tall on a 1000 px screen gives a back strip at y 0.9, height 0.1, and game
		// cameras at y 0, height 0.9. Any other value swaps the two, with the game at y 0.1.
		if (bannerPos == 0) {
			lower=posLower;
				} else {
			upper=heightScaled;
		}

		foreach (Camera camera in Camera.allCameras) {
			if(camera.gameObject.name=="CameraForBannerBack"){
				camera.rect = new Rect(0,lower,1,heightScaled);
			}else{
				camera.rect = new Rect(0,upper,1,posLower);
			}
		}

		// Applied for every position except 1.
		if (bannerPos != 1) {
			
			foreach (GameObject sp in GameObject.FindGameObjectsWithTag("MoveDownIfBanner")) {
				var s=sp.GetComponent<SpriteGUIWidget>();
				s.AlignmentOffset.y = -0.05f;
			}
			
		}
	}
	public void Hide(){
		Debug.Log ("BANNER: Hide");
		if (!bannerLoaded) {
			return;
		}
		bannerView.Hide ();
		foreach (Camera c in Camera.allCameras) {
			if(c.gameObject.name!="CameraForBannerBack"){
				c.rect = new Rect(0,0,1,1);
				
			}else{
				// The backing camera is collapsed to zero height.
				c.rect = new Rect(0,0,1,0);
			}
				}

		foreach (GameObject sp in GameObject.FindGameObjectsWithTag("MoveDownIfBanner")) {
			var s=sp.GetComponent<SpriteGUIWidget>();
			s.AlignmentOffset.y = 0f;
		}
}

		

		public override void HandleOnAdLoaded (object sender, EventArgs args)
		{
		Debug.Log ("BANNER: OnLoaded");
				base.HandleOnAdLoaded (sender, args);
				bannerLoaded = true;
		// The banner stays hidden after loading; for scenes in the list, bannerNeedShow is set
		// instead.
		bannerView.Hide ();
		if(MelroRexGlobalController.scenes.Contains(MelroRexGlobalController.currentScene)){
			MelroRexGlobalController.bannerNeedShow=true;
		}
		}
}
