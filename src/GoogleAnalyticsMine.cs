using UnityEngine;

/// <summary>
/// Analytics events. The analytics service is not part of these files, so each event is written
/// to the log; the game's running time is read from the engine's clock.
/// </summary>
public class GoogleAnalyticsMine : MonoBehaviour {

	public static float secondsInGame { get { return Time.time; } }

	public static void BannerNumber(string bannerId){
		Debug.Log("Analytics: banner "+bannerId);
	}

	public static void ShowFullScreenAd(string network){
		Debug.Log("Analytics: full screen ad "+network);
	}

	public static void UnityAdRewarded(int reward){
		Debug.Log("Analytics: rewarded "+reward);
	}
}
