using UnityEngine;

/// <summary>
/// Slides its object from one position to another over a duration, frame by frame.
/// </summary>
public class TweenUIPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 0.5f;
	float elapsed = -1f;

	public void PlayForward() {
		elapsed = 0f;
	}

	void Update() {
		if (elapsed < 0f) return;
		elapsed += Time.deltaTime;
		transform.localPosition = Vector3.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) elapsed = -1f;
	}
}
