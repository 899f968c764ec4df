/*
 * Oscillates local scale between startingScale and endScale around their midpoint, and the phase
 * restarts at each enable. For example, scales of 1 and 3 give a midpoint of 2 and an amplitude of
 * 1.
 */
using UnityEngine;

public class ScaleSin : MonoBehaviour 
{
	public Vector3 startingScale;
	public Vector3 endScale;
	public float frekvency;

	private Vector3 middlePoint;
	private Vector3 amplitude;
	private Vector3 newScale;
	private float startingTime;

	void OnEnable()
	{
		newScale = new Vector2 ();
		middlePoint = (startingScale + endScale) / 2;
		amplitude = endScale - middlePoint;
		startingTime = Time.time;
	}

	void Update () 
	{
		newScale = middlePoint + (Mathf.Sin((Time.time-startingTime)*frekvency) * amplitude);
		transform.localScale = newScale;
	}
}
