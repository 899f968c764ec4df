/*
 * Rotates the object at forwardRotation degrees per second for forwardRotationTime, pauses,
 * rotates at backwardRotation for backwardRotationTime, pauses, and repeats. The coroutine only
 * switches the rate vector and the canRotate flag, and Update applies the rotation each frame.
 * canRotate starts true with a zero rate, so nothing turns before Initialise, and Reset stops the
 * cycle without restoring the angle.
 */
using UnityEngine;
using System.Collections;

public class RotatePingPong : MonoBehaviour 
{
	public Vector3 forwardRotation;
	public Vector3 backwardRotation;
	public float delayOnStart;
	public float forwardRotationTime;
	public float backwardRotationTime;
	public float forwardWaitTime;
	public float backwardWaitTime;

	private Vector3 currentRotation;
	private bool canRotate = true;

	void Update()
	{
		if (canRotate)
			transform.Rotate (currentRotation * Time.deltaTime);
	}

	public void Initialise()
	{
		StartCoroutine ("ActivateWithDelay");
	}

	public void Reset()
	{
		StopAllCoroutines ();
		canRotate = false;
	}

	IEnumerator ActivateWithDelay()
	{
		yield return new WaitForSeconds (delayOnStart);

		StartCoroutine ("ActivateStomper");
	}

	IEnumerator ActivateStomper()
	{
		currentRotation = forwardRotation;
		canRotate = true;

		yield return new WaitForSeconds (forwardRotationTime);

		canRotate = false;

		yield return new WaitForSeconds (forwardWaitTime);

		currentRotation = backwardRotation;
		canRotate = true;

		yield return new WaitForSeconds (backwardRotationTime);

		canRotate = false;

		yield return new WaitForSeconds (backwardWaitTime);

		StartCoroutine ("ActivateStomper");
	}
}
