using UnityEngine;

/// <summary>
/// The Google Play Games sign-in button; listBtn, the achievements button, shows while signed in.
/// </summary>
public class MyGPGSBtn : MonoBehaviour {
	private static MyGPGSBtn instance = null;
	public GameObject listBtn;
	static public MyGPGSBtn GetInstance() { return instance; }

	void Start () {
		instance = this;
	}
}
