using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAd : MonoBehaviour {

	/// <summary>
	/// Shows the rewarded video and tells whether it was shown.
	/// </summary>
	public bool PlayUnityVideoAd(){
		if(Advertisement.IsReady("rewardedVideo")){
			Advertisement.Show("rewardedVideo");
			return true;
		}
		return false;
	}

	public void ShowUnityInterstitial(){
		if(Advertisement.IsReady()){
			Advertisement.Show();
		}
	}
}
