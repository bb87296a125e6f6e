/*
 * xUnit tests drive the scripts through the engine stub: most relaunch the scene with Launch, step
 * frames, and check the effects on the Play Games stub, the saved values, the gateway's request
 * log and the UI components. The gateway starts once for the class and Launch points Config back
 * at it each time. Since the tests share static state, Launch also clears the scene, nulls the
 * singletons and rewrites the saved values.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using ScreenFaderComponents.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, as the scripts keep singletons and saved values in statics.
public class Tests {
	/// <summary>
	/// Started when the class is first used; Launch puts this URL back into Config because a test
	/// may change urlServer.
	/// </summary>
	static readonly string server = Gateway.Start(Path.Combine(AppContext.BaseDirectory, "stubs", "gateway"));
	static PlayGamesPlatform Play { get { return PlayGamesPlatform.Instance; } }

	// A new launch: fresh singletons, the given saved values, the start's scene.
	static void Launch(int already = 0, int silent = 0, int chapitre = 0, bool amazon = false) {
		Engine.scene.Clear();
		// Nulls each static field typed as its own class, which is how the singletons are stored,
		// so GetInstance builds fresh ones; constants and readonly fields are left alone.
		foreach (var t in typeof(Program).Assembly.GetTypes())
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == t && !f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
		// Written before BuildScene, so the new scripts find these values from their first frame
		// on.
		PlayerPrefs.SetInt("gpgs_already", already);
		PlayerPrefs.SetInt("gpgs_SilentLoginMaybeAvailable", silent);
		PlayerPrefs.SetInt("chapitre", chapitre);
		PlayerPrefs.SetInt("nbScreenshot", 0);
		Config.GetInstance().urlServer = server;
		Config.GetInstance().amazon = amazon;
		Program.BuildScene();
	}

	static void Unlocked(params string[] ids) {
		// Compares the exact list of unlocked ids in sorted order, so ids must be passed sorted
		// and any extra achievement fails the test.
		Assert.Equal(ids, Play.achievements.Keys.OrderBy(k => k));
	}

	[Fact]
	public void AutoplayFollowsTheStory() {
		Launch();
		// 15 frames at 4 letters each: the first passage must be fully typed within 60 letters.
		Program.Frames(1.5f);
		var histoire = HistoireGoogleFU.GetInstance();
		string first = histoire.text.text;
		Assert.True(histoire.tw_finish);
		// The text must stay unchanged for 1.8 s more, then a new passage must have begun within
		// the next 0.5 s.
		Program.Frames(1.8f);
		Assert.Equal(first, histoire.text.text);
		Program.Frames(0.5f);
		Assert.False(histoire.tw_finish);
		Assert.StartsWith("Elle court", histoire.text.text);
		Program.Frames(30);
		Assert.EndsWith("Fin.", histoire.text.text);
		Assert.Equal(3, PlayerPrefs.GetInt("chapitre", 0));
		Unlocked(GPGSIds.achievement_chapitre_1, GPGSIds.achievement_chapitre_2);
	}

	[Fact]
	public void LaunchSignsInByTheLastOutcomeAndPostsStatsOnce() {
		// The log is shared by all tests, so only entries after this count are examined.
		int before = Gateway.log.Count;
		Launch();
		Program.Frames(1);
		Assert.True(Play.localUser.authenticated);
		Assert.Equal(1, PlayerPrefs.GetInt("gpgs_already", 0));
		Assert.Single(Gateway.log.Skip(before), l => l.StartsWith("POST /gateway.php?action=playerStats churn="));
		// Each relaunch checks one frame's sign-in outcome: gpgs_already alone leaves the user
		// signed out, while adding gpgs_SilentLoginMaybeAvailable signs in.
		Launch(already: 1);
		Engine.Frame(0.1f);
		Assert.False(Play.localUser.authenticated);
		Launch(already: 1, silent: 1);
		Engine.Frame(0.1f);
		Assert.True(Play.localUser.authenticated);
		// Saved chapter 4 with the user forced signed in: the first frame is expected to unlock
		// chapters 1 to 3.
		Launch(already: 1, chapitre: 4);
		Play.localUser.authenticated = true;
		Engine.Frame(0.1f);
		Unlocked(GPGSIds.achievement_chapitre_1, GPGSIds.achievement_chapitre_2, GPGSIds.achievement_chapitre_3);
	}

	[Fact]
	public void SignInOutcomeShowsOnTheButton() {
		Launch();
		// Refused before the first frame, so the launch's sign-in fails and the button starts
		// signed out.
		Play.localUser.accept = false;
		Engine.Frame(0.1f);
		var btn = MyGPGSBtn.GetInstance();
		// Checks the label's translation, listBtn's visibility, and that the silent-login flag was
		// saved as 1 exactly when signed in; the -1 default catches a value never saved.
		void Shown(string label, bool listBtn) {
			Assert.Equal(i18n.GetInstance().getTranslation(label), btn.transform.Find("Text").GetComponent<Text>().text);
			Assert.Equal(listBtn, btn.listBtn.activeSelf);
			Assert.Equal(listBtn ? 1 : 0, PlayerPrefs.GetInt("gpgs_SilentLoginMaybeAvailable", -1));
		}
		Shown("CONNECT", false);
		bool resumed = false;
		Play.localUser.accept = true;
		// With chapter 3 saved, signing in is expected to unlock the achievements of chapters 1
		// and 2.
		PlayerPrefs.SetInt("chapitre", 3);
		// The stub answers at once, so the callback has run by the next line.
		MyGPGS.GetInstance().SignIn(() => resumed = true);
		Assert.True(resumed);
		Shown("DISCONNECT", true);
		Unlocked(GPGSIds.achievement_chapitre_1, GPGSIds.achievement_chapitre_2);
		MyGPGS.GetInstance().SignOut();
		Assert.False(Play.localUser.authenticated);
		Shown("CONNECT", false);
	}

	[Fact]
	public void ScreenshotsAndEventsReachTheService() {
		Launch();
		Engine.Frame(0.1f);
		var gpgs = MyGPGS.GetInstance();
		gpgs.ProgressScreenshot();
		gpgs.ProgressScreenshot();
		// Two screenshots report 20; after sign-out a third is still counted in nbScreenshot but
		// not reported, as the stub only stores progress while signed in.
		Assert.Equal(20, Play.achievements["YOUR_ACHIEVEMENT_ID_SCREENSHOT"]);
		gpgs.IncrementEvent(GPGSIds.event_tutorial_start);
		Assert.Equal(1u, Play.Events.counts[GPGSIds.event_tutorial_start]);
		gpgs.SignOut();
		gpgs.ProgressScreenshot();
		Assert.Equal(3, PlayerPrefs.GetInt("nbScreenshot", 0));
		Assert.Equal(20, Play.achievements["YOUR_ACHIEVEMENT_ID_SCREENSHOT"]);
		// Showing achievements while signed out is expected to sign the user back in.
		gpgs.ShowAchievements();
		Assert.True(Play.localUser.authenticated);
	}

	[Fact]
	public void AmazonBuildCallsNoService() {
		int before = Gateway.log.Count;
		Launch(amazon: true);
		Program.Frames(1);
		var gpgs = Engine.scene.Select(g => g.GetComponent<MyGPGS>()).First(g => g != null);
		gpgs.ShowAchievements();
		gpgs.IncrementEvent(GPGSIds.event_tutorial_end);
		gpgs.PlayerStats();
		Assert.False(Play.localUser.authenticated);
		Assert.Empty(Play.achievements);
		Assert.Empty(Play.Events.counts);
		// An unchanged log count means no request reached the gateway during the Amazon launch.
		Assert.Equal(before, Gateway.log.Count);
	}

	[Fact]
	public void MoreAppsShowsThePromotedApp() {
		int before = Gateway.log.Count;
		Launch();
		Program.Frames(1);
		var apps = Program.moreApps;
		// The request carries Config's Bundle and the two-letter language picked by i18n.
		Assert.Contains("POST /gateway.php?action=moreApps apps=com.example.histoire&lang=" + i18n.GetInstance().GetLangue(), Gateway.log.Skip(before));
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.promo", apps.urlApps);
		Assert.Equal(new Rect(0, 0, 200, 200), apps.GetComponent<Image>().sprite.rect);
		Assert.Equal(apps.transform.parent.GetComponent<TweenUIPosition>().to, apps.transform.parent.localPosition);
		var output = new StringWriter();
		// Captured so the stub's OpenURL print can be checked.
		Console.SetOut(output);
		apps.SendMessage("OpenUrl");
		Assert.Contains("OpenURL " + apps.urlApps, output.ToString());
	}

	[Fact]
	public void MoreAppsStaysHiddenWithoutAnApp() {
		void Hidden() {
			Program.Frames(1);
			Assert.Empty(Program.moreApps.urlApps);
			Assert.Null(Program.moreApps.GetComponent<Image>().sprite);
			Assert.Equal(new Vector3(0, -300, 0), Program.moreApps.transform.parent.localPosition);
		}
		Launch();
		// Set before the first frame; an action with no answer file gets an empty reply from the
		// gateway, so no app is promoted.
		Program.moreApps.urlPromoteApps = "gateway.php?action=none";
		Hidden();
		Launch();
		// A port nothing is expected to listen on, so the request ends in an error instead of a
		// reply.
		Config.GetInstance().urlServer = "http://127.0.0.1:1/";
		Hidden();
	}

	[Fact]
	public void BilinearBlendsTheFourNearestPixels() {
		var tex = new Texture2D(2, 2);
		// Row-major 2x2: black and red on the top row, green and white below.
		tex.SetPixels(new[] { new Color(0, 0, 0, 1), new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(1, 1, 1, 1) });
		TextureScale.Bilinear(tex, 3, 3);
		Color[] p = tex.GetPixels();
		Assert.Equal((3, 9), (tex.width, p.Length));
		// p[4] is the centre, (1, 1) at ratio 0.5: the top row blends to (0.5, 0, 0), the bottom
		// to (0.5, 1, 0.5), and halfway between gives (0.5, 0.5, 0.25).
		Assert.Equal(new Color(0.5f, 0.5f, 0.25f, 1), p[4]);
		Assert.Equal(new Color(1, 1, 1, 1), p[8]);
	}

	[Fact]
	public void FaderActionCompletesAfterItsRoutine() {
		Engine.scene.Clear();
		var host = new GameObject("Fader").AddComponent<MonoBehaviour>();
		int runs = 0;
		IEnumerator Routine() { runs++; yield return null; yield return null; }
		var action = new EnumeratorCoroutineAction();
		var completed = new bool[4];
		// Execute is repeated once a frame with a new Routine each time; runs staying 1 shows only
		// the first call starts it, and Completed turns true from the third call, after both
		// yields have passed.
		for (int i = 0; i < 4; i++) {
			action.Execute(host, Routine());
			completed[i] = action.Completed;
			Engine.Frame(0.1f);
		}
		Assert.Equal(new[] { false, false, true, true }, completed);
		Assert.Equal(1, runs);
		Assert.Throws<ArgumentOutOfRangeException>(() => action.Execute(host));
	}
}
