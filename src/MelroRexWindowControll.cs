/*
 * Dialog window for a MelroRexLock, either offering a rewarded video (WatchInfo) or reporting that
 * there is no connection (NoVideo). Init must run before UpdateData, KillWindow or Watch. It
 * stores the lock that receives the close and watch callbacks and, for NoVideo, finds the text
 * child. KillWindow reports the close to the lock according to the window type and then destroys
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MelroRexWindowControll : MonoBehaviour {
	
	public enum WindowType{
		WatchInfo,
		NoVideo
	}


	private MelroRexLock lockScript;

	public WindowType windowType;

	private Text textinfo;
	

	// Use this for initialization
	void Start () {
		// Centres the window on its anchor.
		this.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
	}

	public void Init(MelroRexLock caller){
		lockScript = caller;

		if (windowType == WindowType.NoVideo) {
			var t = gameObject.FindChild ("text_info");
			t.SetActive(true);
			textinfo = t.GetComponent<Text>();
		}
	
		UpdateData ();
	}

	public void UpdateData(){
			
		// This relies on textinfo, which only Init sets, and only for NoVideo windows.
		if (windowType == WindowType.NoVideo) {
			
			// Russian text for the ru language, English for every other language.
			if(GlobalSingletonBehaviour<AppState>.instance.currentLang == CyreDorUILang.ru)
			{
				textinfo.text="Отсутствует подключение к интернету";
			}
			else
			{
				textinfo.text="No internet connection";
			}
			
		}
		
	}

	public void KillWindow(){
			if (windowType == WindowType.WatchInfo) {
					lockScript.adsWindowClosed ();
			} else {
					lockScript.noInternetWinowClosed();
		}

		Destroy(gameObject);
	}

	public void Watch(){
		if (windowType == WindowType.WatchInfo) {
			lockScript.startWatch();
		} else {
			KillWindow();
		}
	}

}
