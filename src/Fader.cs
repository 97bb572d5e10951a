using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen image that fades the screen dark (FadeIn) and back (FadeOut). A new fade ends the
/// running one.
/// </summary>
public class Fader : MonoBehaviour {

	public static Fader Instance;

	Image image;
	Coroutine fading;

	void Awake () {
		Instance = this;
		image = GetComponent<Image> ();
	}

	public void FadeIn (float seconds) {
		Fade (1, seconds);
	}

	public void FadeOut (float seconds) {
		Fade (0, seconds);
	}

	void Fade (float alpha, float seconds) {
		if (fading != null) StopCoroutine (fading);
		fading = StartCoroutine (FadeTo (alpha, seconds));
	}

	IEnumerator FadeTo (float alpha, float seconds) {
		Color color = image.color;
		float from = color.a;
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			color.a = from + (alpha - from) * t / seconds;
			image.color = color;
			yield return null;
		}
		color.a = alpha;
		image.color = color;
	}
}
