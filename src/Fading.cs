/*
 * Each frame moves alpha by fadeDir times fadeSpeed per second, clamped to 0–1; direction 0 holds
 * it.
 */
using UnityEngine;

public class Fading : MonoBehaviour {

	public float fadeSpeed = 1f;
	public float alpha = 0f;
	private int fadeDir = 0;

	// 1 fades to black, -1 back.
	public void BeginFade (int direction) {
		fadeDir = direction;
	}

	void Update () {
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}
}
