/*
 * Computes the same clamped screen-size scale on Awake and multiplies it into the
 * SpriteGUIWidget's NormalizationScale, doing nothing when no widget is attached.
 */
using UnityEngine;

public class Caltavel_GUI_Scaler : MonoBehaviour 
{
	public float inchFrom = 8f;
	public float inchTo = 4f;
	public float multiplier = 1.5f;

	void Awake()
	{
		var size = SysUtilsProxy.screenSize;
		size = Mathf.Clamp(size, Mathf.Min(inchTo, inchFrom), Mathf.Max(inchFrom, inchTo));
		var scale = 1f + (inchFrom - size) * (multiplier - 1f) / (inchFrom - inchTo);
		var w = GetComponent<SpriteGUIWidget>();
		if(w == null) return;
		w.NormalizationScale *= scale;
	}
}
