using UnityEngine;
using System.Collections;

/// <summary>
/// Scales to scaleTo over fadeTime, and can then scale to returnScale after waitTime.
/// </summary>
public class ScaleInOut : MonoBehaviour 
{
	public bool resetOnEvent;
	public float delay;
	public Vector3 scaleTo;
	public float fadeTime;
	public bool scaleBackAfterTime;		// Whether the object should scale back after a specified delay
	public float waitTime;				// The delay before the object should scale back
	public Vector3 returnScale;
	public float returnTime;

	private Vector3 startingScale;

	void Start()
	{
		if (resetOnEvent)
		{
			// Only recorded when resetOnEvent is set; otherwise Reset has no stored scale to go
			// back to.
			startingScale = transform.localScale;
			EventManager.StartListening (EventManager.EventTypes.Reset, Reset);
		}
	}

	void OnDestroy()
	{
		if (resetOnEvent)
			EventManager.StopListening (EventManager.EventTypes.Reset, Reset);
	}

	public void StartScaling()
	{
		// Restarting means a second call begins a new scale from the current size instead of
		// running two at once.
		StopCoroutine ("Scale");
		StartCoroutine ("Scale");
	}

	void Reset()
	{
		StopCoroutine ("Scale");
		transform.localScale = startingScale;
	}

	IEnumerator Scale()
	{
		yield return new WaitForSeconds (delay);

		float t = 0.0f;
		// The rate is 1 over the total fade-out time, meaning it will increase t by 1 in fadeTime seconds.
		float rate = 1.0f / fadeTime;

		// This local hides the field, so each run starts from wherever the scale is now.
		Vector3 startingScale = transform.localScale;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			// t can pass 1 on the last frame, but Vector3.Lerp clamps it, so the scale ends
			// exactly on scaleTo.
			transform.localScale = Vector3.Lerp(startingScale, scaleTo, t);

			yield return 0;
		}

		if (scaleBackAfterTime)
		{
			yield return new WaitForSeconds (waitTime);

			// Set the time to zero so the scaling will restart
			t = 0;

			// Cache the updated starting scale
			startingScale = transform.localScale;

			rate = 1.0f / returnTime;

			while (t  < 1.0) 
			{
				t += Time.deltaTime * rate;

				transform.localScale = Vector3.Lerp(startingScale, returnScale, t);

				yield return 0;
			}
		}
	}
}
