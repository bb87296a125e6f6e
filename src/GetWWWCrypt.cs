/*
 * POST builds a form from the sorted fields, appends url to Config's urlServer and hands the
 * request to the Send coroutine; Send waits for it, disposes it, then calls either error or the
 * callback with the URL-decoded pairs. GetInstance creates a GameObject for the component on first
 * use, so the coroutine has a host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

/// <summary>
/// Client of the game's server: posts fields as a form and hands the reply's key=value pairs to a callback.
/// </summary>
public class GetWWWCrypt : MonoBehaviour {
	private static GetWWWCrypt instance = null;
	static public GetWWWCrypt GetInstance() {
		if (instance == null) instance = new GameObject("GetWWWCrypt").AddComponent<GetWWWCrypt>();
		return instance;
	}

	public void POST(string url, SortedDictionary<string, string> fields, Action<SortedDictionary<string, string>> callback, Action error) {
		WWWForm form = new WWWForm();
		foreach (var field in fields) form.AddField(field.Key, field.Value);
		StartCoroutine(Send(new WWW(Config.GetInstance().urlServer + url, form), callback, error));
	}

	IEnumerator Send(WWW www, Action<SortedDictionary<string, string>> callback, Action error) {
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			www.Dispose();
			error();
			yield break;
		}
		SortedDictionary<string, string> SD = new SortedDictionary<string, string>();
		foreach (string pair in www.text.Split('&')) {
			// Splits at the first '=' only, so "a=b=c" gives key a with value "b=c"; pieces
			// without '=' are dropped and a repeated key keeps its last value.
			string[] kv = pair.Split('=', 2);
			if (kv.Length == 2) SD[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
		}
		www.Dispose();
		callback(SD);
	}
}
