/*
 * Drives a draw-or-dance choice inside a scenario. While the shared [choose] variable is 1, Update
 * pauses the first ScenarioPlayer, shows the "Choose" buttons once, and waits for other code to
 * set the static TapDrawing or TapDancing flag. A tap writes [toplay] as 0 for drawing or 1 for
 * dancing, clears [choose], and starts Pause. After half a second, Pause plays the buttons with
 * -1f, clears the flags and re-enables the player.
 */
using UnityEngine;
using System.Collections;
using Beldero.Utils;

public class ChooseScriptMini : MonoBehaviour 
{
	
	private const string VarToDance = "[toplay]";
	private const string VarChoose = "[choose]";
	public  static bool TapDrawing;
	public  static bool TapDancing;
	GameObject Buttons;
	GameObject ScenROOT;
	float myTime;
	bool ButtonOff = true;
	ScenarioPlayer scene_scenar;
	//------------------------------------------------------------------------------
	int GetValue(string NameVar)
	{
		// A missing variable reads as 0; stored values are strings, so Convert parses them, e.g.
		// "1" gives 1.
		if (ScenarioPlayer.global_vars.ContainsKey(NameVar)!=true) 
		{
			return 0;
		}
		return System.Convert.ToInt32(ScenarioPlayer.global_vars[NameVar]);
	}
	//------------------------------------------------------------------------------
	void SetValue(string NameVar, int VarValue)
	{
		ScenarioPlayer.global_vars[NameVar] = System.Convert.ToString(VarValue);
	}
	//==============================================================================
	void Start () 
	{
		Buttons = GameObject.Find("AnimDrawGUI_New");
		ScenROOT = GameObject.Find("ScenROOT");
		TapDrawing = false;
		TapDancing = false;
		SetValue(VarChoose, 0);
		SetValue(VarToDance, 0);

	}
	//------------------------------------------------------------------------------
	IEnumerator Pause()
	{
		yield return new WaitForSeconds(0.5f);
		ScenarioUtils.PlayWithSound(Buttons, "Choose", -1f);
		// Re-arming here lets the next [choose] = 1 show the buttons again.
		ButtonOff = true;
		yield return new WaitForSeconds(0.05f);
		TapDancing = false;
		TapDrawing = false;
		ScenarioPlayer scene_scenar = Beldero.Utils.SceneObjects.FirstComponent<ScenarioPlayer>(false, true);
		scene_scenar.enabled = true;
		yield break;
	}
	//==============================================================================
	void Update () 
	{
		myTime+= Time.deltaTime;
		if (GetValue(VarChoose)==1) 
		{
			ScenarioPlayer scene_scenar = Beldero.Utils.SceneObjects.FirstComponent<ScenarioPlayer>(false, true);
			scene_scenar.enabled = false;
			if (ButtonOff==true)
			{
				ScenarioUtils.PlayWithSound(Buttons, "Choose");
				ButtonOff = false;
			}
			// Drawing is checked first and clears both flags, so if both taps land in the same
			// frame only drawing is applied.
			if (TapDrawing==true)
			{

				TapDrawing = false;
				TapDancing = false;
				SetValue(VarToDance, 0);
				// Clearing [choose] here keeps this block from running again next frame, so Pause
				// starts once per tap.
				SetValue(VarChoose, 0);
				StartCoroutine(Pause());
			}
			if (TapDancing==true)
			{

				TapDrawing = false;
				TapDancing = false;
				SetValue(VarToDance, 1);
				SetValue(VarChoose, 0);
				StartCoroutine(Pause());
			}

		}
	}
}
