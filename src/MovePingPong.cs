using UnityEngine;
using System.Collections;

/// <summary>
/// Moves an element out by travelDistance and back again, with waits at each end, looping until
/// Reset stops it.
/// </summary>
public class MovePingPong : MonoBehaviour 
{
	public bool activateOnEnable;
	public Vector3 travelDistance;
	public float delayOnStart;
	public float forwardTravelTime;
	public float backwardTravelTime;
	public float forwardWaitTime;
	public float backwardWaitTime;

	private Vector3 originalPosition;
	private Vector3 startingPosition;
	private Vector3 endPosition;
	private float startTime;
	private float currentSpeed;

	void OnEnable()
	{
		// With activateOnEnable off, Initialise and Reset must be called from outside.
		if (activateOnEnable)
			Initialise();
	}

	void OnDisable()
	{
		if (activateOnEnable)
			Reset ();
	}

	public void Initialise()
	{
		// Store the original position of this element for later reset
		originalPosition = transform.localPosition;

		// originalPosition is captured before the delay, so Reset returns to where the element was
		// when Initialise ran.
		StartCoroutine ("ActivateWithDelay");
	}

	public void Reset()
	{
		// Stops both the delay and the loop, because MoveElement restarts itself and never ends on
		// its own.
		StopAllCoroutines ();

		transform.localPosition = originalPosition;
	}

	IEnumerator ActivateWithDelay()
	{
		yield return new WaitForSeconds (delayOnStart);

		StartCoroutine ("MoveElement");
	}

	IEnumerator MoveElement()
	{
		// Get the current position of this element
		startingPosition = transform.localPosition;

		// Calculate the position to travel to
		endPosition = startingPosition + travelDistance;

		// Move from the current position to the new position
		float t = 0.0f;

		// The rate is 1 over the total transition time, meaning it will increase t by 1 in forwardTravelTime seconds.
		float rate = 1.0f / forwardTravelTime;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			transform.localPosition = Vector3.Lerp(startingPosition, endPosition, t);

			yield return 0;
		}

		yield return new WaitForSeconds (forwardWaitTime);

		// Change the target back to the starting position
		endPosition = startingPosition;

		// Update the startingPosition for the backward movement
		startingPosition = transform.localPosition;

		// Move back from the current position to the new position
		t = 0.0f;

		// The rate is 1 over the total transition time, meaning it will increase t by 1 in backwardTravelTime seconds.
		rate = 1.0f / backwardTravelTime;

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			transform.localPosition = Vector3.Lerp(startingPosition, endPosition, t);

			yield return 0;
		}

		yield return new WaitForSeconds (backwardWaitTime);

		// Each cycle begins as a fresh coroutine, and StopAllCoroutines still catches it.
		StartCoroutine ("MoveElement");
	}
}
