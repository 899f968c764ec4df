using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Crossfades between two stacked renderers: the new sprite goes on the hidden one, the one on top
/// fades out, and then the two swap roles.
/// </summary>
public class SpriteSwapper : MonoBehaviour 
{
	public SpriteRenderer targetA;
	public SpriteRenderer targetB;
	public Sprite defaultSprite;
	public List<Sprite> additionalSprites; 
	public float fadeTime;

	private SpriteRenderer activeRenderer;
	private SpriteRenderer secondaryRenderer;
	private List<Sprite> spritePool;

	void Start()
	{
		activeRenderer = targetA;
		secondaryRenderer = targetB;

		ResetPool ();

		activeRenderer.sprite = defaultSprite;
	}
		
	void ResetPool()
	{
		// A fresh copy, so drawing from the pool never removes items from additionalSprites.
		spritePool = new List<Sprite>();
		spritePool.AddRange(additionalSprites.ToArray());
	}

	public void SwapSprite()
	{
		// An empty pool is refilled, so every sprite is shown once before any repeats; with no
		// additionalSprites nothing is swapped.
		if (spritePool.Count == 0)
		{
			ResetPool ();
			if (spritePool.Count > 0)
				SwapSprite ();
			return;
		}

		Sprite newSprite = spritePool [Random.Range (0, spritePool.Count)];
		// Removes the first equal entry, so duplicate sprites in the list each take a turn.
		spritePool.Remove (newSprite);

		StartCoroutine (Swap (newSprite));
	}



	/// <summary>
	/// Picks by name and does not touch the pool.
	/// </summary>
	public void SwapSprite(string name)
	{
		for (int i = 0; i < additionalSprites.Count; i++)
		{
			if (additionalSprites [i].name == name)
			{
				StartCoroutine (Swap (additionalSprites [i]));
				return;
			}
		}

		Debug.Log ("No sprite found with name: " + name);
	}

	public void Reset(bool resetPool)
	{
		if (resetPool)
			ResetPool ();
		
		activeRenderer.sprite = defaultSprite;
	}

	IEnumerator Swap(Sprite newSprite)
	{
		// Update the secondary sprite with the new image
		secondaryRenderer.sprite = newSprite;
		secondaryRenderer.color = new Color (1, 1, 1, 1);

		// Update which renderer is on top
		secondaryRenderer.sortingOrder = 0;
		activeRenderer.sortingOrder = 1;

		// Fade the active renderer out to reveal the new renderer
		float t = 0.0f;

		// The rate is 1 over the total fade-out time, meaning it will increase t by 1 in fadeTime seconds.
		float rate = 1.0f / fadeTime;

		Color startingColor = new Color (1, 1, 1, 1);
		Color endColor = new Color (1, 1, 1, 0);

		while (t  < 1.0) 
		{
			// Increment our Timer based on deltaTime and our calculated rate.
			t += Time.deltaTime * rate;

			activeRenderer.color = Color.Lerp (startingColor, endColor, t);

			yield return 0;
		}

		// Switch the renderers
		SpriteRenderer temp = activeRenderer;
		activeRenderer = secondaryRenderer;
		secondaryRenderer = temp;
	}
}
