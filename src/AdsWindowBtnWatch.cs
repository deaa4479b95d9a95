/*
 * Button that, after its wobble ends, asks the parent ads window to watch.
 */
using UnityEngine;

public class AdsWindowBtnWatch : DUIWobbleReaction {

	public override void DoAfterTouch ()
	{
		base.DoAfterTouch ();
		gameObject.transform.parent.gameObject.GetComponent<MelroRexWindowControll> ().Watch ();
	}

}
