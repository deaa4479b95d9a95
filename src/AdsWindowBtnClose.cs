/*
 * Button that, after its wobble ends, closes the parent ads window.
 */
using UnityEngine;

public class AdsWindowBtnClose : DUIWobbleReaction {

	public override void DoAfterTouch ()
	{
		base.DoAfterTouch ();
		gameObject.transform.parent.gameObject.GetComponent<MelroRexWindowControll> ().KillWindow ();
	}

}
