/*
 * Starts the remote config download when this object wakes.
 */
using UnityEngine;

public class RZ_RateWindowRemoteController : MonoBehaviour {
	void Awake () {
		RZ_RateLoader.Run("http://u.example/beldero/App/Android/BelderoMini/BelderoMiniHalloweenADS.json");
	}
}
