/*
 * Holds a static instance set in Start, so GetInstance returns null until then. Available returns
 * false whatever bAdTrialActive holds, and PlayVideo, which Test calls with an empty callback, has
 * an empty body.
 */
using UnityEngine;

public class MyAdTrial : MonoBehaviour {
	private static MyAdTrial instance = null;
	public bool bAdTrialActive = false;
	static public MyAdTrial GetInstance() { return instance; }
	public delegate void CallbackEventHandler ();
	public CallbackEventHandler callback;
	public string urlAdTrial = "gateway.php?action=adtrial";
    public string callbackStr = "null";

    void Start () {
		instance = this;
	}

	void OnAdTrialReady(bool success) {
	}
	void OnAdTrialResultNoAd() {
	}
	void OnAdTrialResultAdNoReward() {
	}
	void OnAdTrialResultAdRewarded() {
	}

	public bool Available() {
		if (!bAdTrialActive) return false;

		return false;
	}

	public void Test() {
		PlayVideo(()=>{});
	}
	public void PlayVideo (CallbackEventHandler C) {

	}
}
