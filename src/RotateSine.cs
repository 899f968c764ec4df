/*
 * Swings the object's Euler angles by up to rotateAmmount either side of those it had when
 * enabled, with frekvency in radians per second. The sine restarts at zero on each enable, and
 * disabling restores the original angles.
 */
using UnityEngine;

public class RotateSine : MonoBehaviour 
{
	public Vector3 rotateAmmount;
	public float frekvency;

	private Vector3 originalRotation;
	private Vector3 nextRotation;
	private float startingTime;

	void OnEnable()
	{
		originalRotation = transform.eulerAngles;
		nextRotation = originalRotation;

		startingTime = Time.time;
	}

	void OnDisable()
	{
		transform.eulerAngles = originalRotation;
	}

	// Update is called once per frame
	void Update () 
	{
		nextRotation = originalRotation + (Mathf.Sin((Time.time-startingTime)*frekvency) * rotateAmmount);
		transform.eulerAngles = nextRotation;
	}
}
