/*
 * Start splits the story into tab-separated rows keyed by their first column, skipping rows under
 * three columns, and shows the first; each Update types more of the passage's text until
 * tw_finish. ClickOnChoix follows the chosen column to another passage, and Show restarts the
 * typing and records a chapter change, unlocking it through MyGPGS when that singleton exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the story sheet (id, chapitre, text, then each choice's id), typing each passage.
/// </summary>
public class HistoireGoogleFU : MonoBehaviour {
	private static HistoireGoogleFU instance = null;
	static public HistoireGoogleFU GetInstance() { return instance; }
	public TextAsset histoire;
	public Text text;
	public float tw_lettersPerSecond = 40f;
	public bool tw_finish = false;
	float tw = 0f;
	Dictionary<string, string[]> passages = new Dictionary<string, string[]>();
	string[] passage;

	void Start () {
		instance = this;
		string first = null;
		foreach (string line in histoire.text.Split('\n')) {
			string[] row = line.TrimEnd('\r').Split('\t');
			if (row.Length < 3) continue;
			passages[row[0]] = row;
			if (first == null) first = row[0];
		}
		Show(first);
	}

	void Update () {
		if (tw_finish) return;
		tw += Time.deltaTime * tw_lettersPerSecond;
		// At 40 letters a second and 0.1 s frames, tw grows by 4 a frame: a 10-letter text shows
		// 4, then 8, then all 10 letters, and tw_finish turns true on that third frame.
		int n = Math.Min((int)tw, passage[2].Length);
		text.text = passage[2].Substring(0, n);
		tw_finish = n == passage[2].Length;
	}

	public void ClickOnChoix(int choix) {
		if (3 + choix < passage.Length && passages.ContainsKey(passage[3 + choix])) Show(passage[3 + choix]);
	}

	void Show(string id) {
		passage = passages[id];
		tw = 0f;
		tw_finish = false;
		int chapitre = int.Parse(passage[1]);
		if (chapitre != MyPlayerPrefs.GetInt("chapitre", 0)) {
			MyPlayerPrefs.SetInt("chapitre", chapitre);
			if (MyGPGS.GetInstance() != null) MyGPGS.GetInstance().UnlockChapter(chapitre);
		}
	}
}
