using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a sprite to fadeToColor and can fade it to returnColor after waitTime.
/// </summary>
public class SpriteFade : MonoBehaviour 
{
	public bool resetOnEvent;
	public float delay;
	public Color32 fadeToColor;
	public float fadeTime;
	public bool fadeBackAfterTime;		// Whether the sprite should fade back after a specified delay
	public float waitTime;				// The delay before the sprite should fade back
	public Color32 returnColor;
	public float returnTime;

	private Color32 startingColor;

	void Start()
	{
		if (resetOnEvent)
		{
			// Only recorded when resetOnEvent is set; Reset uses this colour.
			startingColor = GetComponent<SpriteRenderer> ().color;
			EventManager.StartListening (EventManager.EventTypes.Reset, Reset);
		}
	}

	void OnDestroy()
	{
		if (resetOnEvent)
			EventManager.StopListening (EventManager.EventTypes.Reset, Reset);
	}

	public void StartFade()
	{
		// Restarting means a second call begins from the current colour instead of two fades
		// fighting.
		StopCoroutine ("Fade");
		StartCoroutine ("Fade");
	}

	void Reset()
	{
		StopCoroutine ("Fade");
		GetComponent<SpriteRenderer> ().color = startingColor;
	}

	IEnumerator Fade()
	{
		yield return new WaitForSeconds (delay);

		float t = 0.0f;
		// The rate is 1 over the total fade-out time, meaning it will increase t by 1 in fadeTime seconds.
		float rate = 1.0f / fadeTime;

		SpriteRenderer r = GetComponent<SpriteRenderer> ();
		// This local hides the field, so the fade starts from the colour at that moment.
		Color32 startingColor = r.color;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			// Color32.Lerp clamps t, so the overshoot on the last frame lands exactly on
			// fadeToColor.
			r.color = Color32.Lerp(startingColor, fadeToColor, t);

			yield return 0;
		}

		if (fadeBackAfterTime)
		{
			yield return new WaitForSeconds (waitTime);

			// Set the time to zero so the fade will restart
			t = 0;

			// Cache the updated starting colour
			startingColor = r.color;

			rate = 1.0f / returnTime;

			while (t  < 1.0) 
			{
				t += Time.deltaTime * rate;

				r.color = Color32.Lerp(startingColor, returnColor, t);

				yield return 0;
			}
		}
	}
}
