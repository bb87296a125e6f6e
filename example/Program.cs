// The engine's part: builds the scene the scripts expect, runs its frames, then clicks each argument.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Kept so Main and the tests can read the promoted app, its icon and the panel's position once
	/// the frames have run.
	/// </summary>
	public static MoreApps moreApps;

	public static void BuildScene() {
		var btn = new GameObject("GPGSBtn").AddComponent<MyGPGSBtn>();
		new GameObject("Text").AddComponent<Text>().transform.parent = btn.transform;
		btn.listBtn = new GameObject("listBtn");
		new GameObject("GPGS").AddComponent<MyGPGS>();
		new GameObject("AdTrial").AddComponent<MyAdTrial>();
		var panel = new GameObject("Panel").AddComponent<TweenUIPosition>();
		// The panel starts at its tween's from, (0, -300, 0), with MoreApps under it; it only
		// moves once its tween is played.
		panel.transform.localPosition = panel.from = new Vector3(0, -300, 0);
		moreApps = new GameObject("MoreApps").AddComponent<MoreApps>();
		moreApps.gameObject.AddComponent<Image>();
		moreApps.transform.parent = panel.transform;
		var histoire = new GameObject("Histoire").AddComponent<HistoireGoogleFU>();
		histoire.histoire = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "src", "histoire.txt")));
		histoire.text = histoire.gameObject.AddComponent<Text>();
		histoire.gameObject.AddComponent<autoplay>();
	}

	public static void Frames(float seconds) {
		// Fixed steps of 0.1 s: Frames(1.5f) runs 15 frames and advances Time.deltaTime by 1.5 s
		// in all.
		for (int i = 0; i < seconds * 10; i++) Engine.Frame(0.1f);
	}

	static void Main(string[] args) {
		Config.GetInstance().urlServer = Gateway.Start(Path.Combine(AppContext.BaseDirectory, "stubs", "gateway"));
		BuildScene();
		Frames(10);
		foreach (string arg in args) {
			// Each argument names a parameterless method, sent to every behaviour of a snapshot of
			// the scene, so objects the call creates don't disturb the loop.
			foreach (var b in Engine.scene.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>())) b.SendMessage(arg);
			Frames(1);
		}
		var btn = MyGPGSBtn.GetInstance();
		Console.WriteLine("Story: " + HistoireGoogleFU.GetInstance().text.text + "\nButton: " + btn.transform.Find("Text").GetComponent<Text>().text
			+ ", listBtn shown: " + btn.listBtn.activeSelf + "\nPromoted app: " + moreApps.urlApps + ", icon: " + moreApps.GetComponent<Image>().sprite?.rect
			+ "\nPanel: " + moreApps.transform.parent.localPosition);
	}
}
