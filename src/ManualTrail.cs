/*
 * Draws a trail behind a target with a LineRenderer whose points are spaced evenly along a fixed
 * world axis and follow the target's height and depth with a delay. Start lays out the points
 * once. Each Update then sets the head from the target and shifts every point's y and z one slot
 * back, while x never changes. A Crashed event freezes the trail and fades its colours out, and
 * Reset restores the colours and resumes following.
 */
using UnityEngine;
using System.Collections;

public class ManualTrail : MonoBehaviour
{

	// Enums
	public enum LocalDirections      // Direction to use as trail direction
	{
		XAxis,
		YAxis,
		ZAxis
	}

	// Public variables
	public LocalDirections localDirectionToUse = LocalDirections.XAxis;
	public Transform target;
	public Vector3 offset;
	public float trailLength;
	public int trailResolution;
	public float fadeTime;
	public float fadeDelay;

	// Private variables
	private LineRenderer lineRenderer;
	private Vector3[] lineSegmentPositions;
	private Vector3 facingDir;
	private Color startColor;
	private Color endColor;
	private bool canUpdate;

	// Use this for initialization
	void Start () 
	{
		lineRenderer = GetComponent<LineRenderer> ();

		lineRenderer.positionCount = trailResolution + 1;

		lineSegmentPositions = new Vector3[trailResolution + 1];

		Vector3 newPoint = target.position + offset;
		lineSegmentPositions [0] = newPoint;

		facingDir = FacingDirection ();

		for (int i = 1; i <= trailResolution; i++) 
		{
			// The points extend in the positive direction of the chosen axis, trailLength /
			// trailResolution apart. For example, a length of 4 with resolution 8 places nine
			// points 0.5 apart.
			newPoint += facingDir * (trailLength / trailResolution);

			lineSegmentPositions [i] = newPoint;
		}

		lineRenderer.SetPositions (lineSegmentPositions);

		startColor = lineRenderer.startColor;
		endColor = lineRenderer.endColor;

		EventManager.StartListening (EventManager.EventTypes.Crashed, FadeOut);
		EventManager.StartListening (EventManager.EventTypes.Reset, Reset);

		canUpdate = true;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!canUpdate)
			return;

		lineSegmentPositions [0].y = target.position.y + offset.y;
		lineSegmentPositions [0].z = target.position.z + offset.z;

		// The loop runs from the tail down, so each point copies its neighbour's old value before
		// that neighbour is overwritten. A point therefore lags the head by its index in frames.
		for (int i = trailResolution; i >= 1; i--) 
		{
			lineSegmentPositions [i].y = lineSegmentPositions [i - 1].y;
			lineSegmentPositions [i].z = lineSegmentPositions [i - 1].z;
		}

		lineRenderer.SetPositions (lineSegmentPositions);
	}

	Vector3 FacingDirection()
	{
		switch (localDirectionToUse) 
		{
		case LocalDirections.XAxis:
			return new Vector3(1,0,0);
		case LocalDirections.YAxis:
			return new Vector3(0,1,0);
		case LocalDirections.ZAxis:
			return new Vector3(0,0,1);
		default:
			return new Vector3(0,0,0);
		}
	}

	void FadeOut()
	{
		canUpdate = false;
		StartCoroutine ("Fade");
	}

	void Reset()
	{
		StopCoroutine ("Fade");
		lineRenderer.startColor = startColor;
		lineRenderer.endColor = endColor;

		canUpdate = true;
	}

	IEnumerator Fade()
	{
		yield return new WaitForSeconds (fadeDelay);
		
		// Fade the trail out
		float t = 0.0f;

		// The rate is 1 over the total fade-out time, meaning it will increase t by 1 in fadeTime seconds.
		float rate = 1.0f / fadeTime;

		// This local hides the endColor field, so the field must be reached as this.endColor
		// below. Both ends fade to transparent white.
		Color endColor = new Color (1f, 1f, 1f, 0f);

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			lineRenderer.startColor = Color.Lerp(startColor, endColor, t);
			lineRenderer.endColor = Color.Lerp(this.endColor, endColor, t);

			yield return 0;
		}
	}
}
