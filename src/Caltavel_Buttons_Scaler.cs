/*
 * Enlarges the transform once on Awake, growing linearly as SysUtilsProxy.screenSize falls from
 * inchFrom to inchTo; with the defaults, 6 gives scale 1.25.
 */
using UnityEngine;

public class Caltavel_Buttons_Scaler : MonoBehaviour 
{
	public float inchFrom = 8f;
	public float inchTo = 4f;
	public float multiplier = 1.5f;

	void Awake()
	{
		var size = SysUtilsProxy.screenSize;
		size = Mathf.Clamp(size, Mathf.Min(inchTo, inchFrom), Mathf.Max(inchFrom, inchTo));
		var scale = 1f + (inchFrom - size) * (multiplier - 1f) / (inchFrom - inchTo);
		transform.localScale *= scale;
	}
}
