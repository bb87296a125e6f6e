/*
 * Wraps Google Play Games sign-in, achievements, events and player stats, keeping one shared
 * instance reached through GetInstance. Start decides from saved preferences whether to sign in.
 * SignIn's result relabels the MyGPGSBtn button, toggles its listBtn, re-reports chapter
 * achievements and saves whether a silent sign-in may work next launch. UnlockAchievement reports
 * progress only while authenticated, optionally signing in first, and Update sends the churn
 * probability to a gateway once per component after authentication. Most entry points return at
 * once when Amazon.isItAmazon() is true.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MyGPGS : MonoBehaviour {
	public delegate void CallbackEventHandler();
	public CallbackEventHandler callback;
	static MyGPGS Instance;
	bool bStatsRequested = false;

    /// <summary>
    /// Loaded from the gpgs_SilentLoginMaybeAvailable preference only in Start; SignIn and SignOut
    /// update the preference, not this field, so their result shows here on the next Start.
    /// </summary>
    public bool SilentLoginMaybeAvailable = false;

    string urlPlayerStats = "gateway.php?action=playerStats";

    void Start () {
		if (Amazon.isItAmazon()) return;

        SilentLoginMaybeAvailable = MyPlayerPrefs.GetInt("gpgs_SilentLoginMaybeAvailable", 0) == 1;
        
        // Already signed in: only re-report chapters. First launch (gpgs_already 0): try sign-in
        // once and mark it done. Later launches: try again only if the last sign-in succeeded.
        if (PlayGamesPlatform.Instance.localUser.authenticated) {
			UnlockChapter(MyPlayerPrefs.GetInt("chapitre", 0));
		} else if (MyPlayerPrefs.GetInt("gpgs_already", 0) == 0) {
			SignIn(()=>{});
			MyPlayerPrefs.SetInt("gpgs_already", 1);
        } else if(SilentLoginMaybeAvailable) {
            SignIn(()=>{});
        }
		// The first component to reach here becomes Instance; any later one destroys its
		// GameObject, after the sign-in steps above have already run.
		if(GetInstance() == null) {  
			Instance = this;  
		} else {  
			Destroy(gameObject);  
		}  
	}
	static public MyGPGS GetInstance() { return Instance; }

	public void IncrementEvent(string ev) {
		if (Amazon.isItAmazon()) return;
		PlayGamesPlatform.Instance.Events.IncrementEvent(ev, 1);
	}
	public void UnlockChapter(int ch) {
		// The stored chapter is decremented first: chapitre 4 gives 3 and reports achievements 1
		// to 3 at 100 percent, while 0 or 1 reports none. Only the first may force a sign-in.
		ch--;
        if (ch >= 1) UnlockAchievement(GPGSIds.achievement_chapitre_1, 100, SilentLoginMaybeAvailable);
        if (ch >= 2) UnlockAchievement(GPGSIds.achievement_chapitre_2, 100, false);
        if (ch >= 3) UnlockAchievement(GPGSIds.achievement_chapitre_3, 100, false);
        if (ch >= 4) UnlockAchievement(GPGSIds.achievement_chapitre_4, 100, false);
        if (ch >= 5) UnlockAchievement(GPGSIds.achievement_chapitre_5, 100, false);
        if (ch >= 6) UnlockAchievement(GPGSIds.achievement_chapitre_6, 100, false);
        if (ch >= 7) UnlockAchievement(GPGSIds.achievement_chapitre_7, 100, false);
        if (ch >= 8) UnlockAchievement(GPGSIds.achievement_chapitre_8, 100, false);
        if (ch >= 9) UnlockAchievement(GPGSIds.achievement_chapitre_9, 100, false);
        if (ch >= 10) UnlockAchievement(GPGSIds.achievement_chapitre_10, 100, false);
        if (ch >= 11) UnlockAchievement(GPGSIds.achievement_chapitre_11, 100, false);
	}
	public void ProgressScreenshot() {
		int nbScreenshot = MyPlayerPrefs.GetInt("nbScreenshot", 0);
		nbScreenshot++;

		// Each call adds ten percent: the fifth screenshot reports 50, the tenth 100.
		UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCREENSHOT", nbScreenshot * 10f, false);
		MyPlayerPrefs.SetInt("nbScreenshot", nbScreenshot);
    }
    
    
    public void UnlockAchievement(string id, float progress, bool forceAuthenticate) {
		if (Amazon.isItAmazon()) return;
		Debug.Log("UnlockAchievement 1 " + id + " " + progress);

		// Without authentication the report is dropped unless forceAuthenticate; then it retries
		// once after a successful sign-in, passing false so it cannot loop.
		if (!PlayGamesPlatform.Instance.localUser.authenticated) {
			Debug.Log("UnlockAchievement !authenticated");
			if(forceAuthenticate)
				SignIn(()=>{
					UnlockAchievement (id, progress, false);
				});
        } else {
            Debug.Log("UnlockAchievement authenticated");
            PlayGamesPlatform.Instance.ReportProgress(id, progress, (bool success) => {
                Debug.LogError("GPGS Unlock success:" + success);
            });
		}
	}

    public void ShowAchievements() {
		if (Amazon.isItAmazon()) return;
		if (!PlayGamesPlatform.Instance.localUser.authenticated) {
			SignIn(()=>{
				ShowAchievements();
			});
		} else {
			PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
	}

	public void SignIn (CallbackEventHandler C) {
        // Stored in a field, so a second SignIn before the first answers replaces the earlier
        // callback; it runs only on success, before the button and chapter updates.
        callback = C;
		if (Amazon.isItAmazon()) return;
		
		PlayGamesPlatform.Instance.localUser.Authenticate((bool success) => {
			Debug.LogError("GPGS Authenticate success:" + success);
			if (success && callback != null) callback();
			if (success) {
                if (MyGPGSBtn.GetInstance() != null)
                    MyGPGSBtn.GetInstance().transform.Find ("Text").gameObject.GetComponent<Text> ().text = i18n.GetInstance().getTranslation ("DISCONNECT");
                if (MyGPGSBtn.GetInstance() != null)
                    MyGPGSBtn.GetInstance().listBtn.SetActive (true);
                
				UnlockChapter(MyPlayerPrefs.GetInt("chapitre", 0));
                MyPlayerPrefs.SetInt("gpgs_SilentLoginMaybeAvailable", 1);
            } else {
                if (MyGPGSBtn.GetInstance() != null)
                    MyGPGSBtn.GetInstance().transform.Find ("Text").gameObject.GetComponent<Text> ().text = i18n.GetInstance().getTranslation ("CONNECT");
                if (MyGPGSBtn.GetInstance() != null)
                    MyGPGSBtn.GetInstance().listBtn.SetActive (false);

                MyPlayerPrefs.SetInt("gpgs_SilentLoginMaybeAvailable", 0);
            }
		});
	}

	public void SignOut() {
		if (Amazon.isItAmazon()) return;
		
		PlayGamesPlatform.Instance.SignOut();
        if (MyGPGSBtn.GetInstance() != null)
            MyGPGSBtn.GetInstance().transform.Find ("Text").gameObject.GetComponent<Text> ().text = i18n.GetInstance().getTranslation ("CONNECT");
        if (MyGPGSBtn.GetInstance() != null)
            MyGPGSBtn.GetInstance().listBtn.SetActive (false);

        MyPlayerPrefs.SetInt("gpgs_SilentLoginMaybeAvailable", 0);
    }

	public void Update() {
		// bStatsRequested is set when the stats request starts, not when it answers, so stats are
		// requested once per component.
		if (PlayGamesPlatform.Instance.localUser.authenticated && !bStatsRequested) {
			PlayerStats ();
			Debug.Log ("XXX authenticated");
		}
	}
	/// <summary>
	/// Sends only the churn probability, as text; the response code is logged but not checked and
	/// the gateway's reply is ignored.
	/// </summary>
	public void PlayerStats() {
		if (Amazon.isItAmazon()) return;
		((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).GetStats((rc, stats) => {
			Debug.Log ("rc " + rc);
            SortedDictionary<string, string> SD = new SortedDictionary<string, string>();
            SD.Add("churn", stats.ChurnProbability.ToString());
            GetWWWCrypt.GetInstance().POST(urlPlayerStats, SD, (SortedDictionary<string, string> SD2) => { }, () => {});
		});
		bStatsRequested = true;
	}
}
