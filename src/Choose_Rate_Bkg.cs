/*
 * On Awake, shows v0 when the ZeroRateAppMenu preference is 1 and v1 otherwise, and picks green or
 * purple at random, so one object of each pair is active.
 */
using UnityEngine;

public class Choose_Rate_Bkg : MonoBehaviour
{
	public GameObject v0,v1, green, purple;
	void Awake()
	{
		bool zero_rate = PlayerPrefs.GetInt("ZeroRateAppMenu") == 1;
		bool green_bkg = Random.value > .5f;
		v0.SetActive(zero_rate);
		v1.SetActive(!zero_rate);
		green.SetActive(green_bkg);
		purple.SetActive(!green_bkg);
	}
}
